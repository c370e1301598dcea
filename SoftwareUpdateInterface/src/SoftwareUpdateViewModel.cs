using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace SoftwareUpdateInterface
{
    /// <summary>
    /// View model of the remote software update. It holds no feature parameters; it carries the
    /// devices, the loaded file and the step the update has reached.
    /// </summary>
    public class SoftwareUpdateViewModel : FeatureViewModel, ISoftwareUpdateViewModel
    {
        private bool _updateValid;
        private Dictionary<string, string> _updateFileDetails = new Dictionary<string, string>();
        private Dictionary<int, string> _updateParts = new Dictionary<int, string>();

        public SoftwareUpdateViewModel()
            : base(FeatureSet.RemoteSoftwareUpdate.FeatureId, FeatureSet.RemoteSoftwareUpdate.LongName)
        {
            InitializeParameterDictionary();
        }

        public event EventHandler ViewModelChanged;
        public event EventHandler DeviceSelectionChanged;

        public List<IUpdateDevice> Devices { get; } = new List<IUpdateDevice>();

        public IUpdateDevice DeviceInProgress { get; set; }

        public SoftwareUpdateState SoftwareUpdateState { get; set; }

        /// <summary>
        /// Node the packets and the image switch are sent to, reaching every device at once.
        /// </summary>
        public NetworkNode BroadCastNode { get; set; }

        /// <summary>
        /// How often the update is tried; one try until the settings set another count.
        /// </summary>
        public int NumberOfAttempts { get; set; } = 1;

        public bool UpdateValid
        {
            get { return _updateValid; }
            set
            {
                _updateValid = value;
                OnViewModelChanged();
            }
        }

        public Dictionary<string, string> UpdateFileDetails
        {
            get { return _updateFileDetails; }
            set
            {
                _updateFileDetails = value;
                OnViewModelChanged();
            }
        }

        public Dictionary<int, string> UpdateParts
        {
            get { return _updateParts; }
            set
            {
                _updateParts = value;
                OnViewModelChanged();
            }
        }

        public void AddSelectedDevice(IUpdateDevice device)
        {
            lock (Devices)
            {
                Devices.Add(device);
            }

            device.SelectedChanged += DeviceOnChanged;
            device.SupportedStateChanged += DeviceOnChanged;
            OnDeviceSelectionChanged();
        }

        public void ClearSelectedDevices()
        {
            lock (Devices)
            {
                foreach (IUpdateDevice device in Devices)
                {
                    device.SelectedChanged -= DeviceOnChanged;
                    device.SupportedStateChanged -= DeviceOnChanged;
                }

                Devices.Clear();
            }

            DeviceInProgress = null;
            OnDeviceSelectionChanged();
        }

        public override object Clone()
        {
            SoftwareUpdateViewModel copy = new SoftwareUpdateViewModel
            {
                DeviceInProgress = DeviceInProgress,
                SoftwareUpdateState = SoftwareUpdateState,
                BroadCastNode = BroadCastNode,
                NumberOfAttempts = NumberOfAttempts,
                _updateValid = _updateValid,
                _updateFileDetails = new Dictionary<string, string>(_updateFileDetails),
                _updateParts = new Dictionary<int, string>(_updateParts)
            };
            copy.Devices.AddRange(Devices);
            return copy;
        }

        /// <summary>
        /// Without feature parameters there is nothing to compare beyond the model's type.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is SoftwareUpdateViewModel;
        }

        public override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>();
        }

        private void DeviceOnChanged(object sender, EventArgs e)
        {
            OnDeviceSelectionChanged();
        }

        private void OnViewModelChanged()
        {
            ViewModelChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnDeviceSelectionChanged()
        {
            DeviceSelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
