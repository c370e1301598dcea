/*
 * View models that expose the features of the device selected in the device layer to a features
 * form. The abstract base keeps one feature list per communication type and swaps in the selected
 * device's list whenever selection changes, then raises ViewModelReplaced. Calls that start device
 * work add a handler to the device, run the operation, and let that handler remove itself and
 * re-raise the result as the view model's own event, so each call produces one notification.
 * Subclasses such as the diagnostics one here choose which features a form shows through
 * FilterFeatures.
 */
using DeviceLayerInterface;
using System;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DevLayer;
using FeaturesHandler;
using System.Collections.Generic;
using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    /// <summary>
    /// Keeps only features whose type is Diagnostics.
    /// </summary>
    public class DiagnosticsDeviceViewModel : FeaturesFormDeviceViewModel
    {
        internal DiagnosticsDeviceViewModel(IDeviceLayer deviceLayer) : base(deviceLayer)
        {}

        internal override FeatureType FeatureType => FeatureType.Diagnostics;

        internal override List<IFeatureInfo> FilterFeatures(List<IFeatureInfo> features)
        {
            return features.Where(x => x.FeatureType == FeatureType.Diagnostics).ToList();
        }
    }

    public abstract class FeaturesFormDeviceViewModel
    {
        private readonly IDeviceLayer _devLayer;
        internal abstract FeatureType FeatureType { get; }
        internal abstract List<IFeatureInfo> FilterFeatures(List<IFeatureInfo> features);

        /// <summary>
        /// Holds one feature list for each CommType value. All keys are added in the constructor,
        /// so the Features indexer never misses a key.
        /// </summary>
        private readonly Dictionary<CommType, List<IFeatureSettings>> _features = new Dictionary<CommType, List<IFeatureSettings>>();

        protected FeaturesFormDeviceViewModel(IDeviceLayer deviceLayer)
        {
            _devLayer = deviceLayer;

            foreach (CommType cType in typeof(CommType).GetEnumValues())
            {
                _features.Add(cType, new List<IFeatureSettings>());
            }

            _devLayer.DeviceSelectedEvent += DeviceSelectedEvent;
        }

        internal event EventHandler<DeviceEventArgs> ViewModelReplaced;
        internal event EventHandler<StatusEventArgs> CommInitializationDone;
        internal event EventHandler<StatusEventArgs> CommFinalizationDone;
        internal event EventHandler DeviceInitialized;
        internal event EventHandler FinalizeMemorybankWriteDone;
        internal bool DeviceSelected => _devLayer.SelectedDevice != null;
        /// <summary>
        /// Selects the list by the communication manager's current type. After a switch to a type
        /// that has had no device selected under it, this returns an empty list.
        /// </summary>
        internal List<IFeatureSettings> Features => _features[CommunicationManager.Instance.CurrentCommType];
        /// <summary>
        /// Reads SelectedDevice without a null check, so this throws when no device is selected.
        /// </summary>
        internal DeviceInitStatus InitStatus => _devLayer.SelectedDevice.InitStatus;
        internal IDevice SelectedDevice => GetSelectedDevice();

        internal bool InitializationRequiresUserAction(out string header, out string text)
        {
            var sd = GetSelectedDevice();
            return sd.InitializationRequiresUserAction(out header, out text);
        }

        internal bool InitializationRequired()
        {
            var sd = GetSelectedDevice();
            return sd.InitializationRequired();
        }

        /// <summary>
        /// The handler is attached before the operation starts so a quickly raised completion is
        /// not missed; it detaches itself when it fires.
        /// </summary>
        internal void InitializeCommunication(ReadWriteStatus status, List<ushort> featuresToWrite = null, List<ushort> writableMemoryBanks = null)
        {
            var sd = GetSelectedDevice();
            sd.CommInitializationDone += SelectedDeviceOnCommInitializationDone;
            sd.InitializeCommunication(status, featuresToWrite, writableMemoryBanks);
        }

        internal void FinalizeCommunication()
        {
            var sd = GetSelectedDevice();
            sd.CommFinalizationDone += SelectedDeviceOnCommFinalizationDone;
            sd.FinalizeCommunication();
        }

        internal void FinalizeMemorybankWrite()
        {
            var sd = GetSelectedDevice();
            sd.FinalizeMemorybankWriteDone += SelectedDeviceFinalizeMemorybankWriteDone;
            sd.FinalizeMemorybankWrite();
        }

        internal bool FinalizeMemorybankWriteRequired()
        {
            // No selection check is made here, unlike the methods that go through
            // GetSelectedDevice.
            return _devLayer.SelectedDevice.FinalizeMemorybankWriteRequired();
        }

        internal bool IsDeviceSelected(Device dev)
        {
            return _devLayer.SelectedDevice == dev;
        }

        internal void ResetSelectedDevice()
        {
            _devLayer.ResetSelectedDevice();
        }

        internal bool AbortInitializationSupported()
        {
            var sd = GetSelectedDevice();
            return sd is {AbortInitializationSupported: true};
        }

        internal void AbortInitialization()
        {
            var sd = GetSelectedDevice();
            if (sd == null) return;
            sd.AbortInitialization();
        }

        private void SelectedDeviceFinalizeMemorybankWriteDone(object sender, EventArgs e)
        {
            var device = GetSelectedDevice();
            // The handler is detached from the device selected now, not from the event's sender.
            device.FinalizeMemorybankWriteDone -= SelectedDeviceFinalizeMemorybankWriteDone;

            InvokeFinalizeWriteMemorybankDone();
        }

        /// <summary>
        /// Throws instead of returning null, so callers can use the result directly.
        /// </summary>
        private IDevice GetSelectedDevice()
        {
            var device = _devLayer.SelectedDevice;
            if (device == null)
            {
                throw new NullReferenceException();
            }

            return device;

        }        
        
        private void SelectedDeviceOnCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            // A sender that is not a Device throws, whereas the device-initialized handler ignores
            // such a sender.
            if (!(sender is Device device))
            {
                throw new NullReferenceException();
            }
            device.CommInitializationDone -= SelectedDeviceOnCommInitializationDone;

            InvokeCommInitializationDone(eventArgs);  
        }

        private void SelectedDeviceOnCommFinalizationDone(object sender, StatusEventArgs eventArgs)
        {
            if (!(sender is Device device))
            {
                throw new NullReferenceException();
            }
            device.CommFinalizationDone -= SelectedDeviceOnCommFinalizationDone;

            InvokeCommFinalizationDone(eventArgs);
        }

        #region -+-+- Event handlers -+-+-

        /// <summary>
        /// When a device becomes selected, this subscribes to its initialization event and takes
        /// over its features. When the selection is cleared, the stored lists are kept and only the
        /// replacement is announced.
        /// </summary>
        private void DeviceSelectedEvent(object sender, DeviceEventArgs eventArgs)
        {
            if (DeviceSelected )
            {
                _devLayer.SelectedDevice.DeviceInitializedEvent += SelectedDeviceOnDeviceInitializedEvent;
                UpdateFeatures(eventArgs);
            }
            else
            {
                InvokeViewModelReplaced(eventArgs);
            }
        }

        private void UpdateFeatures(DeviceEventArgs e)
        {
            if (DeviceSelected)
            {
                // The device's own Features list replaces the stored list for the current type;
                // the list is not copied entry by entry.
                _features[CommunicationManager.Instance.CurrentCommType] = this.SelectedDevice.Features;
            }

            InvokeViewModelReplaced(e);
        }

        private void SelectedDeviceOnDeviceInitializedEvent(object sender, EventArgs eventArgs)
        {
            // Events from a sender that is not a Device are dropped without detaching anything.
            if (!(sender is Device device))
            {
                return;
            }

            device.DeviceInitializedEvent -= SelectedDeviceOnDeviceInitializedEvent;

            this.InvokeDeviceInitialized(device);
        }

        #endregion

        #region -+-+- Invoke methods -+-+-

        private void InvokeViewModelReplaced(DeviceEventArgs e)
        {
            ViewModelReplaced?.Invoke(this, e);
        }

        private void InvokeCommInitializationDone(StatusEventArgs eventArgs)
        {
            CommInitializationDone?.Invoke(this, eventArgs);
        }

        private void InvokeCommFinalizationDone(StatusEventArgs eventArgs)
        {
            CommFinalizationDone?.Invoke(this, eventArgs);
        }

        private void InvokeDeviceInitialized(Device device)
        {
            // The device, not the view model, is passed as the sender.
            DeviceInitialized?.Invoke(device, new EventArgs());
        }

        private void InvokeFinalizeWriteMemorybankDone()
        {
            FinalizeMemorybankWriteDone?.Invoke(this, new EventArgs());
        }
        #endregion
    }
}
