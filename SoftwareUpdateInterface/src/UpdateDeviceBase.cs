using System;
using DeviceLayerInterface;

namespace SoftwareUpdateInterface
{
    /// <summary>
    /// Update information every kind of update device shares. Setting UpdateState, SupportedState
    /// or Selected to a new value raises its changed event.
    /// </summary>
    public abstract class UpdateDeviceBase
    {
        private UpdateProcessState _updateState;
        private UpdateSupportedState _supportedState;
        private bool _selected;

        protected UpdateDeviceBase(IDevice dev)
        {
            Device = dev;
            RetrievedInformation = new UpdateDeviceInformation();
        }

        public event EventHandler UpdateStateChanged;
        public event EventHandler SupportedStateChanged;
        public event EventHandler SelectedChanged;

        public IDevice Device { get; }

        public abstract bool Initialized { get; }

        public byte[] ManufCode { get; set; }

        public byte DeviceType { get; set; }

        public byte FamilyType { get; set; }

        public byte SubFamilyType { get; set; }

        public byte MajorHardwareVersion { get; set; }

        public byte MinorHardwareVersion { get; set; }

        public int CurrentRunningUpdateMode { get; set; }

        public int CurrentFlashNumber { get; set; }

        public byte[] CurrentFirmwareUpdateId { get; set; }

        public UpdateDeviceInformation RetrievedInformation { get; set; }

        public bool DeviceFailed { get; set; }

        public byte[] FailedPacketIds { get; set; }

        public UpdateParameters UpdateParams { get; set; }

        public UpdateProcessFailureReason UpdateProcessFailureReason { get; set; }

        public UpdateProcessState UpdateState
        {
            get { return _updateState; }
            set
            {
                if (_updateState == value) return;
                _updateState = value;
                UpdateStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public UpdateSupportedState SupportedState
        {
            get { return _supportedState; }
            set
            {
                if (_supportedState == value) return;
                _supportedState = value;
                SupportedStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value) return;
                _selected = value;
                SelectedChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
