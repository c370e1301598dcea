/*
 * Holds the per-device values that the Art-Net update data handler passes to its script calls, on
 * top of the state kept by UpdateDeviceBase. Each ISoftwareUpdateArtNetDevice property is a plain
 * auto-property with no validation, so callers must fill it in before the write that reads it. The
 * IUpdateDevice members are implemented explicitly, and each forwards to the inherited member of
 * the same name. As a result, code holding the interface and code holding the class see the same
 * state and the same event subscribers.
 */
using DeviceLayerInterface;
using SoftwareUpdateInterface;
using System;

namespace FeatureSoftwareUpdateArtNet
{
    public class SoftwareUpdateArtNetDevice : UpdateDeviceBase, IUpdateDevice, ISoftwareUpdateArtNetDevice
    {
        public SoftwareUpdateArtNetDevice(IDevice dev) :
            base(dev)
        {
        }

        /// <summary>
        /// Depends only on the DeviceInformation flag of RetrievedInformation, not on any of the
        /// update properties below.
        /// </summary>
        public override Boolean Initialized
        {
            get { return this.RetrievedInformation.DeviceInformation; }
        }

        #region ISoftwareUpdateArtNetDevice Members

        /// <summary>
        /// PageData and PageNumber feed WritePage in the page sequence, sent together with Crc.
        /// </summary>
        public Byte[] PageData { get; set; }

        /// <summary>
        /// UniqueId and ModeId feed RestartForUpdatePart, sent together with Crc.
        /// </summary>
        public Byte[] UniqueId { get; set; }

        public Byte ModeId { get; set; }

        /// <summary>
        /// One checksum field is shared by WritePage, WriteTransferPacket and RestartForUpdatePart,
        /// so it holds whichever value the next of those writes needs.
        /// </summary>
        public UInt16 Crc { get; set; }

        /// <summary>
        /// Count passed to ReadPagesStatus when the page states are queried.
        /// </summary>
        public Int32 NumberOfPages { get; set; }

        public UInt16 PageNumber { get; set; }

        /// <summary>
        /// UuType, HwVersion and SwVersion are sent together by WriteSwImageVersion.
        /// </summary>
        public Byte[] UuType { get; set; }

        public Byte[] HwVersion { get; set; }

        public Byte[] SwVersion { get; set; }

        /// <summary>
        /// Passed with each file-transfer write: the start, every packet and the image switch.
        /// </summary>
        public Byte[] FileId { get; set; }

        /// <summary>
        /// PacketId and TransferDataBytes describe the packet sent by WriteTransferPacket.
        /// </summary>
        public UInt16 PacketId { get; set; }

        public Byte[] TransferDataBytes { get; set; }

        #endregion

        #region IUpdateDevice Members

        /// <summary>
        /// Explicit event accessors attach handlers to the base event, so subscribing through
        /// IUpdateDevice or through the class reaches the same handler list.
        /// </summary>
        event EventHandler IUpdateDevice.UpdateStateChanged
        {
            add { base.UpdateStateChanged += value; }
            remove { base.UpdateStateChanged -= value; }
        }

        event EventHandler IUpdateDevice.SupportedStateChanged
        {
            add { base.SupportedStateChanged += value; }
            remove { base.SupportedStateChanged -= value; }
        }

        event EventHandler IUpdateDevice.SelectedChanged
        {
            add { base.SelectedChanged += value; }
            remove { base.SelectedChanged -= value; }
        }

        IDevice IUpdateDevice.Device
        {
            get { return this.Device; }
        }

        /// <summary>
        /// Explicit properties from here on read and write the inherited members, so changes made
        /// through either view stay in sync.
        /// </summary>
        Byte[] IUpdateDevice.ManufCode
        {
            get { return this.ManufCode; }
            set { this.ManufCode = value; }
        }

        Byte IUpdateDevice.DeviceType
        {
            get { return this.DeviceType; }
            set { this.DeviceType = value; }
        }

        Byte IUpdateDevice.FamilyType
        {
            get { return this.FamilyType; }
            set { this.FamilyType = value; }
        }

        Byte IUpdateDevice.SubFamilyType
        {
            get { return this.SubFamilyType; }
            set { this.SubFamilyType = value; }
        }

        UpdateSupportedState IUpdateDevice.SupportedState
        {
            get { return this.SupportedState; }
            set { this.SupportedState = value; }
        }

        Boolean IUpdateDevice.Selected
        {
            get { return this.Selected; }
            set { this.Selected = value; }
        }

        Int32 IUpdateDevice.CurrentRunningUpdateMode
        {
            get { return this.CurrentRunningUpdateMode; }
            set { this.CurrentRunningUpdateMode = value; }
        }

        Int32 IUpdateDevice.CurrentFlashNumber
        {
            get { return this.CurrentFlashNumber; }
            set { this.CurrentFlashNumber = value; }
        }

        Byte[] IUpdateDevice.CurrentFirmwareUpdateId
        {
            get { return this.CurrentFirmwareUpdateId; }
            set { this.CurrentFirmwareUpdateId = value; }
        }

        UpdateProcessState IUpdateDevice.UpdateState
        {
            get { return this.UpdateState; }
            set { this.UpdateState = value; }
        }

        UpdateDeviceInformation IUpdateDevice.RetrievedInformation
        {
            get { return this.RetrievedInformation; }
            set { this.RetrievedInformation = value; }
        }

        Boolean IUpdateDevice.DeviceFailed
        {
            get { return this.DeviceFailed; }
            set { this.DeviceFailed = value; }
        }

        Byte[] IUpdateDevice.FailedPacketIds
        {
            get { return this.FailedPacketIds; }
            set { this.FailedPacketIds = value; }
        }

        UpdateParameters IUpdateDevice.UpdateParams
        {
            get { return this.UpdateParams; }
            set { this.UpdateParams = value; }
        }

        UpdateProcessFailureReason IUpdateDevice.UpdateProcessFailureReason
        {
            get { return this.UpdateProcessFailureReason; }
            set { this.UpdateProcessFailureReason = value; }
        }

        #endregion
    }
}
