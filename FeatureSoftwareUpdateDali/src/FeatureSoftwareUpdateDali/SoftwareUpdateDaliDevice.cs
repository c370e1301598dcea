/*
 * Device wrapper holding the per-device data the Dali update handler sends: version bytes, file id
 * and the current packet with its CRC. It builds on UpdateDeviceBase and satisfies IUpdateDevice
 * through explicit members that each forward straight to the matching base member. Reading or
 * writing through the interface and through the base therefore touches the same state. The
 * interface events likewise pass subscriptions on to the base events.
 */
using DeviceLayerInterface;
using SoftwareUpdateInterface;

namespace FeatureSoftwareUpdateDali
{
    /// <summary>
    /// Remote update parameters stored in a device in a system
    /// Inherits the devices information from UpdateDeviceBase and extends it with the remote software update parameters
    /// </summary>
    public class SoftwareUpdateDaliDevice : UpdateDeviceBase, ISoftwareUpdateDaliDevice, IUpdateDevice
    {
        public SoftwareUpdateDaliDevice(IDevice dev)
            : base(dev)
        {
        }

        /// <summary>
        /// Counts as initialized as soon as the DeviceInformation flag in RetrievedInformation is
        /// true, whatever else it holds.
        /// </summary>
        public override bool Initialized => RetrievedInformation.DeviceInformation;

        /// <summary>
        /// UuType, HwVersion and SwVersion are sent together in the Switching write step; none is
        /// checked for null or length here.
        /// </summary>
        public byte[] UuType { get; set; }

        public byte[] HwVersion { get; set; }

        public byte[] SwVersion { get; set; }

        /// <summary>
        /// The same FileId tags the transfer-file, packet and switch-to-image writes, so changing
        /// it mid-update makes those writes carry different ids.
        /// </summary>
        public byte[] FileId { get; set; }

        /// <summary>
        /// PacketId, Crc and TransferDataBytes describe one packet at a time and are read on each
        /// Transferring write; as ushort, both id and CRC range from 0 to 65535.
        /// </summary>
        public ushort PacketId { get; set; }

        public ushort Crc { get; set; }

        public byte[] TransferDataBytes { get; set; }


        #region Methods explicitly implemented from the IUpdateDevice interface

        /// <summary>
        /// Each add or remove goes to the base event, so a handler attached through IUpdateDevice
        /// is called whenever the base raises that event.
        /// </summary>
        event System.EventHandler IUpdateDevice.UpdateStateChanged
        {
            add { UpdateStateChanged += value; }
            remove { UpdateStateChanged -= value; }
        }

        event System.EventHandler IUpdateDevice.SupportedStateChanged
        {
            add { SupportedStateChanged += value; }
            remove { SupportedStateChanged -= value; }
        }

        event System.EventHandler IUpdateDevice.SelectedChanged
        {
            add { SelectedChanged += value; }
            remove { SelectedChanged -= value; }
        }

        /// <summary>
        /// The interface Device exposes the base class's Device property.
        /// </summary>
        IDevice IUpdateDevice.Device => Device;

        byte[] IUpdateDevice.ManufCode
        {
            get => base.ManufCode;
            set => base.ManufCode = value;
        }

        byte IUpdateDevice.DeviceType
        {
            get => base.DeviceType;
            set => base.DeviceType = value;
        }

        byte IUpdateDevice.FamilyType
        {
            get => base.FamilyType;
            set => base.FamilyType = value;
        }

        byte IUpdateDevice.SubFamilyType
        {
            get => base.SubFamilyType;
            set => base.SubFamilyType = value;
        }

        /// <summary>
        /// The forwarding properties keep no storage of their own: a set through the interface
        /// writes the base property, so each member has a single stored value.
        /// </summary>
        UpdateSupportedState IUpdateDevice.SupportedState
        {
            get => base.SupportedState;
            set => base.SupportedState = value;
        }

        bool IUpdateDevice.Selected
        {
            get => base.Selected;
            set => base.Selected = value;
        }

        int IUpdateDevice.CurrentRunningUpdateMode
        {
            get => base.CurrentRunningUpdateMode;
            set => base.CurrentRunningUpdateMode = value;
        }

        int IUpdateDevice.CurrentFlashNumber
        {
            get => base.CurrentFlashNumber;
            set => base.CurrentFlashNumber = value;
        }

        byte[] IUpdateDevice.CurrentFirmwareUpdateId
        {
            get => base.CurrentFirmwareUpdateId;
            set => base.CurrentFirmwareUpdateId = value;
        }

        UpdateProcessState IUpdateDevice.UpdateState
        {
            get => base.UpdateState;
            set => base.UpdateState = value;
        }

        UpdateDeviceInformation IUpdateDevice.RetrievedInformation
        {
            get => base.RetrievedInformation;
            set => base.RetrievedInformation = value;
        }

        bool IUpdateDevice.DeviceFailed
        {
            get => base.DeviceFailed;
            set => base.DeviceFailed = value;
        }

        byte[] IUpdateDevice.FailedPacketIds
        {
            get => base.FailedPacketIds;
            set => base.FailedPacketIds = value;
        }

        /// <summary>
        /// The handler reads CalculatedNumberOfPackets from daliDevice.UpdateParams, the same base
        /// property this forwarder exposes.
        /// </summary>
        UpdateParameters IUpdateDevice.UpdateParams
        {
            get => base.UpdateParams;
            set => base.UpdateParams = value;
        }

        UpdateProcessFailureReason IUpdateDevice.UpdateProcessFailureReason
        {
            get => base.UpdateProcessFailureReason;
            set => base.UpdateProcessFailureReason = value;
        }

        #endregion
    }
}
