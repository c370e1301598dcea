using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CapabilitiesModule;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureSoftwareUpdateArtNet;
using SoftwareUpdateInterface;
using Utility;

namespace SoftwareUpdate
{
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Puts a list of devices (<paramref name="devices"/>) in a certain software mode (expectedState)
        /// </summary>
        /// <param name="devices"> A list containing all devices that need to be put in a certain state</param>
        /// <param name="expectedState"> The software mode the devices are put in</param>
        private void RunDeviceUpdate(List<IUpdateDevice> devices, int expectedState)
        {
            // If every device has already failed there is nothing to switch, but the waiter is
            // still resumed so the caller waiting on this step is not left blocked.
            if (devices.All(DelegateCache.Instance.IsDeviceFailState))
            {
                ResumeWaiter();
                return;
            }

            InitializeUpdate(devices.Count);
            _updateModeId = expectedState;

            // The handler is attached before the first ReadConfiguration so the first device's
            // response is not missed.
            _dataHandler.Script.FeatureReceived += OnDeviceUpdateStateWritten;

            foreach (var d in devices.Where(DelegateCache.Instance.IsDeviceNominal).Cast<SoftwareUpdateArtNetDevice>())
            {
                ViewModel.DeviceInProgress = d;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.SendingCommand;
                _dataHandler.ReadConfiguration();

                // Blocks until the FeatureReceived handler pulses, so only one device is read and
                // switched at a time and DeviceInProgress stays valid while its response is
                // handled.
                _waitPulse.Wait();
            }

            // The handler is detached after the loop so later reads on the same script do not
            // reach the update-mode handler.
            _dataHandler.Script.FeatureReceived -= OnDeviceUpdateStateWritten;

            ResumeWaiter();
        }
        /// <summary>
        /// Flasher
        /// </summary>
        /// <param name="part"> Describes the part that is being updated</param>
        /// <param name="devices"> A list containing all devices that are part of the update proccess</param>
        private void FlashPartToDevices(FlashPart part, List<IUpdateDevice> devices)
        {
            if (!devices.Any())
            {
                return;
            }

            var pages = part.Pages;
            if (!pages.Any())
            {
                return;
            }

            CurrentState = HandlerState.WaitingForResponse;
            WritePagesToDevice(pages);
            // The first wait returns once the page writes are signalled as handled. The second
            // wait, after BeginPageTransfer, covers the transfer start on the devices.
            _waitPulse.Wait();
            // The cast to int truncates a fractional delay, for example 250.9 ms becomes 250 ms.
            Thread.Sleep((int)part.Prepare.WaitBeforeFlashActionInMSec);
            CurrentState = HandlerState.DoneWriting;
            BeginPageTransfer(devices, pages.Count);
            _waitPulse.Wait();
        }

        private void WritePagesToDevice(List<FlashPage> pages)
        {

            InitializeUpdate(pages.Count);

            _actionsHandled.Clear();

            _dataHandler.Script.FeatureWritten += OnPageFeatureWritten;

            // Pages are written only to the device in progress. If it is not an Art-Net device,
            // nothing is written and the page count is still initialised.
            if (ViewModel.DeviceInProgress is SoftwareUpdateArtNetDevice device)
            {
                // One entry is recorded per page before any write, so the number of handled
                // actions can be matched against the written pages in the write callback.
                for (var i = 0; i < pages.Count; i++)
                {
                    _actionsHandled.Add(Utility.FeatureSet.SoftwareUpdate.Page);
                }

                foreach (var page in pages)
                {
                    // Data, checksum and page number are set on the device before
                    // WriteConfiguration, because each write sends the page currently held by the
                    // device.
                    device.PageData = page.Data;
                    device.Crc = page.Crc;
                    device.PageNumber = page.PageNumber;

                    ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdatingPage;

                    _dataHandler.WriteConfiguration();
                }
            }
        }
        /// <summary>
        /// Starts the page transfer on all devices
        /// </summary>
        /// <param name="devices"> A list containing all devices that are part of the update proccess</param>
        /// <param name="numberOfPages"> number of pages </param>
        private void BeginPageTransfer(List<IUpdateDevice> devices, int numberOfPages)
        {
            // A transfer with zero pages is rejected. FlashPartToDevices already returns early on
            // an empty page list, so this guards other callers.
            if (numberOfPages == 0)
            {
                throw new ArgumentOutOfRangeException(string.Format(SoftwareUpdateStrings.NumberOfPagesOutOfRange, numberOfPages));
            }

            // If every device is down, the waiter is woken at once so that FlashPartToDevices does
            // not block forever on its final wait.
            if (devices.All(DelegateCache.Instance.IsDeviceDown))
            {

                WakeWaiter();
                return;
            }

            InitializeUpdate(devices.Count);

            _dataHandler.Script.FeatureReceived += OnPagesStateWritten;

            foreach (var d in devices.Where(DelegateCache.Instance.IsDeviceSound).Cast<SoftwareUpdateArtNetDevice>())
            {
                // Every device is given the same page count, taken from the part just written.
                d.NumberOfPages = numberOfPages;
                ViewModel.DeviceInProgress = d;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.UuidPrepareStarting;
                _dataHandler.ReadConfiguration();

                _waitPulse.Wait();
            }

            _dataHandler.Script.FeatureReceived -= OnPagesStateWritten;

            WakeWaiter();
        }

        /// <summary>
        /// Resets the update state and signals that the update has finished
        /// </summary>
        private void RestoreUpdateState()
        {
            // A UU file update resets the overall progress counters, while a part update resets
            // the running part instead. Both raise UpdateFinished.
            if (_isUUFileUpdate)
            {
                CurrentState = HandlerState.DoneUpdating;
                CurrentProgress = 0;
                _actionsDone = 0;
                RaiseUpdateFinished();
                return;
            }

            CurrentState = HandlerState.DoneUpdating;
            RunningUpdatePartId = 0;
            _currentUpdatePartHandled = 0;
            RaiseUpdateFinished();
        }

        /// <summary>
        /// Get UniqueFlashID
        /// </summary>
        /// <returns> UniqueFlashID as byte[] </returns>
        private byte[] GetUniqueFlashId()
        {
            // If the stored ID has the wrong length, an all-zero array of the expected length is
            // returned instead, so callers always get a fixed-size ID.
            if (FlashOptions.UpdateInformation.UniqueFlashId.Count != DefaultValues.TotalUniqueFlashIdLength)
            {
                return new byte[DefaultValues.TotalUniqueFlashIdLength];
            }

            return FlashOptions.UpdateInformation.UniqueFlashId.ToArray();
        }
        /// <summary>
        /// Set access level
        /// </summary>
        private void ApplyAccessPasswordIfSet()
        {
            // With no pending password there is no access-level change and no wait. Otherwise the
            // call blocks until OnAccessLevelSet pulses.
            if (PendingByteList == null)
            {
                return;
            }

            ApplyCustomAccessLevel();

            _waitPulse.Wait();
        }
        /// <summary>
        /// Set access level in capabilityModules
        /// </summary>
        private void ApplyCustomAccessLevel()
        {
            var password = new SimpleAccessLevelPassword(PendingByteList.ToArray());

            // LastByte is used as the access level, and the password is applied to the broadcast
            // node.
            var accessLvl = new AccessLevel(LastByte, password);

            AccessControl.SetCustomAccessLevel(accessLvl, ViewModel.BroadCastNode);
        }

        //This event will be triggered when the set access level is asked
        private void OnAccessLevelSet(object sender, AccessLevelSetEventArgs accessLevelSetEventArgs)
        {
            _waitPulse.Pulse();
        }

        private IEnumerable<IUpdateDevice> FilterDevicesByUpdateMode(
            IEnumerable<IUpdateDevice> devices, int previousUpdateMode, int currentUpdateMode)
        {
            var filter = new UpdateModeFilter();
            filter.previousUpdateMode = previousUpdateMode;
            filter.currentUpdateMode = currentUpdateMode;
            return devices.Where(filter.IsRunningModeMatched);
        }

        private IEnumerable<IUpdateDevice> FilterDevicesByCurrentMode(IEnumerable<IUpdateDevice> devices, int currentUpdateMode)
        {
            var filter = new CurrentModeFilter();
            filter.currentUpdateMode = currentUpdateMode;
            return devices.Where(filter.IsCurrentModeMatched);
        }

        private List<IUpdateDevice> GetUpdatableDevices(IEnumerable<IUpdateDevice> devices)
        {
            return devices.Where(DelegateCache.Instance.IsDeviceWorking).ToList();
        }

        /// <summary>
        /// Reports the progress of the download
        /// </summary>
        private void ReportTotalProgress()
        {
            // The total is the sum of the transfer, packet, verify and switch maxima, so progress
            // spans all phases rather than a single one.
            var totalSize = _startTransferMaxProgress + _startTransferPacketsMaxProgress + _startVerifyMaxProgress + _startSwitchMaxProgress;
            ReportPercentageProgress(_actionsDone, totalSize, _updateProgress);
        }


    }
}
