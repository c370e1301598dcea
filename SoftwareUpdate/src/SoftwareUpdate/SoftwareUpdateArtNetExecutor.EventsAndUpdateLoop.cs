namespace SoftwareUpdate
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Linq;
    using System.Xml.Schema;
    using FeatureGenerics;
    using FeatureGenerics.Scripts;
    using FeatureSoftwareUpdateArtNet;
    using SecurityInterface;
    using SoftwareUpdateInterface;
    using Utility;

    /// <summary>
    /// Handles the software update.
    /// </summary>
    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Called when a feature event is received while the device details are retrieved.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">
        /// The event args containing the feature name and result of the feature is passed into it.
        /// </param>
        private void HandleFeatureReceived(object sender, FeatureEventArgs args)
        {
            FeatureArgsHolder holder = new FeatureArgsHolder();
            holder.FeatureArgs = args;

            DataTable featureDataTable = _dataHandler.Script.GetData(args.FeatureName);

            IUpdateDevice device;
            lock (_devicesToInitialize)
            {
                // The lock guards the list against the update loop, which removes devices from it
                // on a different thread.
                device = _devicesToInitialize.FirstOrDefault(holder.HasSameNodeAddress);
            }

            // Events from nodes that are not waiting for initialization are ignored.
            if (device == null)
            {
                return;
            }

            if (args.FeatureName == FeatureSet.SoftwareUpdate.DeviceInformation)
            {
                ApplyDeviceRow(device, featureDataTable, args.Result);
            }
            else if (args.FeatureName == FeatureSet.SoftwareUpdate.DeviceUpdateState)
            {
                ApplyDeviceUpdateState(device, featureDataTable, args.Result);
            }
            else if (args.FeatureName == FeatureSet.SoftwareUpdate.DeviceFirmwareUpdateId)
            {
                ApplyFirmwareUpdateId(device, featureDataTable);
            }

            // The device is only finished once all three features have arrived, whatever order
            // they come in. Removing it from the list keeps later events for the same node from
            // being applied again.
            if (device.RetrievedInformation.DeviceFirmwareUpdateId && device.RetrievedInformation.DeviceInformation && device.RetrievedInformation.DeviceUpdateState)
            {
                lock (_devicesToInitialize)
                {
                    _devicesToInitialize.Remove(device);
                }

                // The compatibility check and the pulse run only while flash options are set.
                // Without them the device still leaves the list, but nothing waiting on the pulse
                // is woken.
                if (FlashOptions != null)
                {
                    ValidateDeviceCompatibility(device);
                    _waitPulse.Pulse();
                }
            }
        }

        /// <summary>
        /// Continues the update.
        /// </summary>
        private void ContinueUpdate()
        {
            SignalWaiter();
        }
        
        /// <summary>
        /// Raises the update started event.
        /// </summary>
        private void RaiseUpdateStarted()
        {
            EventHandler handler = UpdateStartedHandler;
            if (handler == null)
            {
                return;
            }

            handler(this, new EventArgs());
        }
        
        /// <summary>
        /// Raises the update finished event.
        /// </summary>
        private void RaiseUpdateFinished()
        {
            EventHandler handler = UpdateFinishedHandler;
            if (handler == null)
            {
                return;
            }

            handler(this, new EventArgs());
        }
        
        /// <summary>
        /// Raises the progress changed event.
        /// </summary>
        private void RaiseProgressChanged()
        {
            // UU file updates report the part count with the overall progress. Other updates
            // report the running part id with the progress of the current state.
            if (_isUUFileUpdate)
            {
                EventHandler<ProgressDetailsEventArgs> handler = ProgressChangedHandler;
                if (handler == null)
                {
                    return;
                }

                handler(
                    this,
                    new ProgressDetailsEventArgs(
                        _updatePartCount,
                        CurrentState,
                        CurrentProgress));
            }
            else
            {
                EventHandler<ProgressDetailsEventArgs> handler = ProgressChangedHandler;
                if (handler == null)
                {
                    return;
                }

                handler(
                    this,
                    new ProgressDetailsEventArgs(
                        RunningUpdatePartId,
                        CurrentState,
                        StateProgress));
            }
        }

        /// <summary>
        /// Reports the progress.
        /// </summary>
        private void ReportProgress()
        {
            if (_isUUFileUpdate)
            {
                _actionsDone++;

                // An action count of zero reports 0% instead of dividing by zero. For example, 3
                // of 8 actions done gives 3/8 × 100 = 37.5, which rounds to 38 (Math.Round rounds
                // halves to even).
                int progressPercentage = _actionsToDo == 0
                    ? 0
                    : (int)Math.Round(
                        (double)_actionsDone / _actionsToDo * 100.0);

                SetProgress(progressPercentage);
                return;
            }

            // On this path the done count is not incremented, so the percentage reflects progress
            // recorded somewhere else.
            int updatePercentage = _actionsToDo == 0
                ? 0
                : (int)Math.Round(
                    (double)_actionsDone / _actionsToDo * 100.0);

            SetUpdatePercentage(updatePercentage);
        }
        
        /// <summary>
        /// Determines whether the xml file is valid.
        /// </summary>
        /// <param name="xmlFilePath">The XML file path.</param>
        /// <returns>
        /// True if is the XML file is valid, false otherwise.
        /// </returns>
        private bool ValidateXmlFile(string xmlFilePath)
        {
            Assembly assemblyBeingExecuted = Assembly.GetExecutingAssembly();

            Stream stream = assemblyBeingExecuted.GetManifestResourceStream("SoftwareUpdate.ArtzFileSchema.xsd");
            if (stream == null)
            {
                // A missing embedded schema is treated as a build error, not as an invalid file.
                throw new InvalidOperationException();
            }

            XDocument doc = XDocument.Load(xmlFilePath);

            var schemas = new XmlSchemaSet();

            bool result = true;
            // Errors in the schema and validation errors in the document both clear the same flag.
            // Any warning or error therefore returns false instead of throwing.
            schemas.Add(XmlSchema.Read(stream, (x, args) => { result = false; }));
            doc.Validate(schemas, (x, args) => { result = false; });

            return result;
        }

        /// <summary>
        /// Registers the cancellation.
        /// </summary>
        /// <param name="token">The token.</param>
        private void RegisterCancellation(CancellationToken token)
        {
            // A token that cannot be cancelled leaves the existing registration as it is.
            if (!token.CanBeCanceled)
            {
                return;
            }

            _cancellationRegistration.Dispose();
            _cancellationRegistration = token.Register(CompleteUpdate);
        }
        
        /// <summary>
        /// Runs the update loop.
        /// </summary>
        private void RunUpdateLoop()
        {
            // Any earlier registration is disposed first, so only one callback to CompleteUpdate
            // is registered at a time.
            if (_cancellationToken.CanBeCanceled)
            {
                _cancellationRegistration.Dispose();
                _cancellationRegistration = _cancellationToken.Register(CompleteUpdate);
            }

            // The handlers are attached only while the loop runs and removed after it ends, so
            // events that arrive outside the loop are not handled here.
            _orpStrategy.PasswordSet += HandleDeviceInformationStatus;
            _dataHandler.Script.FeatureReceived += OnDeviceFeatureChanged;

            bool noDevicesLeft = false;
            // Each pass takes one device, starts its password step and then blocks until a handler
            // pulses. A device whose events never pulse will stall the loop, unless cancellation
            // completes the update.
            while (!noDevicesLeft && !IsUpdateCancelled(_cancellationToken))
            {
                lock (_devicesToInitialize)
                {
                    if (_devicesToInitialize.Any())
                    {
                        ViewModel.DeviceInProgress = _devicesToInitialize.First();
                        _devicesToInitialize.Remove(ViewModel.DeviceInProgress);
                    }
                    else
                    {
                        noDevicesLeft = true;
                        // The continue re-tests the loop condition, which now ends the loop
                        // because no devices are left.
                        continue;
                    }
                }
                
                ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.RetrieveDeviceInformation;
                SetFirmwarePassword();
                _waitPulse.Wait();
            }

            _orpStrategy.PasswordSet -= HandleDeviceInformationStatus;
            _dataHandler.Script.FeatureReceived -= OnDeviceFeatureChanged;
            _cancellationRegistration.Dispose();
            EndWorker();
        }
        
        /// <summary>
        /// Called when a password has been set
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event args containing the status of the OEM password set</param>
        private void HandleOemProtectionFailure(object sender, OemProtectionEventArgs e)
        {
            if (e.Status == OemProtectionStatus.UnknownFailure)
            {
                // An unknown failure aborts initialization and reloads the configuration without
                // pulsing. Any other status counts against the current device only, and the loop
                // moves on.
                ViewModel.SoftwareUpdateState =
                    SoftwareUpdateState.SoftwareUpdateInitilizationFailed;
                _dataHandler.ReadConfiguration();
                return;
            }

            ViewModel.DeviceInProgress.DeviceFailed = true;
            _waitPulse.Pulse();
        }
        
        /// <summary>
        /// Called when a password has been set
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">Event args containing the status of the OEM password set</param>
        private void HandleDeviceInformationStatus(object sender, OemProtectionEventArgs e)
        {
            if (e.Status == OemProtectionStatus.UnknownFailure)
            {
                ViewModel.SoftwareUpdateState =
                    SoftwareUpdateState.SoftwareUpdateInitilizationFailed;
                _dataHandler.ReadConfiguration();
                return;
            }

            // Any status other than an unknown failure counts as success, so the device
            // information flag is set and the device is moved on to resume.
            ViewModel.DeviceInProgress.RetrievedInformation.DeviceInformation = true;
            ViewModel.DeviceInProgress.SupportedState =
                UpdateSupportedState.ResumeDevice;
            _waitPulse.Pulse();
        }

        /// <summary>
        /// Called when a feature set has completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void OnFeatureSetCompleted(object sender, FeatureEventArgs args)
        {
            _waitPulse.Pulse();
        }
        
        /// <summary>
        /// Called when a feature status has been received.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void OnFeatureStatusReceived(object sender, FeatureEventArgs args)
        {
            _waitPulse.Pulse();
        }
        
        /// <summary>
        /// Called when the update status feature has been received.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void HandleUpdateStatusFeature(object sender, FeatureEventArgs args)
        {
            if (args.FeatureName != FeatureSet.RemoteSoftwareUpdate.UpdateStatus)
            {
                throw new ArgumentException(
                    string.Format(
                        SoftwareUpdateStrings.IncorrectFeatureSetMapping,
                        FeatureSet.RemoteSoftwareUpdate.UpdateStatus,
                        args.FeatureName));
            }

            IUpdateDevice device = ViewModel.DeviceInProgress;
            // This clears DeviceFailed as well as setting it, so a successful result resets any
            // earlier failure before the packet and status bytes are checked.
            bool failed = args.Result == false;
            device.DeviceFailed = failed;

            DataTable statusData = _dataHandler.Script.GetData(args.FeatureName);
            // The feature name was already checked at the top of this method, so this test is
            // always true once execution gets here.
            bool operatesOnUpdateState = args.FeatureName == FeatureSet.RemoteSoftwareUpdate.UpdateStatus;
            if (operatesOnUpdateState == false)
            {
                return;
            }

            // An empty result marks the device failed and still releases the waiter.
            if (statusData.Rows.Count == 0)
            {
                ViewModel.DeviceInProgress.DeviceFailed = true;
                _waitPulse.Pulse();
                return;
            }

            byte[] packetStatus = (byte[])statusData.Rows[0][FeatureSet.RemoteSoftwareUpdate.PacketStatusBytes];
            byte status = (byte)statusData.Rows[0][FeatureSet.RemoteSoftwareUpdate.Status];

            if (packetStatus.All(x => x == 0x00) == false)
            {
                ViewModel.DeviceInProgress.UpdateProcessFailureReason = UpdateProcessFailureReason.FailedPacketIdsReceieved;
                // Any nonzero byte in the packet status marks the device as failed and keeps the
                // whole array as its failed packet ids. This check runs before the status byte, so
                // a nonzero status below replaces the failure reason set here.
                ViewModel.DeviceInProgress.DeviceFailed = true;
                ViewModel.DeviceInProgress.FailedPacketIds = packetStatus;
            }

            if (status != 0x00)
            {
                // The status byte is cast directly to the failure reason, so every nonzero status
                // the device may send is expected to have a matching enum value. The device is
                // marked failed either way.
                ViewModel.DeviceInProgress.UpdateProcessFailureReason = (UpdateProcessFailureReason)status;
                ViewModel.DeviceInProgress.DeviceFailed = true;
                // For status 102 the packet status array is stored as the failed packet ids even
                // when every byte in it is zero.
                if (status == 102)
                {
                    ViewModel.DeviceInProgress.FailedPacketIds = packetStatus;
                }
            }

            _waitPulse.Pulse();
        }
    }
}
