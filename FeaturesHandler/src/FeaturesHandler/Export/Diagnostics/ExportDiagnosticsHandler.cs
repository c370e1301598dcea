/*
 * Reads diagnostics from each selected device in turn on a background thread and stores the result
 * as export rows on each device. AddDevice and ClearDevices fill the view model's device list.
 * Export starts a thread that copies the selected devices into a queue and starts the first read.
 * Each read is a chain of events: DiagnosticsRead starts communication, the CommInitializationDone
 * handler creates a diagnostics data handler and asks it to read, and the ReadDone handler builds
 * the rows, removes the device from the queue and starts the next one. The queue is shared with
 * the cancellation callback, so every read or change of it after construction happens under a lock
 * on it. When the queue empties or cancellation stops it, FinishProcess raises ActionFinished
 * unless ExportClosing was called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using DevLayer;
using FeatureDiagnostics;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Languages.Resources;
using Utility;

namespace FeaturesHandler.Export.Diagnostics
{
    public class ExportDiagnosticsHandler : IExportHandler
    {
        private readonly IExportViewModel _viewModel;
        private readonly ICommunicationLayer _communicationLayer;
        private readonly ApplicationProfile _applicationProfile;

        /// <summary>
        /// Queue of devices still to read. The head is the device being read now, and it is removed
        /// only when its ReadDone arrives. Methods lock on this object, so it is cleared and
        /// refilled but never replaced.
        /// </summary>
        private readonly List<IExportDevice> _devicesToProcess;
        /// <summary>
        /// Export rows for the device being read. DiagnosticsRead creates a new list for each
        /// device, and the ReadDone handler hands that list to the device's ExportData.
        /// </summary>
        private List<SerializedFeatureItemData> _serializedFeatureList;
        /// <summary>
        /// Pairs the device being read with the handler whose ReadDone is still subscribed, so that
        /// the completion and cancellation paths can unsubscribe it. Its default value has a null
        /// handler.
        /// </summary>
        private KeyValuePair<IExportDevice, IDiagnosticsDataHandler> _currentDiagnosticsInfo;
        private UpdateDeviceLabelDelegate _updateDeviceLabel;

        private Thread _exportThread;
        /// <summary>
        /// Set by ExportClosing. Once it is true, FinishProcess still clears IsExporting but no
        /// longer raises ActionFinished.
        /// </summary>
        private bool _exportIsClosing;

        private CancellationToken _cancellationToken;
        /// <summary>
        /// Kept so that a later Export can dispose the earlier registration before it registers
        /// StopRefresh again.
        /// </summary>
        private CancellationTokenRegistration _cancellationTokenRegistration;

        public ExportDiagnosticsHandler(IExportViewModel model, ICommunicationLayer communicationLayer,
            ApplicationProfile profile)
        {
            _viewModel = model;
            _communicationLayer = communicationLayer;
            _devicesToProcess = new List<IExportDevice>();
            _applicationProfile = profile;
        }

        /// <summary>
        ///     Event which is raised when the export is finished
        /// </summary>
        public event EventHandler ActionFinished;

        /// <summary>
        ///     Flag which identifies if the export is in progress
        /// </summary>
        public bool IsExporting { get; set; }

        /// <summary>
        ///     Set the maximum ActionExecutionTryCount to be tried before aborting program reading in
        /// </summary>
        public int ActionExecutionTryCount { get; set; }

        /// <summary>
        ///     Adds the received device to the deviceList
        /// </summary>
        /// <param name="device"></param>
        public void AddDevice(IDevice device)
        {
            // An update-mode device is never selected, even when it has diagnostics. Any other
            // device is marked supported and preselected when the factory reports LED diagnostic
            // subsets, LED diagnostics or legacy diagnostics.
            IExportDevice deviceToExport = new ExportDevice(device);

            // Device is in UpdateMode
            if (deviceToExport.IsInUpdateMode)
            {
                deviceToExport.SupportedState = ExportSupportedState.NotSupported;
            }
            else if (TabbedFeatureFactory.GetLedDiagnosticsSubsets(device).Any()
                     || TabbedFeatureFactory.HasLedDiagnostics(device)
                     || TabbedFeatureFactory.HasLegacyDiagnostics(device))
            {
                deviceToExport.SupportedState = ExportSupportedState.Supported;
                deviceToExport.Selected = true;
            }
            else
            {
                deviceToExport.SupportedState = ExportSupportedState.NotSupported;
            }
            // Unsupported devices are added too, so they still appear in the list.
            _viewModel.AddSelectedDevice(deviceToExport);
        }

        /// <summary>
        ///     Clears the complete deviceList
        /// </summary>
        public void ClearDevices()
        {
            // Only the view model's list is cleared, because the export queue is rebuilt from the
            // view model's selected devices at each export.
            _viewModel.ClearSelectedDevices();
        }

        /// <summary>
        ///     Provides the start in async mode
        /// </summary>
        public void Export(UpdateDeviceLabelDelegate updateDeviceLabel, CancellationToken cancellationToken = new CancellationToken())
        {
            _exportThread = new Thread(() => OnRefreshAsync(cancellationToken))
            {
                Name = "Diagnostics Export"
            };

            // The delegate is stored before Start, so the new thread can already see it when
            // DiagnosticsRead reports the first device.
            _updateDeviceLabel = updateDeviceLabel;
            _exportThread.Start();
        }

        public void ExportClosing()
        {
            _exportIsClosing = true;
        }

        private void DiagnosticsRead()
        {
            // The head is read but not removed, so the CommInitializationDone handler later gets
            // this same device back from GetNextAvailableDevice.
            var activeDevice = GetNextAvailableDevice();

            if (activeDevice == null)
            {
                return;
            }

            _serializedFeatureList = new List<SerializedFeatureItemData>();

            if (_updateDeviceLabel != null)
            {
                // The count includes the device now being started, because it is still queued.
                // With three devices the label reports 3, then 2, then 1.
                int devicesCount;
                lock (_devicesToProcess)
                {
                    devicesCount = _devicesToProcess.Count;
                }
                _updateDeviceLabel(string.Format(
                    ExportDiagnosticsHandlerStrings.LocalizedText,
                    string.Format(CultureInfo.CurrentCulture, "{0}-{1} V{2}",
                        activeDevice.Device.Node.Address, activeDevice.Device.DisplayName,
                        activeDevice.Device.Version), devicesCount));
            }

            // Starting communication...
            activeDevice.Device.CommInitializationDone += ReadDiagnostics;
            // The handler is subscribed before this call, so even a completion raised during
            // initialization reaches the StatusEventArgs overload of ReadDiagnostics.
            activeDevice.Device.InitializeCommunication(ReadWriteStatus.Read);
        }

		/// <summary>
		///     Get next device in queue safely (synchronized with lock on _devicesToProcess collection).
		///     If queue is empty, returns null.
		/// </summary>
		/// <returns></returns>
		private IExportDevice GetNextAvailableDevice()
		{
			lock (_devicesToProcess)
			{
				// Returns the head without removing it, or null when the queue is empty.
				return _devicesToProcess.Any() ? _devicesToProcess.First() : null;
			}
		}

        /// <summary>
        ///     Starts reading the diagnostics data from the device once its communication is initialized
        /// </summary>
        private void ReadDiagnostics(object sender, StatusEventArgs e)
        {
            // The shared device layer is pointed at the active node before the factory is asked
            // for a handler, because the factory receives the device layer and not the device.
            var device = DeviceLayer.GetInstance;
            
            var activeDevice = GetNextAvailableDevice();

            if (activeDevice == null)
            {
                return;
            }

            // Unsubscribing here means a later CommInitializationDone from this device cannot
            // start a second read.
            activeDevice.Device.CommInitializationDone -= ReadDiagnostics;

            device.SetSelectedDevice(activeDevice.Device.Node);

            var handler = TabbedFeatureFactory.GetDiagnosticsDataHandler(device, _communicationLayer,
                _applicationProfile);

            if (handler == null)
            {
                return;
            }

            // Completion arrives in the ResultEventArgs overload. The pair stored next lets that
            // overload find the device and later remove this subscription.
            handler.ReadDone += ReadDiagnostics;

            _currentDiagnosticsInfo = new KeyValuePair<IExportDevice, IDiagnosticsDataHandler>(activeDevice, handler);

            handler.ReadConfiguration();
        }

        /// <summary>
        ///     Manage read done for device
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event arguments</param>
        private void ReadDiagnostics(object sender, ResultEventArgs e)
        {
            _currentDiagnosticsInfo.Value.ReadDone -= ReadDiagnostics;
            var handler = (IDiagnosticsDataHandler) sender;
            var exportDevice = _currentDiagnosticsInfo.Key;

            lock (_devicesToProcess)
            {
                // Removing the head here advances the queue, so the next DiagnosticsRead picks the
                // following device.
                _devicesToProcess.Remove(_currentDiagnosticsInfo.Key);
            }

            // Only Ok and Warning count as success. Any other result marks the device Stopped and
            // leaves its rows empty, since the list was created new in DiagnosticsRead.
            if (e.Success != Success.Ok && e.Success != Success.Warning)
            {
                exportDevice.ExportState = ExportProcessState.Stopped;
            }
            else
            {
                exportDevice.ExportState = ExportProcessState.Finished;   

                // On success the script version row always comes first.
                _serializedFeatureList.Add( new SerializedFeatureItemData(
                    MultiOneDiagnosticsStrings.DiagnosticsVersion,
                    handler.ScriptVersion.ToString(CultureInfo.CurrentCulture),
                    "", null));


                // Values is only checked for null. The rows themselves come from the three typed
                // collections, written in the order time, single, bit.
                if (_currentDiagnosticsInfo.Value.DiagnosticsViewModel.Values != null)
                {
                        // Time value export
                        foreach (var timeValue in _currentDiagnosticsInfo.Value.DiagnosticsViewModel.TimeDiagnosticsValues)
                        {
                            string timeValueToExport;
                            if (timeValue.DriverValue != null)
                            {
                                // Seconds become whole hours plus the remaining minutes, and
                                // seconds are dropped. Because TotalHours is truncated rather than
                                // wrapped, hours can exceed 23: 90061 s gives 25 hours and 1
                                // minute.
                                TimeSpan ts = TimeSpan.FromSeconds(timeValue.DriverValue.Value);
                                timeValueToExport =
                                    string.Format(MultiOneDiagnosticsStrings.TimeRepresentation, (int)ts.TotalHours, ts.Minutes);
                            }
                            else
                            {
                                timeValueToExport = MultiOneDiagnosticsStrings.Unavailable;
                            }

                            _serializedFeatureList.Add( new SerializedFeatureItemData(
                                timeValue.DisplayName,
                                timeValueToExport,
                                timeValue.DisplayUnit,
                                null));
                        }

                        // Single value export
                        foreach (var singleValue in _currentDiagnosticsInfo.Value.DiagnosticsViewModel.SingleDiagnosticsValues)
                        {
                            // Invariant culture writes numbers the same way whatever the user's
                            // locale is.
                            var singleValueToExport = singleValue.DriverValue == null
                                ? MultiOneDiagnosticsStrings.Unavailable
                                : singleValue.DriverValue.Value.ToString(CultureInfo.InvariantCulture);

                            _serializedFeatureList.Add( new SerializedFeatureItemData(
                                singleValue.DisplayName,
                                singleValueToExport, singleValue.DisplayUnit,
                                null));
                        }

                        // Bit value export
                        foreach (var bitValue in _currentDiagnosticsInfo.Value.DiagnosticsViewModel.BitDiagnosticsValues)
                        {
                            // Bit rows show the name in brackets and no unit. A null DriverValue
                            // becomes an empty string here, not the Unavailable text.
                            var bitValueToExport =
                                $"{bitValue.DriverValue}";

                            _serializedFeatureList.Add( new SerializedFeatureItemData(
                                $"[{bitValue.DisplayName}]",
                                bitValueToExport, "",
                                null));
                        }
                }
            }

            // Assigned on success and on failure alike.
            exportDevice.ExportData = _serializedFeatureList;
            bool hasDevicesToProcess;
            // If devices remain, DiagnosticsRead runs on this callback's thread. The export
            // therefore moves from event to event, not through a loop.
            lock (_devicesToProcess)
            {
                hasDevicesToProcess = _devicesToProcess.Any();
            }

            if (hasDevicesToProcess)
            {
                DiagnosticsRead();
                return;
            }

            IsExporting = false;
            FinishProcess();
        }

        /// <summary>
        ///     Sets the given state to the given devices
        /// </summary>
        /// <param name="devices"></param>
        /// <param name="state"></param>
        private void SetExportStateForDevices(IEnumerable<IExportDevice> devices, ExportProcessState state)
        {
            foreach (var exportDevice in devices)
            {
                exportDevice.ExportState = state;
            }
        }

        /// <summary>
        ///     Raises the method finish action
        /// </summary>
        private void FinishProcess()
        {
            IsExporting = false;
            if (_exportIsClosing)
                return;
            // Raised on whichever thread ended the work: the export thread, a ReadDone callback or
            // the cancellation callback.
            if (ActionFinished != null)
            {
                ActionFinished(this, new EventArgs());
            }
        }

        private void OnRefreshAsync(CancellationToken cancellationToken)
        {
            _cancellationToken = cancellationToken;
            // A default token cannot be canceled, so no callback is registered for it. Disposing
            // the earlier registration first stops a previous token from still calling
            // StopRefresh; disposing a default registration does nothing.
            if (_cancellationToken.CanBeCanceled)
            {
                _cancellationTokenRegistration.Dispose();
                _cancellationTokenRegistration = _cancellationToken.Register(StopRefresh);
            }

            // Cleared so that StopRefresh cannot unsubscribe a handler left over from an earlier
            // export.
            _currentDiagnosticsInfo = new KeyValuePair<IExportDevice, IDiagnosticsDataHandler>();
            IsExporting = true;
            var selectedDevices = _viewModel.Devices.Where(x => x.Selected).ToList();
            SetExportStateForDevices(selectedDevices, ExportProcessState.InProgress);

            // Every selected device was just set to InProgress, so this branch is taken only when
            // no device is selected.
            if (!selectedDevices.Any(x => x.ExportState != ExportProcessState.Finished))
            {
                FinishProcess();
                return;
            }

            // Calls the bool overload, which only tests the token; the registered callback is the
            // parameterless overload.
            if (StopRefresh(cancellationToken))
            {
                FinishProcess();
                return;
            }

            // The lock is held across DiagnosticsRead. C# locks are reentrant, so its own locks
            // succeed on this thread, while a cancellation callback on another thread waits until
            // the queued devices are marked Waiting.
            lock (_devicesToProcess)
            {
                SetDevices(selectedDevices, _devicesToProcess);

                // Attach custom handler - start method for diagnostics.
                DiagnosticsRead();

                foreach (var exportDevice in _devicesToProcess)
                {
                    exportDevice.DeviceFailed = false;
                    exportDevice.ExportState = ExportProcessState.Waiting;
                }
            }
        }

        private void SetDevices(List<IExportDevice> sourceListWithExportDevices,
            List<IExportDevice> destinationListWithExportDevices)
        {
            // The list is cleared and refilled rather than replaced, so the same object remains
            // the lock target.
            destinationListWithExportDevices.Clear();
            destinationListWithExportDevices.AddRange(sourceListWithExportDevices
                .Where(x => x.ExportState != ExportProcessState.Finished)
                .ToList());
        }

        private bool StopRefresh(CancellationToken cancellationToken)
        {
            return cancellationToken.IsCancellationRequested;
        }

        private void StopRefresh()
        {
            var isStopped = false;

            if (_cancellationToken.IsCancellationRequested)
            {
                lock (_devicesToProcess)
                {
                    // An empty queue means the export already ended on its own, so nothing is
                    // done.
                    if (_devicesToProcess.Any())
                    {
                        _devicesToProcess.First().Device.CommInitializationDone -= ReadDiagnostics;

                        // On cancellation the queue is rebuilt from the view model's selected,
                        // unfinished devices. Each one is flagged failed and Stopped, and the
                        // pending ReadDone subscription is removed so a late completion cannot
                        // continue the chain.
                        var checkedDevices = _viewModel.Devices.Where(x => x.Selected).ToList();
                        SetDevices(checkedDevices, _devicesToProcess);

                        foreach (var exportDevice in _devicesToProcess)
                        {
                            exportDevice.DeviceFailed = true;
                            exportDevice.ExportState = ExportProcessState.Stopped;
                        }

                        if (_currentDiagnosticsInfo.Value != null)
                        {
                            _currentDiagnosticsInfo.Value.ReadDone -= ReadDiagnostics;
                        }

                        isStopped = true;
                    }
                }
            }

            if (isStopped)
            {
                // FinishProcess is called after the lock is released.
                FinishProcess();
            }
        }
    }
}
