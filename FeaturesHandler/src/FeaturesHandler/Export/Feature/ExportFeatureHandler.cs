/*
 * Reads the features of each selected device on a background thread and collects their serialized
 * data as export output, one device and one feature at a time. Export starts a thread that queues
 * the selected devices. When a device reports that communication is ready, a linked list of master
 * feature handlers is built for it, and their ActionDone events step through that list in order.
 * When the list is used up, the device's serialized items are stored on it, the device leaves the
 * queue and the next one starts; once the queue is empty, ActionFinished is raised. Cancelling the
 * token marks unfinished devices as errors, detaches the event handlers and ends the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using DevLayer;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Export.Feature {
    public class ExportFeatureHandler : IExportHandler {
        private readonly IExportViewModel _viewModel;
        private readonly ApplicationProfile _applicationProfile;
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        /// <summary>
        /// Handlers of the device being read, in reading order; this list is rebuilt for every
        /// device once its communication is ready.
        /// </summary>
        private readonly LinkedList<IMasterFeatureHandler> _featuresToRead = new LinkedList<IMasterFeatureHandler>();
        /// <summary>
        /// Node of the handler whose read is in progress; while it is null,
        /// MasterFeatureHandler_ActionDone ignores incoming events.
        /// </summary>
        private LinkedListNode<IMasterFeatureHandler> _currentFeatureHandler;
        private UpdateDeviceLabelDelegate _updateDeviceLabel;
        private Thread _exportThread;
        /// <summary>
        /// Queue of devices still to read; its first element is the device under process, which is
        /// removed only when it finishes.
        /// </summary>
        private List<IExportDevice> _devicesToProcess;
        private bool _exportIsClosing;
        private CancellationToken _cancellationToken;
        private CancellationTokenRegistration _cancellationRegistration;
        private IExportDevice _deviceUnderProcess;
        /// <summary>
        /// Serialized items gathered from all features of the current device; a new list is made
        /// per device and handed to that device when it finishes.
        /// </summary>
        private List<SerializedFeatureItemData> _serializedFeatureList;

        public ExportFeatureHandler(IExportViewModel model, ApplicationProfile profile, ICloudDatabaseHandler cloudDbHandler) {
            _viewModel = model;
            _applicationProfile = profile;
            _cloudDbHandler = cloudDbHandler;
        }

        public event EventHandler ActionFinished;

        public bool IsExporting { get; set; }

        public int ActionExecutionTryCount { get; set; }

        /// <summary>
        /// Devices in update mode are listed as VersionMismatch and left unselected, so the
        /// export's Selected filter skips them; all others start selected with state Ok.
        /// </summary>
        public void AddDevice(IDevice device) {
            IExportDevice iDevice = new ExportDevice(device);
            if (iDevice.IsInUpdateMode) {
                iDevice.SupportedState = ExportSupportedState.VersionMismatch;
            }
            else {
                iDevice.SupportedState = ExportSupportedState.Ok;
                iDevice.Selected = true;
            }

            _viewModel.AddSelectedDevice(iDevice);
        }

        public void ClearDevices() {
            _viewModel.ClearSelectedDevices();
        }

        /// <summary>
        /// Returns at once; the work runs on a new thread, and later steps continue in the device
        /// and feature handler event callbacks.
        /// </summary>
        public void Export(UpdateDeviceLabelDelegate updateDeviceLabel, CancellationToken cancellationToken) {
            _updateDeviceLabel = updateDeviceLabel;
            _exportThread = new Thread(() => ThreadWork(cancellationToken)) {Name = FeatureHandlerStrings.ExportDevicesThreadNameProperty};
            _exportThread.Start();
        }

        /// <summary>
        /// Only suppresses the ActionFinished event in UpdateIsExporting; it does not stop a
        /// running export.
        /// </summary>
        public void ExportClosing() {
            _exportIsClosing = true;
        }

        /// <summary>
        /// Registered as the token's callback. It stops waiting for the current device's
        /// communication and replaces the queue with every selected device not yet Done, marking
        /// each as failed with state Error. For example, with three selected devices of which one
        /// is Done, the other two become Error. It then unsubscribes ActionDone and the data
        /// handler events of every handler in the list and reports the end.
        /// </summary>
        private void CancelCurrentCommunication_Work() {
            if (!_cancellationToken.IsCancellationRequested) {
                return;
            }

            if (_deviceUnderProcess != null) {
                _deviceUnderProcess.Device.CommInitializationDone -= _deviceUnderProcess_CommInitializationDone;
            }
            List<IExportDevice> selectedDevices = _viewModel.Devices.Where(x => x.Selected).ToList();
            _devicesToProcess = selectedDevices.Where(x => x.ExportState != ExportProcessState.Done).ToList();
            foreach (IExportDevice item in _devicesToProcess) {
                item.DeviceFailed = true;
                item.ExportState = ExportProcessState.Error;
            }

            foreach (IMasterFeatureHandler featureHandler in _featuresToRead) {
                foreach (IFeatureInfo info in featureHandler.FeatureInfos) {
                    featureHandler.ActionDone -= MasterFeatureHandler_ActionDone;
                    featureHandler.RemoveDataHandlerFacadeEvents(info);
                }
            }

            UpdateIsExporting();
        }

        private void ThreadWork(CancellationToken cancellationToken) {
            _cancellationToken = cancellationToken;
            if (_cancellationToken.CanBeCanceled) {
                // Drops any registration left by a previous Export call before registering for
                // this token; Register invokes the callback at once if the token is already
                // cancelled.
                _cancellationRegistration.Dispose();
                _cancellationRegistration = _cancellationToken.Register(CancelCurrentCommunication_Work);
            }

            // A token cancelled before the start has already finished the export in the callback.
            if (_cancellationToken.IsCancellationRequested) {
                return;
            }

            IsExporting = true;
            // Only selected devices take part; AddDevice leaves version-mismatched devices
            // unselected.
            List<IExportDevice> devices = _viewModel.Devices.Where(x => x.Selected).ToList();

            //Set currently selected devices state to StartScanning
            SetActionOnDevices(devices, ExportProcessState.StartScanning);
            // An empty selection ends the run here and raises ActionFinished.
            if (devices.Any(x => x.ExportState != ExportProcessState.Done)) {
                _devicesToProcess = devices.Where(x => x.ExportState != ExportProcessState.Done).ToList();

                // This reset runs before StartNextSelectedDeviceScan, so it never overwrites the
                // state of a device whose read is in progress.
                foreach (IExportDevice item in _devicesToProcess) {
                    item.DeviceFailed = false;
                    item.ExportState = ExportProcessState.NotYetStarted;
                }

                StartNextSelectedDeviceScan();
            } else {
                UpdateIsExporting();
            }
        }

        /// <summary>
        /// Starts reading the head of the queue; the rest of the device's work happens in
        /// _deviceUnderProcess_CommInitializationDone once the device reports that communication is
        /// ready. An empty queue does nothing.
        /// </summary>
        private void StartNextSelectedDeviceScan() {
            if (_devicesToProcess.Any()) {
                _deviceUnderProcess = _devicesToProcess.First();
                _serializedFeatureList = new List<SerializedFeatureItemData>();
                //Update info on front end
                _updateDeviceLabel?.Invoke(string.Format(ExportFeatureHandlerStrings.ExportingDevice, $"{_deviceUnderProcess.Device.Node.Address}: {_deviceUnderProcess.Device.DisplayName} ({_deviceUnderProcess.Device.Version})", _devicesToProcess.Count));
                // Subscribes before initializing so that the completion event cannot be raised
                // before a handler is attached.
                _deviceUnderProcess.Device.CommInitializationDone += _deviceUnderProcess_CommInitializationDone;
                _deviceUnderProcess.Device.InitializeCommunication(ReadWriteStatus.Read);
            }
        }

        private void _deviceUnderProcess_CommInitializationDone(object sender, StatusEventArgs e) {
            // One-shot handler: unsubscribing first means a later initialization of the same
            // device does not rebuild its feature list.
            _deviceUnderProcess.Device.CommInitializationDone -= _deviceUnderProcess_CommInitializationDone;

            // Makes this device the selected one in the shared device layer before its features
            // are set up.
            DeviceLayer.GetInstance.SetSelectedDevice(_deviceUnderProcess.Device.Node);
            // Discards the handlers of the previous device.
            _featuresToRead.Clear();

            IFeatureFactory featureFactory = FeatureFactoryFactory.GetFeatureFactory(_applicationProfile);

            List<IFeatureInfo> features = featureFactory.InitializeFeatures(_deviceUnderProcess.Device.Features, _deviceUnderProcess.Device);

            //Create and populate features to read
            foreach (IFeatureInfo item in features) {
                //Workaround because eFL needs to be read after other features
                if (item.Feature.FeatureId != Utility.FeatureSet.EcoFactoryLink.FeatureId) {
                    // One master handler per feature, each also given the full feature list;
                    // features for which the factory returns null are not read.
                    IMasterFeatureHandler handler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(new List<IFeatureInfo> {item}, features);
                    if (handler != null) {
                        _featuresToRead.AddLast(handler);
                    }
                }
            }

            IFeaturesHandlerInitializers featuresHandlerInitializers = new FeaturesHandlerInitializers();
            // View models and data handlers are initialized only for features that received a
            // handler.
            featuresHandlerInitializers.InitViewModelsAndDataHandlers(_deviceUnderProcess.Device, _featuresToRead.SelectMany(f => f.FeatureInfos).ToList(), _cloudDbHandler);

            foreach (IMasterFeatureHandler featureHandler in _featuresToRead) {
                foreach (IFeatureInfo info in featureHandler.FeatureInfos) {
                    HandleFeatureInfoEvents(featureHandler, info);
                }
            }

            // With no readable features the device is finished at once and any devices still
            // queued are processed next.
            LinkedListNode<IMasterFeatureHandler> firstFeatureToRead = _featuresToRead.First;
            if (firstFeatureToRead == null) {
                _currentFeatureHandler = null;
                OnFeatureInfoReadFinished();
            } else {
                HandleFeatureInfoState(firstFeatureToRead);
            }
        }

        /// <summary>
        /// Records the node before starting the read, so MasterFeatureHandler_ActionDone knows
        /// which handler to detach and where to continue.
        /// </summary>
        private void HandleFeatureInfoState(LinkedListNode<IMasterFeatureHandler> featureHandler) {
            _currentFeatureHandler = featureHandler;
            featureHandler.Value.HandleFeatureInfos(ReadWriteStatus.Read, false, false);
        }

        /// <summary>
        /// Advances to the next handler of the device. After the last one, it finishes the device,
        /// keeping Error if a feature failed, stores its serialized items and starts the next
        /// queued device, or ends the export when the queue is empty.
        /// </summary>
        private void OnFeatureInfoReadFinished() {
            LinkedListNode<IMasterFeatureHandler> nextFeatureHandler = _currentFeatureHandler?.Next;
            if (nextFeatureHandler != null) {
                HandleFeatureInfoState(nextFeatureHandler);
            } else {
                if (_deviceUnderProcess.ExportState != ExportProcessState.Error) {
                    _deviceUnderProcess.ExportState = ExportProcessState.Done;
                }

                _deviceUnderProcess.ExportData = _serializedFeatureList;
                _devicesToProcess.Remove(_deviceUnderProcess);
                if (_devicesToProcess.Any()) {
                    StartNextSelectedDeviceScan();
                } else {
                    IsExporting = false;
                    UpdateIsExporting();
                }
            }
        }

        /// <summary>
        /// A master handler holding several feature infos gets this call once per info; removing
        /// before adding keeps this class subscribed to its ActionDone only once.
        /// </summary>
        private void HandleFeatureInfoEvents(IMasterFeatureHandler masterFeatureHandler, IFeatureInfo featureInfo) {
            masterFeatureHandler.ActionDone -= MasterFeatureHandler_ActionDone;
            masterFeatureHandler.ActionDone += MasterFeatureHandler_ActionDone;
            masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo);
        }

        /// <summary>
        /// Handles the end of one handler's read: detaches the current handler's data events,
        /// records errors and collects serialized data before moving on.
        /// </summary>
        private void MasterFeatureHandler_ActionDone(object sender, MasterFeatureHandlerResultEventArgs e) {
            if (_currentFeatureHandler == null) {
                return;
            }

            foreach (IFeatureInfo featureInfo in _currentFeatureHandler.Value.FeatureInfos) {
                _currentFeatureHandler.Value.RemoveDataHandlerFacadeEvents(featureInfo);
            }

            IMasterFeatureHandler exportFeatureHandler = (IMasterFeatureHandler) sender;
            foreach (IFeatureInfo info in exportFeatureHandler.FeatureInfos) {
                // Any result other than Ok or Warning marks the device as Error, except for the
                // EcoFactoryLink feature; the model is serialized and kept in either case.
                if (e.ResultEventArgs.Any(r => r.Success != Success.Ok && r.Success != Success.Warning)) {
                    if (info.ScriptHandler.FeatureId != Utility.FeatureSet.EcoFactoryLink.FeatureId) {
                        _deviceUnderProcess.ExportState = ExportProcessState.Error;
                    }
                }

                _serializedFeatureList.AddRange(info.ScriptHandler.Model.Serialize());
            }

            // Continues with the next handler, or finishes the device.
            OnFeatureInfoReadFinished();
        }

        private void SetActionOnDevices(IEnumerable<IExportDevice> devices, ExportProcessState state) {
            foreach (IExportDevice device in devices) {
                device.ExportState = state;
            }
        }

        /// <summary>
        /// Clears IsExporting and raises ActionFinished unless ExportClosing has been called.
        /// </summary>
        private void UpdateIsExporting() {
            IsExporting = false;

            if (!_exportIsClosing) {
                ActionFinished?.Invoke(this, new EventArgs());
            }
        }
    }
}
