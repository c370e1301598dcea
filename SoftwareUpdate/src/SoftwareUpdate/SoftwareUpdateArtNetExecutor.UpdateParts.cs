/*
 * Drives the staged parts of a device software update, with each stage blocking on _waitPulse
 * until signalled before the next one starts. ExecuteUpdatePart runs packet transfer,
 * configuration read-back and the switch to the application, and ProcessFlashParts walks
 * FlashParts, putting devices into update mode and flashing each part before writing the version.
 * After every stage the run returns early on cancellation or when every device has failed;
 * otherwise the updatable devices are marked Finished. CompleteUpdate handles cancellation and
 * clears pending initializations under a lock on _devicesToInitialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using FeatureSoftwareUpdateArtNet;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using SoftwareUpdateInterface;
using Utility;

// ReSharper disable InconsistentNaming

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Write flash controls, part of update process
        /// </summary>
        /// <param name="devices">List of devices for update</param>
        /// <param name="programmingState">Current programming state</param>
        /// <param name="cancellationToken">Cancellation token for stopping update</param>
        private void ExecuteUpdatePart(List<IUpdateDevice> devices, ProgrammingState programmingState, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Counts the stages reached, rising to 3 by the switch stage.
            _updatePartCount = 1;
            CurrentState = HandlerState.ProcessFlashing;

            // handling packets that failed to be processed
            byte[] priorityOrder = null;
            if (programmingState == ProgrammingState.Flash)
            {
                // The try count is incremented only for the Flash state, so other programming
                // states reuse the current attempt number.
                var tryCount = UpdateExecutionTryCount;
                UpdateExecutionTryCount = tryCount + 1;
                RaiseUpdateStarted();

                // create a priority order by which we will transfer packets - e.g. PacketIndices that failed to process
                priorityOrder = new byte[devices.Max(x => x.UpdateParams.CalculatedNumberOfPackets)];
                var priorityList = new BitArray(priorityOrder);
                priorityList.SetAll(true);

                // ANDing leaves set only the bits set in every device's failed-packet array; each
                // array must give a BitArray of the same length, since BitArray.And throws on a
                // length mismatch.
                foreach (var device in devices)
                    priorityList.And(new BitArray(device.FailedPacketIds));

                // Writes the combined bits back into priorityOrder, which stays null for any state
                // other than Flash.
                priorityList.CopyTo(priorityOrder, 0);
                ReportTotalProgress();
            }

            // variable to spare number of devices for reuse - for progress reporting
            var devicesCount = GetUpdatableDevices(devices).Count;
            // Taken from the first updatable device, so at least one must exist or First throws.
            _startTransferPacketsMaxProgress =
                GetUpdatableDevices(devices).First().UpdateParams.CalculatedNumberOfPackets;
            // The verify and switch maxima are one more than the device count, e.g. 3 devices give
            // 4.
            _startVerifyMaxProgress = devicesCount + 1;
            _startSwitchMaxProgress = devicesCount + 1;

            TransferPacketsToDevices(GetUpdatableDevices(devices), _fileData, programmingState, priorityOrder);
            // Blocks until SignalWaiter pulses, so each stage finishes before the next begins.
            _waitPulse.Wait();

            // Stops when RunUnlessCancelled returns true or no device is left that has not failed.
            if (RunUnlessCancelled(cancellationToken, devices) || devices.All(d => d.UpdateState == UpdateProcessState.Failed))
                return;

            // read again, now after full update
            _updatePartCount += 1;
            CurrentState = HandlerState.Verify;
            // Recounted because devices may have failed during transfer.
            devicesCount = GetUpdatableDevices(devices).Count;
            _startVerifyMaxProgress = devicesCount + 1;
            _startSwitchMaxProgress = devicesCount + 1;
            ReadDeviceConfigurations(GetUpdatableDevices(devices));
            _waitPulse.Wait();

            if (RunUnlessCancelled(cancellationToken, devices) || devices.All(d => d.UpdateState == UpdateProcessState.Failed))
                return;

            _updatePartCount += 1;
            CurrentState = HandlerState.SwitchToApplication;
            _startSwitchMaxProgress = GetUpdatableDevices(devices).Count + 1;
            ProcessDeviceUpdates(GetUpdatableDevices(devices));
            _waitPulse.Wait();

            if (RunUnlessCancelled(cancellationToken, devices) || devices.All(d => d.UpdateState == UpdateProcessState.Failed))
                return;

            SetDevicesUpdateState(GetUpdatableDevices(devices), UpdateProcessState.Finished);
        }

        private void ProcessFlashParts(List<IUpdateDevice> devices, 
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var tryCount = UpdateExecutionTryCount;
            UpdateExecutionTryCount = tryCount + 1;
            RaiseUpdateStarted();
            ApplyAccessPasswordIfSet();

            var previousPartId = 0;
            // Keys.First throws if FlashParts is empty; this seeds RunningUpdatePartId before the
            // first filter.
            RunningUpdatePartId = FlashParts.Keys.First();

            foreach (var valuePair in FlashParts)
            {
                _currentUpdatePartHandled = valuePair.Key;

                var fileByte = valuePair.Value;
                // Convert.ToUInt16 throws OverflowException if the CRC falls outside 0 to 65535.
                var crcData = Convert.ToUInt16(fileByte.Prepare.CRC);

                // The filter gets the previous part id, which is 0 for the first part.
                var devicesToProcess = FilterDevicesByUpdateMode(devices, previousPartId,
                    _currentUpdatePartHandled);
                StartUpdateMode(_currentUpdatePartHandled, crcData, devicesToProcess.ToList());
                RunningUpdatePartId = _currentUpdatePartHandled;

                // Cancellation is checked only after a whole step, so a running StartUpdateMode or
                // FlashPartToDevices call is not interrupted here.
                if (IsUpdateCancelled(cancellationToken))
                {
                    StopUpdateProcess(devices);
                    return;
                }

                if (devices.All(d => d.UpdateState == UpdateProcessState.Failed))
                    return;

                ReportOverallProgress();

                // Only devices that are in the mode for the current part receive its data.
                var devicesToFlash = FilterDevicesByCurrentMode(devices, _currentUpdatePartHandled);
                FlashPartToDevices(fileByte, devicesToFlash.ToList());

                if (IsUpdateCancelled(cancellationToken))
                {
                    StopUpdateProcess(devices);
                    return;
                }

                if (devices.All(d => d.UpdateState == UpdateProcessState.Failed))
                    return;

                // Remembered so the next part's filter can compare against it.
                previousPartId = RunningUpdatePartId;
            }

            var updatableDevices = GetUpdatableDevices(devices);

            CurrentState = HandlerState.UpdateDaliBallastSuccessful;
            SetUpdateVersion(updatableDevices, FlashOptions.UpdateInformation.VersionMajor,
                FlashOptions.UpdateInformation.VersionMinor);
            // SetUpdateVersion calls ReleaseWaiter on every path before this wait.
            _waitPulse.Wait();

            SetDevicesUpdateState(GetUpdatableDevices(devices), UpdateProcessState.Finished);
        }

        private void SetUpdateVersion(List<IUpdateDevice> devices, int versionMajor, int versionMinor)
        {
            // All is true for an empty list too, so no devices also skips straight to
            // ReleaseWaiter.
            if (devices.All(d => d.UpdateState == UpdateProcessState.Failed))
            {
                ReleaseWaiter();

                return;
            }

            InitializeUpdate(devices.Count);
            _updateVersionMajor = versionMajor;
            _updateVersionMinor = versionMinor;

            // Subscribed only for the version loop and removed after it, so version writes are
            // handled only while SetUpdateVersion runs.
            _dataHandler.Script.FeatureReceived += OnDeviceVersionFeatureWritten;

            // Devices are handled one at a time, each waiting for a pulse; the Cast throws if a
            // device is not a SoftwareUpdateArtNetDevice.
            foreach (var device in devices.Where(d => d.UpdateState != UpdateProcessState.Failed).Cast<SoftwareUpdateArtNetDevice>())
            {
                ViewModel.DeviceInProgress = device;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.SetVersion;
                _dataHandler.ReadConfiguration();
                _waitPulse.Wait();
            }

            _dataHandler.Script.FeatureReceived -= OnDeviceVersionFeatureWritten;
            ReleaseWaiter();
        }

        private void SignalWaiter()
        {
            _waitPulse.Pulse();
        }

        private void SetProgress(int percentage)
        {
            CurrentProgress = percentage;
            ReportTotalProgress();
        }

        /// <summary>
        /// Finalization of update
        /// </summary>
        private void CompleteUpdate()
        {
            if (_isUUFileUpdate)
            {
                // Without a cancellation request nothing is done here.
                if (!_cancellationToken.IsCancellationRequested)
                    return;

                _cancellationRegistration.Dispose();

                var transferToUpdate = ViewModel.Devices.Where(DelegateCache.Instance.IsSelected).ToList();
                var transferToUpload = transferToUpdate.Where(d => d.UpdateState != UpdateProcessState.Failed).ToList();

                // When any device is still InProgress, all non-failed selected devices are
                // aborted; otherwise they are stopped.
                if (transferToUpload.Any(d => d.UpdateState == UpdateProcessState.InProgress))
                    AbortUpdateProcess(transferToUpload);
                else
                    StopUpdateProcess(transferToUpload);

                lock (_devicesToInitialize)
                    _devicesToInitialize.Clear();

                return;
            }

            // Pending initializations take precedence: the list is cleared and finalization ends
            // without checking cancellation.
            lock (_devicesToInitialize)
            {
                if (_devicesToInitialize.Any())
                {
                    _devicesToInitialize.Clear();
                    return;
                }
            }

            if (!_cancellationToken.IsCancellationRequested)
                return;

            _cancellationRegistration.Dispose();

            // Unlike the UU path, only devices still InProgress are stopped here.
            var filtered = ViewModel.Devices.Where(DelegateCache.Instance.IsSelected).ToList();
            var devicesInProgress = filtered.Where(d => d.UpdateState == UpdateProcessState.InProgress).ToList();
            StopUpdateProcess(devicesInProgress);

            // Pulses after stopping so a waiting stage can resume before the update state is
            // restored.
            _waitPulse.Pulse();
            RestoreUpdateState();
        }
    }
}
