/*
 * Turns update counters into progress percentages and handles the callbacks raised after ArtNet
 * software update features are written. Most write handlers check the feature name, read the
 * returned rows from the data handler script and mark ViewModel.DeviceInProgress as failed or not.
 * They then increment ActionsDone and pulse _waitPulse so that whatever waits on it can carry on.
 * Progress is counted two ways: actions done against _actionsToDo, and the selected devices'
 * CurrentFlashNumber sum against FlashParts count times the selected device count. The handlers
 * all write to DeviceInProgress, so it must point at the right device before its feature is
 * written.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using SoftwareUpdateInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Utility;
using FeatureSoftwareUpdateArtNet;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Gives an integer percentage with current clamped to max. For example, current 7 and max
        /// 5 gives 100, and current 3 and max 8 gives 300 / 8 = 37. A max of 0 reports 0, and a
        /// null progress reports nothing.
        /// </summary>
        private void ReportPercentageProgress(int current, int max, IProgress<int> progress)
        {
            if (progress == null)
            {
                return;
            }
            int percentage = 0;
            if (max != 0)
            {
                int clampedCurrent = current;
                if (current > max)
                {
                    clampedCurrent = max;
                }
                percentage = clampedCurrent * 100 / max;
            }

            progress.Report(percentage);
        }

        /// <summary>
        /// Both branches reset the done count to zero. UU file updates write the _actionsDone field
        /// directly and call SetProgress, while the other path goes through the ActionsDone
        /// property and ReportProgress.
        /// </summary>
        private void InitializeUpdate(int actionsToDo)
        {
            if (_isUUFileUpdate)
            {
                _actionsToDo = actionsToDo;
                _actionsDone = 0;
                SetProgress(_actionsDone);
                return;
            }
            _actionsToDo = actionsToDo;
            ActionsDone = 0;
            ReportProgress();
        }

        private void ReportOverallProgress()
        {
            List<IUpdateDevice> devices = ViewModel.Devices.Where(d => d.Selected).ToList();
            // For example, 3 flash parts times 2 selected devices gives max 6. A
            // CurrentFlashNumber sum of 3 then reports 50.
            int max = FlashParts.Count * devices.Count;
            int current = devices.Sum(d => d.CurrentFlashNumber);
            ReportProgressPercentage(current, max, _updateProgress);
        }

        private void ReportProgressPercentage(int current, int max, IProgress<int> progress)
        {
            if (progress == null)
            {
                return;
            }
            // Uses floating division and truncates the result. Unlike ReportPercentageProgress,
            // current is not clamped, so values above max report more than 100.
            var percentage = max == 0 ? 0 : (int)(current * 100.0 / max);

            progress.Report(percentage);
        }

        private bool IsUpdateCancelled(CancellationToken cancellationToken)
        {
            return cancellationToken.IsCancellationRequested;
        }

        private void SetDevicesUpdateState(IEnumerable<IUpdateDevice> devices, UpdateProcessState state)
        {
            foreach (var device in devices)
            {
                device.UpdateState = state;
            }
        }

        private void PulseWaitHandle()
        {
            _waitPulse.Pulse();
        }

        private void WaitForRestart()
        {
            // The wait time comes from the flash part at _currentUpdatePartHandled. The calling
            // thread is blocked for that long before the waiter is pulsed.
            int waitTimeInMiliSec = FlashParts[_currentUpdatePartHandled].Prepare.WaitTimeRestartInMSec;
            Thread.Sleep(waitTimeInMiliSec);
            _waitPulse.Pulse();
        }

        private void RefreshDeviceProgress()
        {
            ReportOverallProgress();
        }

        private void ResumeWaiter()
        {
            _waitPulse.Pulse();
        }

        private void ReleaseWaiter()
        {
            _waitPulse.Pulse();
        }

        private void WakeWaiter()
        {
            _waitPulse.Pulse();
        }

        private void SetUpdatePercentage(int percentage)
        {
            StateProgress = percentage;
            RaiseProgressChanged();
        }

        private void OnPagesStateWritten(object sender, FeatureEventArgs args)
        {
            // Throws when the handler has been attached to the wrong feature.
            if (args.FeatureName != FeatureSet.SoftwareUpdate.PagesState)
            {
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping, FeatureSet.SoftwareUpdate.PagesState, args.FeatureName));
            }
            var data = _dataHandler.Script.GetData(args.FeatureName);
            // A failed write or any returned row marks the device failed. Only an empty table from
            // a successful write counts as success.
            ViewModel.DeviceInProgress.DeviceFailed = data.Rows.Count != 0 || !args.Result;
            ActionsDone++;
            _waitPulse.Pulse();
        }

        private void OnDeviceVersionFeatureWritten(object sender, FeatureEventArgs args)
        {
            if (args.FeatureName != FeatureSet.SoftwareUpdate.Version)
            {
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping, FeatureSet.SoftwareUpdate.Version, args.FeatureName));
            }
            var deviceInProgress = ViewModel.DeviceInProgress;
            var data = _dataHandler.Script.GetData(args.FeatureName);
            int updateVersionMajor = 0;
            int updateVersionMinor = 0;
            // Major is read from the first row and minor from the second. With fewer than two rows
            // both stay 0, which fails unless the expected version is 0.0.
            if (data.Rows.Count > 1)
            {
                updateVersionMajor = data.Rows[0].Field<int>(FeatureSet.SoftwareUpdate.Version);
                updateVersionMinor = data.Rows[1].Field<int>(FeatureSet.SoftwareUpdate.Version);
            }
            deviceInProgress.DeviceFailed = _updateVersionMajor != updateVersionMajor || _updateVersionMinor != updateVersionMinor || !args.Result;
            // The node's version text, for example "2.5", is updated only when the versions match
            // and the write succeeded.
            if (!deviceInProgress.DeviceFailed)
            {
                ((NetworkLayout.DeviceNode)deviceInProgress.Device.Node).Version = $"{_updateVersionMajor}.{_updateVersionMinor}";
            }
            ActionsDone++;
            _waitPulse.Pulse();
        }

        private void OnPartCountFeatureWritten(object sender, FeatureEventArgs args)
        {
            // Counts the write and pulses without checking the feature name or the result.
            ActionsDone++;
            _waitPulse.Pulse();
        }

        private void OnDeviceUpdateStateWritten(object sender, FeatureEventArgs args)
        {
            if (args.FeatureName != FeatureSet.SoftwareUpdate.DeviceUpdateState)
            {
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping, FeatureSet.SoftwareUpdate.DeviceUpdateState, args.FeatureName));
            }
            var deviceInProgress = ViewModel.DeviceInProgress;
            var data = _dataHandler.Script.GetData(args.FeatureName);
            int deviceUpdateState = 0;
            int deviceUpdateMode = 0;
            // Rows are read only when the write succeeded: state from the first row, mode from the
            // second. A change of mode bumps CurrentFlashNumber, which feeds
            // ReportOverallProgress.
            if (data.Rows.Count > 1 && args.Result)
            {
                deviceUpdateState = data.Rows[0].Field<int>(FeatureSet.SoftwareUpdate.DeviceUpdateState);
                deviceUpdateMode = data.Rows[1].Field<int>(FeatureSet.SoftwareUpdate.DeviceUpdateState);
                if (deviceInProgress.CurrentRunningUpdateMode != deviceUpdateMode)
                {
                    deviceInProgress.CurrentRunningUpdateMode = deviceUpdateMode;
                    deviceInProgress.CurrentFlashNumber++;
                }
            }
            // The device passes only when state equals mode, mode equals _updateModeId and the
            // write succeeded.
            deviceInProgress.DeviceFailed = deviceUpdateState != deviceUpdateMode || deviceUpdateMode != _updateModeId || !args.Result;
            RefreshDeviceProgress();
            ActionsDone++;
            _waitPulse.Pulse();
        }

        private void OnPageFeatureWritten(object sender, FeatureEventArgs args)
        {
            // Writes of any other feature are ignored and not counted.
            if (args.FeatureName != FeatureSet.SoftwareUpdate.EnableWrite && args.FeatureName != FeatureSet.SoftwareUpdate.Page)
            {
                return;
            }
            // _actionsHandled holds the pending EnableWrite and Page writes, and only Page writes
            // count as actions.
            _actionsHandled.Remove(args.FeatureName);
            if (args.FeatureName == FeatureSet.SoftwareUpdate.Page)
            {
                ActionsDone++;
            }
            // On cancellation the pending set is cleared, so the block below unsubscribes and
            // releases the waiter at once.
            if (IsUpdateCancelled(_cancellationToken))
            {
                _actionsHandled.Clear();
            }
            // Once nothing is pending, the handler unsubscribes itself so later writes are not
            // handled, and then pulses the waiter.
            if (!_actionsHandled.Any())
            {
                _dataHandler.Script.FeatureWritten -= OnPageFeatureWritten;
                PulseWaitHandle();
            }
        }
    }
}
