/*
 * Decides whether a dongle needs a firmware update and, when it does, runs it through
 * FirmwareUpdateProxy, preferring a fallback image over the preferred firmware file.
 * PrepareFirmwareUpdate must run first, because it sets _updateState and _firmwareFile, which
 * UpdateFirmware requires. The proxy reports back through its FirmwareUpdateProgress and
 * FirmwareUpdated events. This class subscribes to them only for the length of one attempt and
 * relays them as its own progress and finished events, tagged with the current state. A failed
 * fallback or regular attempt leads to one recovery attempt with the preferred file, and a failed
 * recovery ends the process with a failure message.
 */
using System;
using System.IO;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using Utility;
using Utility.EventArgs;

namespace MultiOne.FirmwareUpdate
{
    internal class ZigBeeDongleFirmwareUpdateStrategy : IFirmwareUpdateStrategy
    {
        private readonly FirmwareUpdateProxy _firmwareUpdateProxy;
        private readonly IFirmwareResource _firmwareResource;
        private readonly CommType _commType;
        private readonly ICommunicationManager _commManager;

        /// <summary>
        /// Kind of attempt in progress, which this class sets to Unknown, Fallback, RegularUpdate
        /// or Recover; it picks the branch taken in FirmwareUpdateProxyOnFirmwareUpdated and is
        /// sent out with every relayed progress event.
        /// </summary>
        private FirmwareUpdateState _updateState;
        /// <summary>
        /// Path of the image to flash; UpdateFirmware refuses to run while it is null or empty, and
        /// FinalizeFirmwareUpdate empties it when the process ends.
        /// </summary>
        private string _firmwareFile;

        #region Constructor

        internal ZigBeeDongleFirmwareUpdateStrategy(FirmwareUpdateProxy firmwareUpdateProxy, IFirmwareResource firmwareResource,
            CommType commType, ICommunicationManager commManager)
        {
            _firmwareUpdateProxy = firmwareUpdateProxy;
            _firmwareResource = firmwareResource;
            _commType = commType;
            _commManager = commManager;
        }

        #endregion Constructor

        #region IFirmwareUpdateStrategy

        public event EventHandler<FirmwareUpdateEventArgs> FirmwareUpdateFinished;
        public event EventHandler<FirmwareUpdateStateAndProgressEventArgs> FirmwareUpdateProgress;

        public void PrepareFirmwareUpdate(out bool updateRequired)
        {
            // Reset before deciding, so the state of an earlier run cannot steer this one; when
            // the fallback flag is already installed, the method returns with the state left
            // Unknown.
            _updateState = FirmwareUpdateState.Unknown;
            // check if the device is in fallback mode
            if (_firmwareUpdateProxy.FallbackInstalled(AssemblyInfo.GetApplicationDataPath()))
            {
                // still in fallback mode, the tool probably crashed during firmware update
                updateRequired = false;
            }
            else
            {
                _firmwareFile = string.Empty;

                // check if a fallback can be executed
                if (FallbackAvailable(out _firmwareFile))
                {
                    // A fallback image found at the fallback location takes priority, and the
                    // device is not asked whether new firmware is required.
                    _updateState = FirmwareUpdateState.Fallback;
                    updateRequired = true;
                }
                // check if a new firmware has to be installed
                else if (_firmwareUpdateProxy.FirmwareUpdateRequired())
                {
                    _updateState = FirmwareUpdateState.RegularUpdate;
                    // An empty result from GetSpecificFile is treated as the preferred file being
                    // missing.
                    _firmwareFile = FirmwareUpdateUtility.GetSpecificFile(_firmwareResource.GetPreferredFirmwareFile());
                    if (string.IsNullOrEmpty(_firmwareFile))
                    {
                        // The protocol is disconnected before throwing, so the caller receives the
                        // FileNotFoundException with the link already closed.
                        _commManager.SwitchToProtocol(_commType).Disconnect();
                        string message = string.Format(FirmwareUpdateStrings.FirmwareFileMissing, _firmwareResource.GetPreferredFirmwareFile(), _commType);
                        throw new FileNotFoundException(message);
                    }

                    updateRequired = true;
                }
                else
                {
                    // no new firmware has to be installed
                    updateRequired = false;
                }
            }
        }

        public void UpdateFirmware()
        {
            if (string.IsNullOrEmpty(_firmwareFile))
            {
                // Guards against a call before PrepareFirmwareUpdate has chosen a file, or after a
                // finished run has emptied _firmwareFile.
                throw new InvalidOperationException(FirmwareUpdateStrings.FirmwareUpdateNotInitialized);
            }

            // no further actions needed.
            // the regular firmware update has to be perfomed (as in the normal bootstrapping mode)
            _firmwareUpdateProxy.FirmwareUpdateProgress += FirmwareUpdateProxyOnFirmwareUpdateProgress;
            // Both handlers are attached before the proxy starts, so no progress or completion
            // event of this attempt is missed; the completion handler detaches them again.
            _firmwareUpdateProxy.FirmwareUpdated += FirmwareUpdateProxyOnFirmwareUpdated;
            _firmwareUpdateProxy.UpdateFirmware(_firmwareFile);
        }

        #endregion IFirmwareUpdateStrategy

        #region Private Methods

        /// <summary>
        /// Returns true, with the image path in firmwareFile, only when a fallback location is
        /// configured and GetSingleFileFromLocation returns a non-empty path for the firmware
        /// extension; in every other case the result is false and the out value is null or empty.
        /// </summary>
        private bool FallbackAvailable(out string firmwareFile)
        {
            // check if there is a fallback for the device
            string location = _firmwareResource.GetFallbackLocation();
            if(string.IsNullOrEmpty(location))
            {
                firmwareFile = string.Empty;
                return false;
            }

            // check if there exist exactly one file with the given extension
            firmwareFile = FirmwareUpdateUtility.GetSingleFileFromLocation(location, _firmwareResource.GetFirmwareFileExtension());
            return !string.IsNullOrEmpty(firmwareFile);
        }

        /// <summary>
        /// Ends one proxy attempt. Detaching both handlers first keeps a recovery attempt, which
        /// re-attaches them, from receiving every event twice. Outcomes: a failure in Recover
        /// disconnects and reports failure; a failure in any other state starts recovery; a success
        /// in Fallback must also write the fallback flag; any other success reports success.
        /// </summary>
        private void FirmwareUpdateProxyOnFirmwareUpdated(object sender, ResultEventArgs resultEventArgs)
        {
            _firmwareUpdateProxy.FirmwareUpdateProgress -= FirmwareUpdateProxyOnFirmwareUpdateProgress;
            _firmwareUpdateProxy.FirmwareUpdated -= FirmwareUpdateProxyOnFirmwareUpdated;

            if (!resultEventArgs.Result)
            {
                // update not successful
                if (_updateState == FirmwareUpdateState.Recover)
                {
                    // the fallback and the possible recover single file does not work, exit the update process
                    _commManager.SwitchToProtocol(_commType).Disconnect();
                    FinalizeFirmwareUpdate(false, string.Format(FirmwareUpdateStrings.FirmwareUpdateFailed, _commType));
                }
                else
                {
                    // A failed fallback or regular update gets one more try with the preferred
                    // file; the state then becomes Recover, so a second failure ends the process
                    // instead of looping.
                    FirmwareUpdateRecover();
                }

            }
            else
            {
                // update successful
                // determine what kind of update (fallback or regular update)
                if (_updateState == FirmwareUpdateState.Fallback)
                {
                    // fallback update: set the fallback flag
                    if (!_firmwareUpdateProxy.InstallFallbackFlag(AssemblyInfo.GetApplicationDataPath()))
                    {
                        // The fallback image was flashed, but the flag could not be written, so
                        // the run is reported as failed; returning here keeps the success report
                        // below from firing as well.
                        FinalizeFirmwareUpdate(false, string.Format(FirmwareUpdateStrings.SetUpdateFlagFailedText, _commType));
                        return;
                    }
                }

                FinalizeFirmwareUpdate(true, string.Empty);
            }
        }

        /// <summary>
        /// Relays proxy progress with _updateState attached, so listeners can tell a fallback,
        /// regular or recovery attempt apart.
        /// </summary>
        private void FirmwareUpdateProxyOnFirmwareUpdateProgress(object sender, FirmwareUpdateProgressEventArgs args)
        {
            if(FirmwareUpdateProgress != null)
            {
                FirmwareUpdateProgress(this, new FirmwareUpdateStateAndProgressEventArgs(_updateState, args.Progress));
            }
        }

        /// <summary>
        /// Runs inside the completion handler after it has detached both handlers, which is why
        /// they are attached again below before the new attempt starts.
        /// </summary>
        private void FirmwareUpdateRecover()
        {
            // try to update the firmware with the specific firmware file
            _firmwareFile = FirmwareUpdateUtility.GetSpecificFile(_firmwareResource.GetPreferredFirmwareFile());
            if (string.IsNullOrEmpty(_firmwareFile))
            {
                // no specific file exist
                string msg = string.Format(FirmwareUpdateStrings.FirmwareFileMissing, _firmwareResource.GetPreferredFirmwareFile(), _commType);
                FinalizeFirmwareUpdate(false, msg);
            }
            else
            {
                // update firmware with specific file
                _firmwareUpdateProxy.FirmwareUpdateProgress += FirmwareUpdateProxyOnFirmwareUpdateProgress;
                _firmwareUpdateProxy.FirmwareUpdated += FirmwareUpdateProxyOnFirmwareUpdated;
                // Set before UpdateFirmware so that progress events of this attempt already carry
                // Recover.
                _updateState = FirmwareUpdateState.Recover;
                _firmwareUpdateProxy.UpdateFirmware(_firmwareFile);
            }
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Emptying the file path means UpdateFirmware throws until PrepareFirmwareUpdate chooses a
        /// file again.
        /// </summary>
        private void FinalizeFirmwareUpdate(bool success, string message)
        {
            _firmwareFile = string.Empty;
            InvokeFirmwareUpdateFinished(success, message);
        }

        private void InvokeFirmwareUpdateFinished(bool success, string message)
        {
            // With no subscriber, the result is dropped without error.
            if(FirmwareUpdateFinished != null)
            {
                FirmwareUpdateFinished(this, new FirmwareUpdateEventArgs(success, message));
            }
        }

        #endregion Cleanup
    }
}
