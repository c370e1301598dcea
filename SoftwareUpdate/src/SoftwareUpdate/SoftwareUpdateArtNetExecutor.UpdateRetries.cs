/*
 * Runs an Art-Net software update over the selected devices. RunSoftwareUpdate picks one of two
 * paths. For a UU file it runs RunUpdateWithRetries and then passes the devices that did not fail
 * to the RunSoftwareUpdate overload. Otherwise it repeats ProcessFlashParts while any device is
 * still Pending. ExecuteUpdateSteps and PrepareFileTransfer block on _waitPulse after each
 * configuration write or read, so devices are handled one at a time and in list order.
 */
using CapabilitiesModule;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureSoftwareUpdateArtNet;
using SoftwareUpdateInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using Utility;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        #region private methods
        private void RunUpdateWithRetries(List<IUpdateDevice> selectedDevices, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!selectedDevices.Any())
            {
                return;
            }

            List<IUpdateDevice> resendDevices = selectedDevices;
            // With the count set to 1 here, the loop makes a single pass: after the first pass the
            // counter becomes 1 and the condition fails.
            ViewModel.NumberOfAttempts = 1;
            int NumberOfExecutions = 0;
            while (NumberOfExecutions < ViewModel.NumberOfAttempts)
            {
                // If every selected device is Failed, resendDevices keeps the full list from the
                // initial assignment. Otherwise only the non-failed devices are resent. Their
                // failure flags are cleared and their mode is zeroed, because PrepareFileTransfer
                // adds one to it for each transfer.
                if (selectedDevices.Any(device => device.UpdateState != UpdateProcessState.Failed))
                {
                    resendDevices = selectedDevices.Where(device => device.UpdateState != UpdateProcessState.Failed).ToList();
                    foreach (var device in resendDevices)
                    {
                        device.UpdateProcessFailureReason = UpdateProcessFailureReason.None;
                        device.DeviceFailed = false;
                        device.CurrentRunningUpdateMode = 0;
                    }
                }

                ExecuteUpdateSteps(resendDevices, cancellationToken);

                // Stops as soon as no selected device is flagged DeviceFailed, or when the update
                // has been cancelled.
                if (selectedDevices.All(sd => !sd.DeviceFailed) || IsUpdateCancelled(cancellationToken))
                {
                    break;
                }

                NumberOfExecutions += 1;
            }
        }

        private void ExecuteUpdateSteps(List<IUpdateDevice> devices, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Resets the per-run counters before each attempt, while UpdateExecutionTryCount keeps
            // growing across attempts.
            _actionsDone = 0;
            _updatePartCount = 0;
            UpdateExecutionTryCount += 1;
            RaiseUpdateStarted();
            CurrentState = HandlerState.UpdateFileCopy;
            // Two progress steps per device, matching the two ReportProgress calls for each device
            // in PrepareFileTransfer.
            _startTransferMaxProgress = devices.Count * 2;
            PrepareFileTransfer(devices, _fileData);
            // Blocks until _waitPulse is signalled after the transfer has been started by
            // ContinueUpdate.
            _waitPulse.Wait();

            if (RunUnlessCancelled(cancellationToken, devices))
            {
                return;
            }

            // _updatePartCount is only advanced when the run was not cancelled and at least one
            // device is still not failed.
            if (devices.All(device => device.DeviceFailed))
            {
                return;
            }

            _updatePartCount += 1;
        }

        void PrepareFileTransfer(List<IUpdateDevice> devices, byte[] fileData)
        {
            _startTransferPacketsCurrentRunningModeIncreased = false;
            InitializeUpdate(devices.Count * 2);
            var tempFileId = new byte[8];
            Random random = new Random();
            random.NextBytes(tempFileId);
            // All devices in this transfer share the same 8-byte random ID, with its first byte
            // forced to zero.
            tempFileId[0] = 0;

            // The handlers are attached only for the per-device loop and detached after it, so
            // they only react to this transfer's writes and reads.
            _dataHandler.Script.FeatureWritten += OnFeatureStatusReceived;
            _dataHandler.Script.FeatureReceived += OnStatusRegisterChanged;
            foreach (ISoftwareUpdateArtNetDevice device in devices.Cast<ISoftwareUpdateArtNetDevice>())
            {
                device.CurrentRunningUpdateMode += 1;
                // Ceiling division, so a partial last packet still counts. Example: a 1000-byte
                // file with 256-byte packets gives (1000 + 255) / 256 = 4 packets.
                device.UpdateParams.CalculatedNumberOfPackets = (UInt16)((fileData.Length + device.UpdateParams.PacketSize - 1) / device.UpdateParams.PacketSize);
                device.FileId = tempFileId;
                ViewModel.DeviceInProgress = device;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.CopyingFile;
                _dataHandler.WriteConfiguration();
                // Waits for the write to be answered before reporting progress and reading back.
                _waitPulse.Wait();
                ReportProgress();
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.CheckingDevice;
                _dataHandler.ReadConfiguration();
                _waitPulse.Wait();
                ReportProgress();
            }
            _dataHandler.Script.FeatureWritten -= OnFeatureStatusReceived;
            _dataHandler.Script.FeatureReceived -= OnStatusRegisterChanged;

            ContinueUpdate();
        }

        private void RunSoftwareUpdate(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (_isUUFileUpdate)
            {
                RegisterCancellation(cancellationToken);
                List<IUpdateDevice> uuDevices = ViewModel.Devices.Where(d => d.Selected).ToList();
                SetDevicesUpdateState(uuDevices, UpdateProcessState.Pending);
                ReportTotalProgress();
                UpdateExecutionTryCount = 0;
                RunUpdateWithRetries(uuDevices, cancellationToken);
                // Only devices not flagged DeviceFailed after the retry stage go on to the second
                // stage.
                uuDevices = uuDevices.Where(d => !d.DeviceFailed).ToList();
                RunSoftwareUpdate(uuDevices, cancellationToken);
                // The cancellation registration covers both stages and is disposed only after the
                // second one.
                _cancellationRegistration.Dispose();
                RestoreUpdateState();
                return;
            }

            RegisterCancellation(cancellationToken);
            CapabilitiesModule.AccessControl.AccessLevelSet += OnAccessLevelSet;
            List<IUpdateDevice> supportedDevicesForUpdate = ViewModel.Devices.Where(d => d.Selected).ToList();
            SetDevicesUpdateState(supportedDevicesForUpdate, UpdateProcessState.Pending);
            ReportOverallProgress();
            UpdateExecutionTryCount = 0;

            // The loop ends only when no device remains Pending or the update is cancelled.
            // ProcessFlashParts has to move devices out of Pending for the loop to end.
            // DeviceFailed is cleared after each round so the next round starts unflagged.
            while (supportedDevicesForUpdate.Any(d => d.UpdateState == UpdateProcessState.Pending) && !IsUpdateCancelled(cancellationToken))
            {
                List<IUpdateDevice> pendingDevices = supportedDevicesForUpdate.Where(d => d.UpdateState == UpdateProcessState.Pending).ToList();
                ProcessFlashParts(pendingDevices, cancellationToken);
                foreach (var device in pendingDevices)
                {
                    device.DeviceFailed = false;
                }
            }

            _cancellationRegistration.Dispose();
            RestoreUpdateState();
        }
        #endregion
    }
}
