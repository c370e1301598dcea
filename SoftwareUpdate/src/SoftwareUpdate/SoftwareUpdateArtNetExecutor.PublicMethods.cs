namespace SoftwareUpdate
{
    #region "References"

    using FeatureSoftwareUpdateArtNet;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Scripts;
    using SoftwareUpdateInterface;
    using System;
    using System.Linq;
    using System.IO;
    using System.Data;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Threading;
    using Utility;
    using DeviceLayerInterface;

    #endregion "References"

    public partial class SoftwareUpdateArtNetExecutor : ISoftwareUpdateExecutor
    {
        #region Public functions

        /// <summary>
        /// This function will be central point for starting updating selected devices.
        /// </summary>
        /// <param name="cancellationToken">This will have the cancellation Token information </param>
        /// <param name="progress">Current progress information</param>
        public void Update(CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null)
        {
            // The UU file path runs on its own thread and returns early, so the device loop below
            // never runs for it. Progress is stored before the thread starts so the worker can see
            // it.
            if (_isUUFileUpdate)
            {
                _updateProgress = progress;
                Thread updateThread = new Thread(() => RunSoftwareUpdate(cancellationToken)) { Name = "ExecuteUuFileUpdateThread" };
                updateThread.Start();
                return;
            }

            _updateProgress = progress;
            Thread threadStart = new Thread(() => RunSoftwareUpdate(cancellationToken)) { Name = "DoWorkThread" };
            threadStart.Start();
        }


        /// <summary>
        /// This method will be Load the Update File.
        /// </summary>
        /// <param name="fileName">This will showing the file path</param>
        public void LoadFromFile(string fileName)
        {
            // There are two input formats: a binary UU package read whole into memory, or an XML
            // flash-settings file.
            if (_isUUFileUpdate)
            {
                try
                {
                    using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        var byteCount = (int) stream.Length;
                        _fileData = new byte[byteCount];
                        var totalCount = stream.Read(_fileData, 0, byteCount);
                        totalCount.Equals(byteCount);
                        stream.Close();
                    }

                    ParseUuFile();
                    BuildUpdateDisplay();
                    if (ViewModel.UpdateValid != true)
                    {
                        throw new InvalidOperationException();
                    }
                    // UUDetails is set only after the package has passed the validity check.
                    UUDetails = _uuFileFormat;
                }
                catch (Exception)
                {
                    // Any failure while reading, parsing or checking clears the loaded details, so
                    // no half-loaded file stays active. Callers only get an
                    // InvalidOperationException, without the original cause.
                    ClearFileDetails();
                    throw new InvalidOperationException();
                }

                return;
            }

            // The file is checked before it is deserialized. A rejected file also clears any
            // details loaded earlier.
            if (!ValidateXmlFile(fileName))
            {
                ClearFileDetails();
                throw new InvalidOperationException(SoftwareUpdateStrings.NotValidUpdateFile);
            }
            FlashSettings flashSettingDetails;
            try
            {
                var stream = new XmlSerializer(typeof (FlashSettings));
                using (var xmlTextReader = XmlReader.Create(fileName))
                {
                    flashSettingDetails = (FlashSettings) stream.Deserialize(xmlTextReader);
                    xmlTextReader.Close();
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
            if (flashSettingDetails == null)
            {
                throw new InvalidOperationException();
            }
            // The flash settings must be loaded before the display is built, because the validity
            // check reads the result of BuildUpdateDisplay.
            LoadFlashSettings(flashSettingDetails);
            BuildUpdateDisplay();
            // UpdateValid is a nullable check here: both false and null reject the file.
            if (ViewModel.UpdateValid != true)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// This method used to add devices in selected devices list
        /// </summary>
        /// <param name="device">This will have the detailed information of selected device</param>
        public void AddDevice(IDevice device)
        {
            // Each added device is wrapped, listed in the view model and queued for initialization
            // straight away.
            IUpdateDevice deviceData = new SoftwareUpdateArtNetDevice(device);
            ViewModel.AddSelectedDevice(deviceData);
            InitializeDevice(deviceData);
        }

        /// <summary>
        /// This method clear the Selected Device data.
        /// </summary>
        public void ClearDevices()
        {
            ViewModel.ClearSelectedDevices();
        }

        /// <summary>
        /// This method should enable the ApplyAccess button and shown the Access level form
        /// </summary>
        /// <returns> A boolean value whether access level form should be shown.</returns>
        public bool ShowAccessLevelForm()
        {
            // This executor never asks for the access level form.
            return false;
        }

        /// <summary>
        /// This method should show the update result attempt.
        /// </summary>
        /// <returns> A boolean value whether result attempt should be shown.</returns>
        public bool ShowAttempt()
        {
            // The attempt count is shown for every try count except exactly 1.
            return UpdateExecutionTryCount != 1;
        }

        public void InitializeDevice(IUpdateDevice device)
        {
            device.SupportedState = UpdateSupportedState.InitializingDevice;
            // The lock covers both the enqueue and the started-flag check, so concurrent AddDevice
            // calls start at most one worker while the flag is false.
            lock (_devicesToInitialize)
            {
                _devicesToInitialize.Add(device);
                if (!_threadStarted)
                {
                    StartWorkerThreads();
                }
            }
        }

        #endregion Public functions

        #region NonPublic functions

        private void StartWorkerThreads()
        {
            // The flag is set after the thread starts, and the caller holds the
            // _devicesToInitialize lock while this runs.
            if (_isUUFileUpdate)
            {
                Thread continueUpdateThread = new Thread(RunUpdateLoop) { Name = "ContinueUpdateUuDevicesThreads" };
                continueUpdateThread.Start();
                _threadStarted = true;
                return;
            }
            Thread initializeThread = new Thread(ProcessDevicesLoop) { Name = "InitializeUpdateDevice" };
            initializeThread.Start();
            _threadStarted = true;
        }

        private void ProcessDevicesLoop()
        {
            bool result = false;
            RegisterCancellation(_cancellationToken);
            _dataHandler.Script.FeatureReceived += HandleFeatureReceived;
            // The loop ends when the queue is empty or the update is cancelled. An empty queue
            // sets result and skips the wait.
            while (!result && !IsUpdateCancelled(_cancellationToken))
            {
                IUpdateDevice deviceData;
                lock (_devicesToInitialize)
                {
                    if (!_devicesToInitialize.Any())
                    {
                        result = true;
                        continue;
                    }
                    // First only reads the head of the queue; this method never removes the entry.
                    deviceData = _devicesToInitialize.First();
                }
                deviceData.SupportedState = UpdateSupportedState.InitializingDevice;

                if (deviceData is SoftwareUpdateArtNetDevice device)
                {
                    ViewModel.DeviceInProgress = device;
                    // A device with no manufacturer name yet is still being identified. Otherwise
                    // the same configuration read serves the running update.
                    if (deviceData.ManufCode == null || deviceData.ManufCode.Length == 0)
                    {
                        ViewModel.SoftwareUpdateState = SoftwareUpdateState.InitialingUpdateDevices;
                        _dataHandler.ReadConfiguration();
                    }
                    else
                    {
                        ViewModel.SoftwareUpdateState = SoftwareUpdateState.FirmwareUpdateInProgress;
                        _dataHandler.ReadConfiguration();
                    }
                }
                // The loop blocks here until a received feature signals, so devices are handled
                // one at a time.
                _waitPulse.Wait();
            }
            // The handler is unsubscribed and the registration disposed, so a later worker can
            // register again without duplicate handlers.
            _dataHandler.Script.FeatureReceived -= HandleFeatureReceived;
            _cancellationRegistration.Dispose();
            EndWorker();
        }

        /// <summary>
        /// Ends a worker loop: clearing the flag on the queue lock lets InitializeDevice start a new
        /// worker, and a device queued after the loop's empty check gets one at once.
        /// </summary>
        private void EndWorker()
        {
            lock (_devicesToInitialize)
            {
                _threadStarted = false;
                if (_devicesToInitialize.Any() && !IsUpdateCancelled(_cancellationToken))
                {
                    StartWorkerThreads();
                }
            }
        }

        /// <summary>
        /// This method will apply the device details from the received data.
        /// </summary>
        /// <param name="device">This will have the detailed information of selected device.</param>
        /// <param name="data">Input value of incoming data.</param>
        /// <param name="result">This parameter will check if the data should be processed futher or not.</param>
        private void ApplyDeviceRow(IUpdateDevice device, DataTable data, bool result)
        {
            // A failed identity read marks the device NotSupported. ApplyDeviceUpdateState then
            // only flags its state as retrieved.
            if (!result)
            {
                device.SupportedState = UpdateSupportedState.NotSupported;
                return;
            }

            // Row 0 holds the identity in fixed column order: manufacturer code, device type,
            // family type, sub-family type.
            device.ManufCode = (byte[])data.Rows[0][0];
            device.DeviceType = (byte)data.Rows[0][1];
            device.FamilyType = (byte)data.Rows[0][2];
            device.SubFamilyType = (byte)data.Rows[0][3];
            device.RetrievedInformation.DeviceInformation = true;
        }

        /// <summary>
        /// This method will apply the current update mode of the device from the received data.
        /// </summary>
        /// <param name="device">This will have the detailed information of selected device.</param>
        /// <param name="data">Input value of incoming data.</param>
        /// <param name="result">This parameter will check if the data should be processed futher or not.</param>
        private void ApplyDeviceUpdateState(IUpdateDevice device, DataTable data, bool result)
        {
            // Devices already rejected skip the update-state read but still count as retrieved, so
            // nothing keeps waiting on them.
            if (device.SupportedState == UpdateSupportedState.NotSupported)
            {
                device.RetrievedInformation.DeviceUpdateState = true;
                return;
            }

            if (!result)
            {
                device.SupportedState = UpdateSupportedState.NotResponding;
            }
            else
            {
                // The running update mode is in row 1, column 0. Mode 0 means no flash part is in
                // progress.
                device.CurrentRunningUpdateMode = (int)data.Rows[1][0];
                if (device.CurrentRunningUpdateMode == 0)
                {
                    device.CurrentFlashNumber = 0;
                }
                else
                {
                    // The flash number is the 1-based position of the matching part. For example,
                    // a match at index 2 gives 3, and no match gives -1 + 1 = 0.
                    device.CurrentFlashNumber = FlashOptions.FlashParts.FindIndex(part => part.Prepare.FlashActionCommand == device.CurrentRunningUpdateMode) + 1;
                    // The flag is cleared before the ID is requested, so the ID counts as pending
                    // until ApplyFirmwareUpdateId sets it again.
                    device.RetrievedInformation.DeviceFirmwareUpdateId = false;
                    if (device is SoftwareUpdateArtNetDevice artNetDevice)
                    {
                        ViewModel.DeviceInProgress = artNetDevice;
                        ViewModel.SoftwareUpdateState = SoftwareUpdateState.ReadingFirmwareUpdateId;
                        _dataHandler.ReadConfiguration();
                    }
                }
            }
            device.RetrievedInformation.DeviceUpdateState = true;
        }

        /// <summary>
        /// This method will apply the firmware update id of the device from the received data.
        /// </summary>
        /// <param name="device">This will have the detailed information of selected device.</param>
        /// <param name="data">Input value of incoming data.</param>
        private void ApplyFirmwareUpdateId(IUpdateDevice device, DataTable data)
        {
            device.CurrentFirmwareUpdateId = (byte[])data.Rows[0][0];
            device.RetrievedInformation.DeviceFirmwareUpdateId = true;
        }

        #endregion NonPublic functions
    }
}
