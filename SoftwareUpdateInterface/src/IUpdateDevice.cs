using System;
using DeviceLayerInterface;

namespace SoftwareUpdateInterface
{
    /// <summary>
    /// A device taking part in a software update, with what has been learned about it and where
    /// its update stands.
    /// </summary>
    public interface IUpdateDevice
    {
        event EventHandler UpdateStateChanged;
        event EventHandler SupportedStateChanged;
        event EventHandler SelectedChanged;

        IDevice Device { get; }

        /// <summary>
        /// True once the information needed to decide on the update has been retrieved.
        /// </summary>
        bool Initialized { get; }

        byte[] ManufCode { get; set; }
        byte DeviceType { get; set; }
        byte FamilyType { get; set; }
        byte SubFamilyType { get; set; }
        byte MajorHardwareVersion { get; set; }
        byte MinorHardwareVersion { get; set; }
        UpdateSupportedState SupportedState { get; set; }
        bool Selected { get; set; }
        int CurrentRunningUpdateMode { get; set; }
        int CurrentFlashNumber { get; set; }
        byte[] CurrentFirmwareUpdateId { get; set; }
        UpdateProcessState UpdateState { get; set; }
        UpdateDeviceInformation RetrievedInformation { get; set; }
        bool DeviceFailed { get; set; }
        byte[] FailedPacketIds { get; set; }
        UpdateParameters UpdateParams { get; set; }
        UpdateProcessFailureReason UpdateProcessFailureReason { get; set; }
    }
}
