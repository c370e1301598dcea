/*
 * Forwards firmware update requests to the communication handler for one link type when that
 * handler supports firmware updates, and re-raises its progress and completion events as this
 * proxy's own events. UpdateFirmware subscribes to the handler's two events before starting the
 * update. The completion handler removes both subscriptions and then reports the result.
 */
using System;
using CommLayerInterface;
using Utility.EventArgs;

namespace CommLayer.InterfaceProxy
{
    public class FirmwareUpdateProxy
    {
        private readonly IFirmwareUpdate _firmwareUpdate;

        public FirmwareUpdateProxy(ICommunicationManager commManager, CommType commType)
        {
            ICommHandler commHandler = commManager.GetCommunicationHandler(commType);
            // Null when the handler for this link type does not implement IFirmwareUpdate; every
            // method then does nothing or returns false.
            _firmwareUpdate = commHandler as IFirmwareUpdate;
        }

        public event EventHandler<FirmwareUpdateProgressEventArgs> FirmwareUpdateProgress;
        public event EventHandler<ResultEventArgs> FirmwareUpdated;

        public void UpdateFirmware(string updateFile)
        {
            if (_firmwareUpdate != null)
            {
                // Subscribing before the update starts means that events raised while it runs
                // reach this proxy.
                _firmwareUpdate.FirmwareUpdateProgress += FirmwareUpdate;
                _firmwareUpdate.FirmwareUpdated += FirmwareUpdate;
                _firmwareUpdate.UpdateFirmware(updateFile);
            }
        }

        public bool FirmwareUpdateRequired()
        {
            return _firmwareUpdate?.FirmwareUpdateRequired() ?? false;
        }

        public bool FallbackInstalled(string fallbackDirectory)
        {
            return _firmwareUpdate?.FallbackInstalled(fallbackDirectory) ?? false;
        }

        public bool InstallFallbackFlag(string fallbackFlagDirectory)
        {
            // Like the checks above, this returns false when there is no firmware update handler.
            return _firmwareUpdate?.InstallFallbackFlag(fallbackFlagDirectory) ?? false;
        }

        /// <summary>
        /// Runs on the handler's completion event. It removes both subscriptions made in
        /// UpdateFirmware so that a later update call does not stack a second set of handlers.
        /// </summary>
        private void FirmwareUpdate(object sender, ResultEventArgs args)
        {
            _firmwareUpdate.FirmwareUpdateProgress -= FirmwareUpdate;
            _firmwareUpdate.FirmwareUpdated -= FirmwareUpdate;
            FirmwareUpdate(args.Result);
        }

        /// <summary>
        /// Progress is forwarded without unsubscribing, so it keeps arriving until completion.
        /// </summary>
        private void FirmwareUpdate(object sender, FirmwareUpdateProgressEventArgs args)
        {
            FirmwareUpdate(args.Progress);
        }

        /// <summary>
        /// Builds new event args so subscribers see this proxy as the sender, not the handler.
        /// </summary>
        private void FirmwareUpdate(bool result)
        {
            FirmwareUpdated?.Invoke(this, new ResultEventArgs(result));
        }

        private void FirmwareUpdate(int progress)
        {
            FirmwareUpdateProgress?.Invoke(this, new FirmwareUpdateProgressEventArgs(progress));
        }
    }
}
