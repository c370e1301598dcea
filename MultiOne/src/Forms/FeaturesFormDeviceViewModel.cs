/*
 * Connects the features form to the device layer, keeping one feature list per communication type
 * and turning the selected device's asynchronous callbacks into the view model's own events. The
 * constructor subscribes to device selection; each selection copies the device's features into the
 * list for the current communication type and raises ViewModelReplaced. Communication start,
 * finish and memory-bank finalization each subscribe a one-shot handler on the selected device
 * before starting the operation; the handler detaches itself and re-raises the result.
 * UsedFeatureAnalyticsObject carries one feature/device usage record for analytics.
 */
using System.Collections.Generic;
using Analytics;
using CommLayer;
using CommLayerInterface;
using DevLayer;
using Utility;
using EventArgs = System.EventArgs;
using MultiOne.Forms.SoftwareUpdate;
using Logging;

namespace MultiOne.Forms
{
    // View model class for FeaturesForm class

    class UsedFeatureAnalyticsObject : AnalyticsObjectBase
    {

        private class FeatureUsed
        {
            public string FeatureName { get; set; }

            public int FeatureVersion { get; set; }

            public string DeviceName { get; set; }

            public string DeviceVersion { get; set; }

        }

        /// <summary>
        /// The single record that ToSerialize hands out, so callers get this instance itself and
        /// not a copy.
        /// </summary>
        private readonly FeatureUsed _featureUsed = new FeatureUsed();

        public UsedFeatureAnalyticsObject(
            string featureName,
            int featureVersion,
            string deviceName,
            string deviceVersion)
        {
            _featureUsed.FeatureName = featureName;
            _featureUsed.FeatureVersion = featureVersion;
            _featureUsed.DeviceName = deviceName;
            _featureUsed.DeviceVersion = deviceVersion;
        }

        public override string ToString()
        {
            // For example ("Dim", 2, "Driver", "1.4") gives "Feature Dim version 2 Device Driver
            // 1.4".
            return string.Format("Feature {0} version {1} Device {2} {3}",
                _featureUsed.FeatureName,
                _featureUsed.FeatureVersion,
                _featureUsed.DeviceName,
                _featureUsed.DeviceVersion);
        }

        public override object ToSerialize()
        {
            return _featureUsed;
        }
    }

    internal class FeaturesFormDeviceViewModel
    {
        private readonly IDeviceLayer _devLayer;

        /// <summary>
        /// One list per communication type, so switching type shows that type's last snapshot
        /// instead of another type's features.
        /// </summary>
        private readonly Dictionary<CommType,List<IFeatureSettings>> _features = new Dictionary<CommType, List<IFeatureSettings>>();

        internal FeaturesFormDeviceViewModel(IDeviceLayer deviceLayer)
        {
            _devLayer = deviceLayer;
            // Seeding every CommType value with an empty list lets Features index the dictionary
            // without a missing-key exception before any device has been selected.
            foreach (CommType commType in System.Enum.GetValues(typeof(CommType)))
            {
                _features.Add(commType, new List<IFeatureSettings>());
            }

            _devLayer.DeviceSelectedEvent += DeviceSelectedEvent;
        }

        internal event System.EventHandler<DeviceEventArgs> ViewModelReplaced;

        internal event System.EventHandler<StatusEventArgs> CommInitializationDone;

        internal event System.EventHandler<StatusEventArgs> CommFinalizationDone;
        internal event System.EventHandler DeviceInitialized;

        internal event System.EventHandler FinalizeMemorybankWriteDone;

        internal bool DeviceSelected => _devLayer.SelectedDevice != null;

        /// <summary>
        /// Empty for a communication type until a device has been selected while that type was
        /// current.
        /// </summary>
        internal List<IFeatureSettings> Features => _features[CommunicationManager.Instance.CurrentCommType];

        /// <summary>
        /// Reads SelectedDevice directly, so with no device this fails with the runtime's null
        /// dereference and not through GetSelectedDevice.
        /// </summary>
        internal DeviceInitStatus InitStatus => _devLayer.SelectedDevice.InitStatus;

        internal IDevice SelectedDevice => GetSelectedDevice();

        internal bool InitializationRequiresUserAction(out string header, out string text)
        {
            return GetSelectedDevice().InitializationRequiresUserAction(out header, out text);
        }

        internal bool InitializationRequired()
        {
            return GetSelectedDevice().InitializationRequired();
        }

        internal void InitializeCommunication(ReadWriteStatus status, List<ushort> featuresToWrite = null, List<ushort> writableMemoryBanks = null)
        {
            IDevice selectedDevice = GetSelectedDevice();
            // Subscribing before the call means a completion raised while InitializeCommunication
            // is still running is still caught; the handler detaches itself after one event.
            selectedDevice.CommInitializationDone += SelectedDeviceOnCommInitializationDone;
            selectedDevice.InitializeCommunication(status,featuresToWrite, writableMemoryBanks);
        }

        internal void FinalizeCommunication()
        {
            IDevice selectedDevice = GetSelectedDevice();
            selectedDevice.CommFinalizationDone += SelectedDeviceOnCommFinalizationDone;
            selectedDevice.FinalizeCommunication();
        }

        internal void FinalizeMemorybankWrite()
        {
            IDevice selectedDevice = GetSelectedDevice();
            selectedDevice.FinalizeMemorybankWriteDone += SelectedDeviceFinalizeMemorybankWriteDone;
            selectedDevice.FinalizeMemorybankWrite();
        }

        internal bool FinalizeMemorybankWriteRequired()
        {
            // Like InitStatus, this dereferences SelectedDevice without the GetSelectedDevice
            // check.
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
            IDevice selectedDevice = GetSelectedDevice();
            // GetSelectedDevice throws when nothing is selected, so false here only means a
            // selected device without abort support.
            return selectedDevice != null && selectedDevice.AbortInitializationSupported;
        }

        internal void AbortInitialization()
        {
            GetSelectedDevice()?.AbortInitialization();
        }

        private void SelectedDeviceFinalizeMemorybankWriteDone(object sender, EventArgs e)
        {
            // Detaches from whichever device is selected now, not from the sender, so the
            // selection must not change between start and completion.
            GetSelectedDevice().FinalizeMemorybankWriteDone -= SelectedDeviceFinalizeMemorybankWriteDone;
            InvokeFinalizeWriteMemorybankDone();
        }

        /// <summary>
        /// Central guard for the operations above: throws NullReferenceException rather than
        /// returning null when no device is selected.
        /// </summary>
        private IDevice GetSelectedDevice()
        {
            IDevice res =  _devLayer.SelectedDevice;
            if (res == null)
            {
                throw new System.NullReferenceException();
            }

            return res;
        }

        private void SelectedDeviceOnCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            Device dev = sender as Device;

            // Only a Device sender can be detached here; any other sender throws before the view
            // model's event is raised.
            if (!(sender is Device))
            {
                throw new System.NullReferenceException();
            }
            dev.CommInitializationDone -= SelectedDeviceOnCommInitializationDone;
            // Forwards the device's arguments unchanged but with the view model as sender.
            InvokeCommInitializationDone(eventArgs);
        }

        private void SelectedDeviceOnCommFinalizationDone(object sender, StatusEventArgs eventArgs)
        {
            Device dev = sender as Device;

            if (!(sender is Device))
            {
                throw new System.NullReferenceException();
            }
            dev.CommFinalizationDone -= SelectedDeviceOnCommFinalizationDone;
            InvokeCommFinalizationDone(eventArgs);
        }

        private void DeviceSelectedEvent(object sender, DeviceEventArgs eventArgs)
        {
            if (DeviceSelected)
            {
                // Hooks initialization of the newly selected device;
                // SelectedDeviceOnDeviceInitializedEvent removes the hook once it fires.
                _devLayer.SelectedDevice.DeviceInitializedEvent += SelectedDeviceOnDeviceInitializedEvent;
                UpdateFeatures(eventArgs);
            }
            else
            {
                // Clearing the selection leaves the stored feature lists untouched and only tells
                // listeners to refresh.
                InvokeViewModelReplaced(eventArgs);
            }
        }
        

        private void UpdateFeatures(DeviceEventArgs e)
        {
            if (DeviceSelected)
            {
                // Copying into a new list makes a snapshot, so later additions or removals on the
                // device's own collection do not show in Features; only the current communication
                // type's entry is replaced.
                _features[CommunicationManager.Instance.CurrentCommType] =
                    new List<IFeatureSettings>(_devLayer.SelectedDevice.Features);
            }
            
            InvokeViewModelReplaced(e);
        }

        private void SelectedDeviceOnDeviceInitializedEvent(object sender, EventArgs eventArgs)
        {
            Device dev = sender as Device;
            // A sender that is not a Device is ignored and the subscription stays in place.
            if (dev == null)
            {
                return;
            }
            
            dev.DeviceInitializedEvent -= SelectedDeviceOnDeviceInitializedEvent;
            InvokeDeviceInitialized(dev);
        }

        private void InvokeViewModelReplaced(DeviceEventArgs e)
        {
            // Each Invoke helper does nothing when no listener is attached.
            if (ViewModelReplaced != null)
            {
                ViewModelReplaced.Invoke(this, e);
            }
        }

        private void InvokeCommInitializationDone(StatusEventArgs eventArgs)
        {
            if (CommInitializationDone != null)
            {
                CommInitializationDone.Invoke(this, eventArgs);
            }
        }

        private void InvokeCommFinalizationDone(StatusEventArgs eventArgs)
        {
            if (CommFinalizationDone != null)
            {
                CommFinalizationDone.Invoke(this, eventArgs);
            }
        }

        private void InvokeDeviceInitialized(Device device)
        {
            if (DeviceInitialized != null)
            {
                // Unlike the other events, the sender here is the device, not the view model.
                DeviceInitialized.Invoke(device, new EventArgs() );
            }
        }

        private void InvokeFinalizeWriteMemorybankDone()
        {
            if (FinalizeMemorybankWriteDone != null)
            {
                FinalizeMemorybankWriteDone.Invoke(this, new EventArgs());
            }
        }
    }
}
