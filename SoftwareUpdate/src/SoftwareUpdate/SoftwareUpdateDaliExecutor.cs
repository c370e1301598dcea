/*
 * Drives a firmware update of DALI devices from a tagged .uu image. LoadFromFile parses and checks
 * the image. AddDevice queues devices whose update parameters and status are read on a background
 * initialization thread, and Update runs the update on a second thread. Each step sends one
 * request through the data handler, then blocks on the shared _waitPulse until an event handler on
 * the data handler script or the ORP strategy handles the reply and pulses it. An update runs a
 * reset pass, then packet transfer, verification and switch, each retried up to
 * ViewModel.NumberOfAttempts times for failed devices; only missing packets are resent when every
 * remaining device reports them. Progress is published through ProgressChanged and the optional
 * IProgress, and cancellation marks unfinished devices aborted or failed and aborts the DALI
 * communication.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using FeatureSoftwareUpdateDali;
using SecurityInterface;
using SoftwareUpdateInterface;
using Utility;

namespace SoftwareUpdate
{
    /// <summary>
    /// Per-device state lives in the view model's device objects; ViewModel.DeviceInProgress is set
    /// before each data handler request and names the device the event handlers update.
    /// </summary>
    public class SoftwareUpdateDaliExecutor : ISoftwareUpdateExecutor
    {
        /// <summary>
        /// Feature names of the remote software update feature set; the handlers compare
        /// FeatureEventArgs.FeatureName and read DataTable columns by these names.
        /// </summary>
        private static readonly RemoteSoftwareUpdateFeature RemoteSoftwareUpdate = FeatureSet.RemoteSoftwareUpdate;
        private readonly SoftwareUpdateDaliDataHandler _dataHandler;
        private readonly IOrpStrategy _orpStrategy;
        /// <summary>
        /// One instance is shared by the initialization thread and the update thread: the worker
        /// calls Wait after each request and the event handlers call Pulse to let it go on.
        /// </summary>
        private readonly WaitPulse _waitPulse = new WaitPulse();
        /// <summary>
        /// Holds the registration made last, by Initialize or RegisterCancellation; each of them
        /// disposes the previous one before registering again.
        /// </summary>
        private CancellationTokenRegistration _cancellationRegistration;
        /// <summary>
        /// Token from the constructor or SetCancellationToken; IsUpdating, the initialization loop,
        /// the per-packet and per-device abort checks and OnCancellationRequested read this field
        /// rather than the token passed to Update.
        /// </summary>
        private CancellationToken _cancellationToken;
        /// <summary>
        /// Tags from the last CheckFileValidity run that got through the whole file; Details only
        /// receives them when LoadFromFile succeeds.
        /// </summary>
        private UuFileFormat _uuFileFormat;
        private IProgress<int> _updateProgress;
        /// <summary>
        /// Queue of devices waiting for the support check; it is also the lock object that guards
        /// _threadStarted.
        /// </summary>
        private readonly List<IUpdateDevice> _devicesToInitialize = new List<IUpdateDevice>();
        private HandlerState _currentState;

        /// <summary>
        /// Percentage of the current phase; it is set back to 0 whenever CurrentState changes.
        /// </summary>
        private int _currentProgress;

        // Progress
        private int _actionsToDo,
                    _actionsDone,
                    _startTransferMaxProgress,
                    _startTransferPacketsMaxProgress,
                    _startVerifyMaxProgress,
                    _startSwitchMaxProgress;

        /// <summary>
        /// Index of the current phase, 0 to 3, matching the keys GenerateParts puts into
        /// ViewModel.UpdateParts; it is sent with every ProgressChanged.
        /// </summary>
        private int _updatePartCount;

        /// <summary>
        /// Whole image as read by LoadFromFile; it is replaced before validation, so after a failed
        /// load it holds the rejected file.
        /// </summary>
        private byte[] _fileData;
        /// <summary>
        /// Set once TransferImage has incremented CurrentRunningUpdateMode; while it stays set, a
        /// further TransferImage skips the increment. LockAndResetAllDevices and VerifyImage clear
        /// it.
        /// </summary>
        private bool _startTransferPacketsCurrentRunningModeIncreased;
        /// <summary>
        /// True while an initialization thread runs; it is read and written only under the
        /// _devicesToInitialize lock.
        /// </summary>
        private bool _threadStarted;

        /// <summary>
        /// Only stores its arguments; the token is registered for OnCancellationRequested later,
        /// when Initialize or Update starts.
        /// </summary>
        public SoftwareUpdateDaliExecutor(
            ISoftwareUpdateViewModel model,
            SoftwareUpdateDaliDataHandler dataHandler,
            IOrpStrategy orpStrategy,
            CancellationToken cancellationToken)
        {
            ViewModel = model;
            _dataHandler = dataHandler;
            _orpStrategy = orpStrategy;
            SetCancellationToken(cancellationToken);
        }

        #region ISoftwareUpdateExecutor Members

        public event EventHandler UpdateStarted;
        public event EventHandler UpdateFinished;
        /// <summary>
        /// Raised on the worker thread that changed the state or the phase percentage.
        /// </summary>
        public event EventHandler<ProgressDetailsEventArgs> ProgressChanged;

        /// <summary>
        /// Replaces the token that IsUpdating and the worker loops check; a registration already
        /// made on the previous token stays until Initialize or RegisterCancellation replaces it.
        /// </summary>
        public void SetCancellationToken(CancellationToken token)
        {
            _cancellationToken = token;
        }

        public ISoftwareUpdateViewModel ViewModel { get; }

        /// <summary>
        /// Becomes false as soon as cancellation is requested on _cancellationToken, even before
        /// the worker thread has stopped.
        /// </summary>
        public bool IsUpdating => CurrentState != HandlerState.Idle
                                  && CurrentState != HandlerState.Finished
                                  && !_cancellationToken.IsCancellationRequested;

        /// <summary>
        ///     Gets the accepted file types of the update.
        /// </summary>
        /// <value>
        ///     The string of the allowed file types.
        /// </value>
        public string GetAcceptedFileTypes => @"UU file (*.uu)|*.uu";

        /// <summary>
        /// Counts the reset passes of InitializeUpdateDevices plus the resumed transfers in Resume;
        /// UpdateImplementation sets it to 0 at the start of each update.
        /// </summary>
        public int UpdateExecutionTryCount { get; private set; }


        public UuFileFormat Details { get; set; }

        /// <summary>
        /// Each set zeroes the phase progress and raises ProgressChanged once, so a new phase
        /// starts at 0 percent.
        /// </summary>
        public HandlerState CurrentState
        {
            get { return _currentState; }
            set
            {
                _currentState = value;
                _currentProgress = 0;
                NotifyProgressChange();
            }
        }

        /// <summary>
        /// Setting it raises ProgressChanged with the current part and state.
        /// </summary>
        private int CurrentProgress
        {
            get => _currentProgress;
            set
            {
                _currentProgress = value;
                NotifyProgressChange();
            }
        }

        /// <summary>
        /// Returns at once; the work runs on a new thread and its end is signalled by
        /// UpdateFinished. The progress sink is kept in a field, so a later call replaces it for a
        /// run still going.
        /// </summary>
        public void Update(CancellationToken cancellationToken = default(CancellationToken),
            IProgress<int> progress = null)
        {
            _updateProgress = progress;
            // The token passed here is registered for OnCancellationRequested and checked between
            // attempts, while that callback acts only if _cancellationToken is cancelled as well.
            var thread = new Thread(() => UpdateImplementation(cancellationToken))
            {
                Name = @"SwUpdate - Update Method"
            };
            thread.Start();
        }

        /// <summary>
        /// Reads the whole file, parses its tags and builds the detail strings; a missing file, a
        /// tag running past the end, a missing tag or a tag order failure all end in an
        /// InvalidOperationException after the details are cleared.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            try
            {
                using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    var length = (int)fs.Length;
                    _fileData = new byte[length];
                    fs.Read(_fileData, 0, length);
                }

                CheckFileValidity();
                GenerateParts();
                // CheckFileValidity reports an ordering failure through ViewModel.UpdateValid
                // instead of throwing, so it is turned into an exception here.
                if (!ViewModel.UpdateValid) throw new InvalidOperationException();
                // Only reached on success, so a failed load leaves the previously loaded Details
                // in place.
                Details = _uuFileFormat;
            }
            catch (Exception)
            {
                // Every failure is reported the same way: the detail list is emptied and a new
                // InvalidOperationException without the original exception is thrown.
                ResetUpdateFileDetails();
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Wraps the device, adds it to the selection and queues its support check on the
        /// initialization thread.
        /// </summary>
        public void AddDevice(IDevice device)
        {
            IUpdateDevice updateDevice = new SoftwareUpdateDaliDevice(device);
            ViewModel.AddSelectedDevice(updateDevice);
            InitializeDevice(updateDevice);
        }

        public void ClearDevices()
        {
            // Only clears the view model's selection; devices already queued in
            // _devicesToInitialize stay queued.
            ViewModel.ClearSelectedDevices();
        }

        public bool ShowAccessLevelForm()
        {
            return true;
        }

        public bool ShowAttempt()
        {
            // False only while exactly one attempt has been counted; before any update (count 0)
            // and after a retry (2 or more) it is true.
            return UpdateExecutionTryCount != 1;
        }

        /// <summary>
        ///     Queues the device for the check which features it supports.
        /// </summary>
        /// <param name="device">The device.</param>
        public void InitializeDevice(IUpdateDevice device)
        {
            // Unknown marks the device as queued; Initialize changes it to Checking when it takes
            // the device.
            device.SupportedState = UpdateSupportedState.Unknown;
            lock (_devicesToInitialize)
            {
                _devicesToInitialize.Add(device);
                // The check runs on this lock so a device queued while the thread is ending is not
                // lost; Initialize clears the flag on this lock and restarts for any queued device.
                if (!_threadStarted) StartInitialization();
            }
        }

        #endregion

        #region initialization

        /// <summary>
        ///     Starts the initialization thread.
        /// </summary>
        private void StartInitialization()
        {
            // Called only while the _devicesToInitialize lock is held, so setting _threadStarted
            // after Start cannot interleave with the end of Initialize, which takes the same lock.
            var t = new Thread(Initialize) { Name = @"SwUpdate - Initialization Thread" };
            t.Start();
            _threadStarted = true;
        }

        /// <summary>
        ///     Initializes all queued devices one after another.
        /// </summary>
        private void Initialize()
        {
            // A default token cannot be cancelled and gets no callback; otherwise the previous
            // registration is disposed first so only one stays registered.
            if (_cancellationToken.CanBeCanceled)
            {
                _cancellationRegistration.Dispose();
                _cancellationRegistration = _cancellationToken.Register(OnCancellationRequested);
            }

            // These handlers drive the check: a password result leads to a parameter read, and the
            // read replies reach OnFeatureReceived, which is where devices end up supported or not
            // supported.
            _orpStrategy.PasswordSet += SetPasswordForParametersUpdate;
            _dataHandler.Script.FeatureReceived += OnFeatureReceived;

            var deviceDone = false;

            // Devices are taken one at a time; the list is touched only under the lock, while the
            // slow password and read exchange runs outside it so InitializeDevice can keep
            // queueing.
            while (!deviceDone && !AbortEverything(_cancellationToken))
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
                        deviceDone = true;
                    }
                }

                // With the queue empty, continue jumps to the loop test, which now ends the loop.
                if (deviceDone)
                    continue;

                ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.Checking;
                SetOrpPassword();
                // Blocks until a handler has finished with this device, marking it supported or
                // not supported.
                _waitPulse.Wait();
            }

            // Unsubscribed before the thread ends so that later update phases, which read through
            // the same script, do not feed replies into the support check.
            _orpStrategy.PasswordSet -= SetPasswordForParametersUpdate;
            _dataHandler.Script.FeatureReceived -= OnFeatureReceived;
            _cancellationRegistration.Dispose();
            lock (_devicesToInitialize)
            {
                _threadStarted = false;
                // Starts a new thread for devices queued after the loop found the queue empty,
                // unless cancellation has been requested.
                if (_devicesToInitialize.Any() && !AbortEverything(_cancellationToken)) StartInitialization();
            }
        }

        /// <summary>
        ///     Reads the update parameters of the device in progress from the data table.
        /// </summary>
        /// <param name="table">The data of the update parameters.</param>
        private void GetUpdateImageParametersDataRow(DataTable table)
        {
            // All three stay 0 unless the table has exactly one row; an exponent of 0 gives
            // Math.Pow a result of 1, so the packet size becomes 1 byte.
            byte packetSizeExponent = 0;
            byte waitTimeBetweenPackets = 0;
            byte waitTimeAfterSwitch = 0;

            if (table.Rows.Count == 1)
            {
                packetSizeExponent = (byte)table.Rows[0][RemoteSoftwareUpdate.PacketSize];
                waitTimeBetweenPackets = (byte)table.Rows[0][RemoteSoftwareUpdate.WaitTimeBetweenPackets];
                waitTimeAfterSwitch = (byte)table.Rows[0][RemoteSoftwareUpdate.WaitTimeAfterSwitch];
            }

            // The packet size is ValueTable.ace(1) raised to the exponent read from the device,
            // cast to ushort; the two wait times are stored unchanged.
            ViewModel.DeviceInProgress.UpdateParams = new UpdateParameters(
                (ushort)Math.Pow(ValueTable.ace(1), packetSizeExponent), waitTimeBetweenPackets,
                waitTimeAfterSwitch);

            // SetSupportedState writes the file's type and versions before the read below is
            // requested.
            SetSupportedState();

            ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdateFlashMode;
            // No Pulse is sent on this path; the Initialize thread keeps waiting until a later
            // reply, such as the status register, has been handled.
            _dataHandler.ReadConfiguration();
        }

        /// <summary>
        ///     Reads the status register of the device in progress from the data table.
        /// </summary>
        /// <param name="table">The data of the status register.</param>
        private void GetUpdateImageStatusDataRow(DataTable table)
        {
            // Without exactly one row both values stay 0, which counts as a device ready for
            // update.
            byte status = 0;
            byte lastPerformedCommand = 0;

            if (table.Rows.Count == 1)
            {
                status = (byte)table.Rows[0][RemoteSoftwareUpdate.Status];
                lastPerformedCommand = (byte)table.Rows[0][RemoteSoftwareUpdate.LastPerformedCommand];
            }

            // The raw status byte is stored as the failure reason even when it is 0.
            ViewModel.DeviceInProgress.UpdateProcessFailureReason = (UpdateProcessFailureReason)status;

            // A nonzero last command or status marks the device failed and returns without a
            // Pulse; OnFeatureReceived, the caller, then marks it not supported and pulses.
            if (lastPerformedCommand != 0 || status != 0)
            {
                ViewModel.DeviceInProgress.DeviceFailed = true;
                return;
            }

            // Only a clean status selects the device for the update.
            ViewModel.DeviceInProgress.RetrievedInformation.DeviceInformation = true;
            ViewModel.DeviceInProgress.Selected = true;
            ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.Supported;
            _waitPulse.Pulse();
        }

        /// <summary>
        ///     Sets the OEM password of the device in progress.
        /// </summary>
        private void SetOrpPassword()
        {
            // Picks the firmware update access level, then the custom one, then level 0 with a
            // default password; the result arrives through the PasswordSet event and goes to
            // whichever handler is subscribed at that time.
            var device = ViewModel.DeviceInProgress.Device;

            if (device.FirmwareUpdateAccessLevel != null)
            {
                _orpStrategy.SetPassword(device.FirmwareUpdateAccessLevel, device.Node);
            }
            else if (device.CustomAccessLevel != null)
            {
                _orpStrategy.SetPassword(device.CustomAccessLevel, device.Node);
            }
            else
            {
                _orpStrategy.SetPassword(new AccessLevel(0, default(AccessLevelPassword)), device.Node);
            }
        }

        /// <summary>
        ///     Writes the details of the update file to the device in progress.
        /// </summary>
        private void SetSupportedState()
        {
            // Checked is set before the cast, so a device that is not an ISoftwareUpdateDaliDevice
            // is still marked Checked but gets no write.
            ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.Checked;

            var deviceInProgress = ViewModel.DeviceInProgress as ISoftwareUpdateDaliDevice;
            if (deviceInProgress == null)
            {
                return;
            }

            // Details must have been set by a successful LoadFromFile; First throws if the UuType,
            // DisplayableHardware or DisplayableSoftware tag is missing, and the hardware value
            // needs at least four bytes.
            deviceInProgress.UuType = Details.Tags.First(x => x.Tag == UuFileTags.UuType).Value;

            var gtinValue = Details.Tags.First(x => x.Tag == UuFileTags.DisplayableHardware).Value;

            // Bytes 2 and 3 of the hardware tag form the hardware version, the same two bytes
            // GenerateParts shows as major.minor.
            deviceInProgress.HwVersion = new[] { gtinValue[2], gtinValue[3] };

            var swVersion =
                Details.Tags.First(x => x.Tag == UuFileTags.DisplayableSoftware)
                    .Value;

            // The software tag is passed whole, while GenerateParts splits its first four bytes
            // for display.
            deviceInProgress.SwVersion = swVersion;

            ViewModel.SoftwareUpdateState = SoftwareUpdateState.Switching;
            // Requests a configuration write in the Switching state; the Initialize thread does
            // not wait for this write to complete.
            _dataHandler.WriteConfiguration();
        }

        #endregion

        #region update file

        /// <summary>
        ///     Resets the update file details.
        /// </summary>
        private void ResetUpdateFileDetails()
        {
            // An empty dictionary rather than null, so the view gets an empty detail list.
            ViewModel.UpdateFileDetails = new Dictionary<string, string>();
        }

        /// <summary>
        ///     Reads the tags of the update file and checks their order.
        /// </summary>
        private void CheckFileValidity()
        {
            // Parses the image as a chain of tag records: one id byte, a size field of
            // ValueTable.vt(8) bytes turned into a length by Conversion.ToUInt, then that many
            // value bytes.
            var i = 0;
            byte lastTag = 0;

            var fileFormat = new UuFileFormat();

            while (i < _fileData.Length)
            {
                var tagId = _fileData[i];
                var tag = new UuTags { Tag = (UuFileTags)tagId };

                // Ids must not decrease, while equal ids in a row are accepted; a decreasing id
                // leaves UpdateValid false and _uuFileFormat unchanged.
                if (tagId < lastTag)
                {
                    ViewModel.UpdateValid = false;
                    return;
                }

                i++;
                var sizeField = new byte[ValueTable.vt(8)];
                // A size field or value running past the end of _fileData makes Array.Copy throw,
                // which LoadFromFile turns into its InvalidOperationException.
                Array.Copy(_fileData, i, sizeField, 0, ValueTable.vt(8));
                i += ValueTable.vt(8);
                tag.Size = (int)Conversion.ToUInt(sizeField);
                var value = new byte[tag.Size];
                Array.Copy(_fileData, i, value, 0, tag.Size);

                tag.Value = value;
                i += tag.Size;
                fileFormat.Tags.Add(tag);

                lastTag = tagId;
            }

            // An empty file passes this loop with no tags; GenerateParts then throws when it looks
            // for the hardware tag.
            _uuFileFormat = fileFormat;
            ViewModel.UpdateValid = true;
        }

        /// <summary>
        ///     Generates the file details and the parts that are used in the progress bar.
        /// </summary>
        private void GenerateParts()
        {
            // UpdateParts is rebuilt on every load and stays empty when the file is invalid.
            ViewModel.UpdateParts = new Dictionary<int, string>();
            var fileDetails = new Dictionary<string, string>();

            if (ViewModel.UpdateValid)
            {
                var gtin =
                    _uuFileFormat.Tags.First(x => x.Tag == UuFileTags.DisplayableHardware);

                // For hardware bytes 2 and 3 holding 1 and 4 this gives "1.4".
                var formattedGtin = string.Format("{0}.{1}", (int)gtin.Value[2], (int)gtin.Value[3]);
                var sw =
                    _uuFileFormat.Tags.First(x => x.Tag == UuFileTags.DisplayableSoftware);

                // The first four bytes of the software tag hold the version: bytes 0 to 1 the
                // major part and bytes 2 to 3 the minor part, each converted with
                // Conversion.ToUInt; a shorter value makes Array.Copy throw.
                var swMajor = new byte[2];
                Array.Copy(sw.Value, 0, swMajor, 0, 2);

                var swMinor = new byte[2];
                Array.Copy(sw.Value, 2, swMinor, 0, 2);

                var swVersion = string.Format("{0}.{1}", (int)Conversion.ToUInt(swMajor),
                    (int)Conversion.ToUInt(swMinor));

                fileDetails.Add(SoftwareUpdateStrings.DisplayableHardwareVersion, formattedGtin);

                fileDetails.Add(SoftwareUpdateStrings.DisplayableSoftwareVersion, swVersion);

                // The size shown is the length of the whole .uu file, tags included, for example
                // "1000 Byte" for a 1000-byte file.
                fileDetails.Add(SoftwareUpdateStrings.DisplayableFirmwareSize,
                    string.Format("{0} Byte", _fileData.Length));

                // Keys 0 to 3 are the values _updatePartCount takes: 0 in InitializeUpdateDevices,
                // then 1, 2 and 3 in Resume for transfer, verification and switch.
                ViewModel.UpdateParts.Add(0, SoftwareUpdateStrings.PrepareSoftwareUpdate);

                ViewModel.UpdateParts.Add(1, SoftwareUpdateStrings.TransferSoftware);

                ViewModel.UpdateParts.Add(2, SoftwareUpdateStrings.VerifySoftware);

                ViewModel.UpdateParts.Add(3, SoftwareUpdateStrings.SwitchToNewSoftware);
            }

            ViewModel.UpdateFileDetails = fileDetails;
        }

        #endregion

        #region update

        /// <summary>
        ///     Runs the whole update of all selected devices.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private void UpdateImplementation(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Registers OnCancellationRequested on the token given to Update; the registration is
            // disposed at the end of the run.
            RegisterCancellation(cancellationToken);

            // Only devices selected at this moment take part in the run.
            var devices =
                ViewModel.Devices.Where(x => x.Selected).ToList();

            // All selected devices start as Waiting; Resume later sets Finished and cancellation
            // sets Aborted or Failed.
            SetUpdateState(devices, UpdateProcessState.Waiting);

            ReportProgress();

            UpdateExecutionTryCount = 0;

            RunUpdateAttempts(devices, cancellationToken);

            // Devices still failed after every parameter attempt are left out of the transfer and
            // keep their failure flags.
            devices = devices.Where(x => x.DeviceFailed == false).ToList();

            UpdateDevices(devices, cancellationToken);

            // Disposed before FinishUpdate, so a cancellation after the run no longer changes the
            // device states.
            _cancellationRegistration.Dispose();

            FinishUpdate();
        }

        /// <summary>
        ///     Transmits the update parameters until all devices succeeded or the attempts are used up.
        /// </summary>
        /// <param name="selectedDevices">List of the selected devices.</param>
        /// <param name="cancellationToken">Token which aborts the current running task.</param>
        private void RunUpdateAttempts(List<IUpdateDevice> selectedDevices,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // With no selection nothing is sent and the try count stays 0.
            if (!selectedDevices.Any())
                return;

            var devices = selectedDevices;

            // Example with NumberOfAttempts 3 and devices A and B: if A fails the first pass, the
            // second pass resets and retries only A, and the loop stops once no selected device
            // has failed.
            for (var attempt = 0; attempt < ViewModel.NumberOfAttempts; attempt++)
            {
                if (selectedDevices.Any(x => x.DeviceFailed))
                {
                    devices = selectedDevices.Where(x => x.DeviceFailed).ToList();

                    foreach (var device in devices)
                    {
                        device.UpdateProcessFailureReason = UpdateProcessFailureReason.Unknown;
                        device.DeviceFailed = false;
                        // Resets the counter that each phase increments, so the retry starts it
                        // from 0 again.
                        device.CurrentRunningUpdateMode = 0;
                    }
                }

                InitializeUpdateDevices(devices, cancellationToken);

                // Tested on the whole selection, so a device that keeps failing keeps the loop
                // going until the attempts run out.
                if (selectedDevices.All(x => x.DeviceFailed == false) || AbortEverything(cancellationToken))
                    break;
            }
        }

        /// <summary>
        ///     Transfers, verifies and switches the image until all devices finished or the attempts are used up.
        /// </summary>
        /// <param name="selectedDevices">List of the devices ready for the update.</param>
        /// <param name="cancellationToken">Token which aborts the current running task.</param>
        private void UpdateDevices(List<IUpdateDevice> selectedDevices,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Skips the transfer when every device failed the parameter pass or cancellation was
            // already requested.
            if (!selectedDevices.Any() || AbortEverything(cancellationToken))
                return;

            var devices = selectedDevices;
            var programmingState = ProgrammingState.StartSetUpdateId;

            for (var attempt = 0; attempt < ViewModel.NumberOfAttempts; attempt++)
            {
                // On the first pass every device is still Waiting, so the list is rebuilt from all
                // of them; later passes keep only those not Finished and clear their failure
                // flags.
                if (devices.Any(x => x.UpdateState != UpdateProcessState.Finished))
                {
                    devices = selectedDevices.Where(x => x.UpdateState != UpdateProcessState.Finished).ToList();

                    foreach (var device in devices)
                    {
                        device.UpdateProcessFailureReason = UpdateProcessFailureReason.Unknown;
                        device.DeviceFailed = false;
                    }

                    // Resending only missing packets needs a non-empty FailedPacketIds on every
                    // remaining device; if one lacks it, all of them get every packet.
                    // FailedPacketIds is not cleared here, so a report from an earlier pass still
                    // counts.
                    programmingState = devices.All(x => x.FailedPacketIds != null && x.FailedPacketIds.Any())
                        ? ProgrammingState.ResumeTransmitPackets
                        : ProgrammingState.StartSetUpdateId;
                }

                // Resume treats any value other than ResumeTransmitPackets as a full transfer.
                Resume(devices, programmingState, cancellationToken);

                if (devices.All(x => x.UpdateState == UpdateProcessState.Finished) ||
                    AbortEverything(cancellationToken))
                    break;
            }
        }

        /// <summary>
        ///     Transmits the parameters to the devices.
        /// </summary>
        /// <param name="devices">List of the selected devices ready for the update.</param>
        /// <param name="cancellationToken">Token which aborts the current running task.</param>
        private void InitializeUpdateDevices(List<IUpdateDevice> devices,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Starts a reset pass: part 0, the try counter and UpdateStarted, then the
            // TransferingFile state, whose setter raises ProgressChanged.
            _actionsDone = 0;
            _updatePartCount = 0;
            UpdateExecutionTryCount++;
            OnUpdateStarted();

            CurrentState = HandlerState.TransferingFile;

            // Two actions per device, one write and one read, the same count
            // LockAndResetAllDevices passes to ResetActionsProgress.
            _startTransferMaxProgress = devices.Count * 2;

            // Runs synchronously on this thread and ends by pulsing _waitPulse, the pulse this
            // Wait pairs with.
            LockAndResetAllDevices(devices, _fileData);

            _waitPulse.Wait();

            // The part counter moves on to 1 only when the pass was neither cancelled nor failed
            // on every device.
            if (VerifyStatusOfDevices(cancellationToken, devices) || devices.All(x => x.DeviceFailed))
                return;

            _updatePartCount++;
        }

        /// <summary>
        ///     Sets a new file id and the number of packets on each device and reads back its status.
        /// </summary>
        /// <param name="devices">List of selected devices.</param>
        /// <param name="fileData">The update image.</param>
        private void LockAndResetAllDevices(List<IUpdateDevice> devices, byte[] fileData)
        {
            // Cleared so the next TransferImage increments CurrentRunningUpdateMode again.
            _startTransferPacketsCurrentRunningModeIncreased = false;

            ResetActionsProgress(devices.Count * 2);

            // One random file id of ValueTable.vt(8) bytes, with its first byte forced to 0, is
            // shared by all devices of this pass; each reset pass draws a new one.
            var fileId = new byte[ValueTable.vt(8)];
            var random = new Random();
            random.NextBytes(fileId);
            fileId[0] = 0;

            // Write completions pulse through AwaitResultOfSetUpdateParams and read replies are
            // checked by AwaitResultOfUpdateStatus; both are removed after the loop so they do not
            // react in later phases.
            _dataHandler.Script.FeatureWritten += AwaitResultOfSetUpdateParams;
            _dataHandler.Script.FeatureReceived += AwaitResultOfUpdateStatus;

            foreach (var d in devices.Cast<ISoftwareUpdateDaliDevice>())
            {
                var device = (IUpdateDevice)d;
                // This counter goes up once in each phase a device runs through: here, in
                // TransferImage, VerifyImage and SwitchToNewImage.
                device.CurrentRunningUpdateMode++;
                // Ceiling division: 1000 bytes with a 64-byte packet size gives (1000 + 63) / 64 =
                // 16 packets, the last one 40 bytes long; the count must fit in a ushort.
                device.UpdateParams.CalculatedNumberOfPackets = (ushort)((
                    fileData.Length + device.UpdateParams.PacketSize -
                    1) / device.UpdateParams.PacketSize);
                d.FileId = fileId;

                // DeviceInProgress is set before each request because the handlers update
                // whichever device it names.
                ViewModel.DeviceInProgress = device;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.Loading;
                // The Loading write is awaited through its FeatureWritten event, then the read is
                // answered in AwaitResultOfUpdateStatus, which accepts only the status register
                // and throws for any other feature.
                _dataHandler.WriteConfiguration();
                _waitPulse.Wait();
                IncreaseActionsDone();

                ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdateFlashMode;
                _dataHandler.ReadConfiguration();
                _waitPulse.Wait();
                IncreaseActionsDone();
            }

            _dataHandler.Script.FeatureWritten -= AwaitResultOfSetUpdateParams;
            _dataHandler.Script.FeatureReceived -= AwaitResultOfUpdateStatus;

            // Pulses _waitPulse for the Wait in InitializeUpdateDevices.
            SignalPhaseCompleted();
        }

        /// <summary>
        ///     Transfers, verifies and switches the image on the devices.
        /// </summary>
        /// <param name="devices">List of selected devices.</param>
        /// <param name="programmingState">Indicates whether only the missing packets are transmitted.</param>
        /// <param name="cancellationToken">Token which aborts the current running task.</param>
        private void Resume(List<IUpdateDevice> devices, ProgrammingState programmingState,
                            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Resume always starts at part 1, since the reset pass, part 0, is not repeated here.
            _updatePartCount = 1;

            CurrentState = HandlerState.TransferingPackets;

            byte[] missingPacketBytes = null;

            // Only a resumed transfer counts as a new try and raises UpdateStarted; a full
            // transfer does not change the count.
            if (programmingState == ProgrammingState.ResumeTransmitPackets)
            {
                UpdateExecutionTryCount++;
                OnUpdateStarted();

                // Merges the packet reports: each is padded with 0xFF to the longest length and
                // ANDed into an all-ones BitArray, so a bit stays set only where every device has
                // it set and a packet missing on any device ends up cleared. Example: {0xFF, 0xF0}
                // and {0x0F} give {0x0F, 0xF0}.
                missingPacketBytes = new byte[devices.Max(x => x.FailedPacketIds.Length)];

                var bitArray = new BitArray(missingPacketBytes);
                bitArray.SetAll(true);
                foreach (var d in devices)
                {
                    var report = Enumerable.Repeat(byte.MaxValue, missingPacketBytes.Length).ToArray();
                    Array.Copy(d.FailedPacketIds, report, d.FailedPacketIds.Length);
                    bitArray.And(new BitArray(report));
                }

                bitArray.CopyTo(missingPacketBytes, 0);

                ReportProgress();
            }

            // SelectedDevices builds a new list on each call, so every phase below sees only
            // devices that did not fail in the phase before it.
            var deviceCount = SelectedDevices(devices).Count;

            // The first remaining device's packet count stands for all devices, as TransferImage
            // uses the first device's parameters for the whole transfer; verification and switch
            // get one action per device plus one.
            _startTransferPacketsMaxProgress =
                SelectedDevices(devices).First().UpdateParams.CalculatedNumberOfPackets;
            _startVerifyMaxProgress = deviceCount + 1;
            _startSwitchMaxProgress = deviceCount + 1;

            // TransferImage ends with SignalPhaseCompleted, the pulse this Wait pairs with; the
            // same holds for VerifyImage and SwitchToNewImage below.
            TransferImage(SelectedDevices(devices), _fileData, programmingState, missingPacketBytes);

            _waitPulse.Wait();

            // After each phase the run stops on cancellation, reporting the devices aborted, or
            // when every device has failed; UpdateDevices then retries failed devices.
            if (VerifyStatusOfDevices(cancellationToken, devices) || devices.All(x => x.DeviceFailed))
                return;

            _updatePartCount++;

            CurrentState = HandlerState.VerifyingPackets;

            deviceCount = SelectedDevices(devices).Count;
            _startVerifyMaxProgress = deviceCount + 1;
            _startSwitchMaxProgress = deviceCount + 1;

            VerifyImage(SelectedDevices(devices));

            _waitPulse.Wait();

            if (VerifyStatusOfDevices(cancellationToken, devices) || devices.All(x => x.DeviceFailed))
                return;

            _updatePartCount++;

            CurrentState = HandlerState.SwitchingToNewImage;

            _startSwitchMaxProgress = SelectedDevices(devices).Count + 1;

            SwitchToNewImage(SelectedDevices(devices));

            _waitPulse.Wait();

            if (VerifyStatusOfDevices(cancellationToken, devices) || devices.All(x => x.DeviceFailed))
                return;

            // Only devices that came through all three phases are marked Finished; UpdateDevices
            // retries the rest.
            SetUpdateState(SelectedDevices(devices), UpdateProcessState.Finished);
        }

        /// <summary>
        ///     Transmits the specified image to all selected devices.
        /// </summary>
        /// <param name="devices">List of the selected devices ready for the update.</param>
        /// <param name="data">The update image.</param>
        /// <param name="programmingState">Indicates whether only the missing packets are transmitted.</param>
        /// <param name="missingPacketIds">Bit field of the packets; a cleared bit marks a packet to transmit.</param>
        private void TransferImage(List<IUpdateDevice> devices, byte[] data,
                                    ProgrammingState programmingState, byte[] missingPacketIds)
        {
            // Each packet write completes through TransferFileOnDevice, which pulses without
            // looking at the write result.
            _dataHandler.Script.FeatureWritten += TransferFileOnDevice;

            foreach (var d in devices)
            {
                // The flag is read per device but set only after the loop, so either every device
                // is incremented or none.
                if (!_startTransferPacketsCurrentRunningModeIncreased)
                {
                    d.CurrentRunningUpdateMode++;
                }
            }

            var first = devices.First();

            BitArray missingPackets = null;

            if (programmingState == ProgrammingState.ResumeTransmitPackets)
            {
                // Set bits are packets already present and only cleared bits are sent. Example
                // with 16 packets and {0x0F, 0xF0}: BitArray puts the lowest bit of the first byte
                // at index 0, so bits 0 to 3 and 12 to 15 are set and bits 4 to 11 cleared, giving
                // 8 packets and a progress total of 8.
                missingPackets = new BitArray(missingPacketIds.ToArray());
                var packetsToTransmit = missingPackets.Cast<bool>().Count(x => !x);
                ResetActionsProgress(packetsToTransmit);
            }
            else
            {
                // A full transfer counts every packet of the first device.
                ResetActionsProgress(first.UpdateParams.CalculatedNumberOfPackets);
            }

            for (ushort packetId = 0;
                packetId < first.UpdateParams.CalculatedNumberOfPackets;
                packetId++)
            {
                if (missingPackets != null)
                {
                    // A report shorter than the packet count ends the loop at its last bit, so
                    // packets beyond it are not sent.
                    if (packetId >= missingPackets.Length)
                    {
                        break;
                    }

                    if (missingPackets.Get(packetId))
                    {
                        continue;
                    }
                }

                TransferSinglePacket(packetId, data, first);

                // Cancellation is checked against _cancellationToken after every packet, so a
                // cancelled run stops within one packet.
                if (AbortEverything(_cancellationToken))
                {
                    break;
                }
            }

            // Marks the mode as incremented for this transfer, also when the loop was cancelled.
            _startTransferPacketsCurrentRunningModeIncreased = true;

            _dataHandler.Script.FeatureWritten -= TransferFileOnDevice;

            SignalPhaseCompleted();
        }

        /// <summary>
        ///     Transfers a single packet to the devices.
        /// </summary>
        /// <param name="packetId">The packet id representing a chunk of the update image.</param>
        /// <param name="data">The update image.</param>
        /// <param name="device">One of the selected and ready for update devices.</param>
        private void TransferSinglePacket(ushort packetId, byte[] data, IUpdateDevice device)
        {
            // The buffer always has the full packet size; for the last packet only the remaining
            // bytes are copied and the rest stays 0. With 1000 bytes and 64-byte packets, packet
            // 15 starts at 960, and 960 + 64 exceeds 1000, so 40 bytes are copied and 24 zero
            // bytes follow.
            var packetData = new byte[device.UpdateParams.PacketSize];
            var size = (int)device.UpdateParams.PacketSize;

            // checks if the requested amount of bytes exceeds the end of the byte array
            // if true that means that the last packet will be transmitted to the device
            if (packetId * device.UpdateParams.PacketSize + device.UpdateParams.PacketSize > data.Length)
            {
                size = data.Length - packetId * device.UpdateParams.PacketSize;
            }

            Array.Copy(data, packetId * device.UpdateParams.PacketSize, packetData, 0,
                size);
            // The CRC is computed over the whole buffer, padding included.
            var crc = Calculation.Calculate16BitCrc(packetData);

            // Packet id, data and CRC go into ViewModel.DeviceInProgress, the device set by the
            // last phase, and one write is made per packet whatever the number of devices.
            var deviceInProgress = ViewModel.DeviceInProgress as ISoftwareUpdateDaliDevice;
            if (deviceInProgress != null)
            {
                deviceInProgress.PacketId = packetId;
                deviceInProgress.TransferDataBytes = packetData;
                deviceInProgress.Crc = crc;
            }

            ViewModel.SoftwareUpdateState = SoftwareUpdateState.Transferring;

            _dataHandler.WriteConfiguration();
            // Waits for the FeatureWritten pulse from TransferFileOnDevice before the next packet.
            _waitPulse.Wait();
            IncreaseActionsDone();
        }

        /// <summary>
        ///     Reads the update status of each device to verify the transmitted image.
        /// </summary>
        /// <param name="devices">List of selected devices.</param>
        private void VerifyImage(List<IUpdateDevice> devices)
        {
            // Cleared so the transfer of a later Resume pass increments CurrentRunningUpdateMode
            // again.
            _startTransferPacketsCurrentRunningModeIncreased = false;

            ResetActionsProgress(devices.Count);

            // Each read reply is checked by AwaitUpdateStatusResultOfVerifySw, which records
            // missing packets and the status before pulsing.
            _dataHandler.Script.FeatureReceived += AwaitUpdateStatusResultOfVerifySw;

            foreach (var d in devices.Cast<ISoftwareUpdateDaliDevice>())
            {
                var device = (IUpdateDevice)d;
                device.CurrentRunningUpdateMode++;
                ViewModel.DeviceInProgress = device;
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.Transferring;
                _dataHandler.ReadConfiguration();
                _waitPulse.Wait();
                IncreaseActionsDone();

                // Devices after a cancellation are not read; Resume then reports the devices
                // aborted.
                if (AbortEverything(_cancellationToken))
                    break;
            }

            _dataHandler.Script.FeatureReceived -= AwaitUpdateStatusResultOfVerifySw;

            SignalPhaseCompleted();
        }

        /// <summary>
        ///     Switches all selected devices to the new software.
        /// </summary>
        /// <param name="devices">List of selected devices.</param>
        private void SwitchToNewImage(List<IUpdateDevice> devices)
        {
            ResetActionsProgress(devices.Count);

            // One switch request is written for all devices, with no wait for a write event, and
            // followed by a fixed sleep.
            ViewModel.SoftwareUpdateState = SoftwareUpdateState.LoadingSwitching;

            _dataHandler.WriteConfiguration();

            // Sleeps the first device's WaitTimeAfterSwitch times ValueTable.vt(24) milliseconds
            // before any device is queried; the first device's value is used for all of them.
            Thread.Sleep(devices.First().UpdateParams.WaitTimeAfterSwitch * ValueTable.vt(24));

            _orpStrategy.PasswordSet += SetPasswordForUpdateStatus;

            _dataHandler.Script.FeatureReceived += AwaitResultOfUpdateStatus;

            foreach (var d in devices.Cast<ISoftwareUpdateDaliDevice>())
            {
                var device = (IUpdateDevice)d;
                device.CurrentRunningUpdateMode++;

                ViewModel.DeviceInProgress = device;

                // The password is set again for each device; SetPasswordForUpdateStatus either
                // reads the status register or marks the device failed, and either way a Pulse
                // ends this Wait.
                SetOrpPassword();

                _waitPulse.Wait();

                IncreaseActionsDone();

                if (AbortEverything(_cancellationToken))
                    break;
            }

            _dataHandler.Script.FeatureReceived -= AwaitResultOfUpdateStatus;

            _orpStrategy.PasswordSet -= SetPasswordForUpdateStatus;

            SignalPhaseCompleted();
        }

        /// <summary>
        ///     Reports the devices as aborted if cancellation is requested.
        /// </summary>
        /// <param name="cancellationToken">Token which aborts the current running task.</param>
        /// <param name="devices">List of selected devices.</param>
        /// <returns>True if the execution has to be canceled, otherwise False.</returns>
        private bool VerifyStatusOfDevices(CancellationToken cancellationToken,
            IEnumerable<IUpdateDevice> devices)
        {
            // Only cancellation counts here; failed devices are handled by the callers'
            // DeviceFailed checks.
            if (AbortEverything(cancellationToken))
            {
                ReportUpdateAborted(devices);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marks the devices Aborted and calls AbortCommunication on the DALI handler of
        /// CommunicationManager.
        /// </summary>
        private void ReportUpdateAborted(IEnumerable<IUpdateDevice> devices)
        {
            SetUpdateState(devices, UpdateProcessState.Aborted);

            CommunicationManager.Instance.GetCommunicationHandler(CommType.Dali).AbortCommunication();
        }

        /// <summary>
        /// Used when cancellation finds a device already Failed, so the unfinished devices are
        /// marked Failed instead of Aborted.
        /// </summary>
        private void ReportUpdateFailed(IEnumerable<IUpdateDevice> devices)
        {
            SetUpdateState(devices, UpdateProcessState.Failed);

            CommunicationManager.Instance.GetCommunicationHandler(CommType.Dali).AbortCommunication();
        }

        /// <summary>
        ///     Gets all devices which have not failed.
        /// </summary>
        /// <param name="devices">The source list of devices.</param>
        /// <returns>Reference to a list, containing all devices which have not failed.</returns>
        private List<IUpdateDevice> SelectedDevices(IEnumerable<IUpdateDevice> devices)
        {
            // Returns a new list each time, so its count and first item follow the DeviceFailed
            // flags at the moment of the call.
            return devices.Where(x => x.DeviceFailed == false).ToList();
        }

        /// <summary>
        ///     Checks whether cancellation is requested.
        /// </summary>
        private bool AbortEverything(CancellationToken cancellationToken)
        {
            // Takes the token as an argument, so each caller decides whether the token passed to
            // Update or _cancellationToken is checked.
            return cancellationToken.IsCancellationRequested;
        }

        #endregion

        #region progress

        /// <summary>
        /// Finished makes IsUpdating false; the progress is zeroed and UpdateFinished is raised
        /// last.
        /// </summary>
        private void FinishUpdate()
        {
            CurrentState = HandlerState.Finished;
            CurrentProgress = 0;
            _actionsDone = 0;
            OnUpdateFinished();
        }

        private void ReportProgress()
        {
            // The total is the sum of the four phase maxima, while _actionsDone counts only the
            // current phase, since each ResetActionsProgress sets it back to 0.
            var max = _startTransferMaxProgress + _startTransferPacketsMaxProgress +
                      _startVerifyMaxProgress + _startSwitchMaxProgress;
            ReportProgress(_actionsDone, max, _updateProgress);
        }

        /// <summary>
        ///     Resets the actions progress.
        /// </summary>
        /// <param name="actionsToDo">The number of actions of the current part.</param>
        private void ResetActionsProgress(int actionsToDo)
        {
            // Sets the size of the new phase and reports 0 percent for it.
            _actionsToDo = actionsToDo;
            _actionsDone = 0;
            SetProgressPercentage(_actionsDone);
        }

        private void ReportProgress(int current, int max, IProgress<int> progress)
        {
            // No IProgress was passed to Update, so nothing is reported.
            if (progress == null)
                return;

            var percentage = 0;
            if (max != 0)
            {
                // Current is clamped to max: with max 20 and current 25 the value is 20 and the
                // result equals ValueTable.vt(27); the division is integer, so the result is
                // rounded down.
                var value = current > max ? max : current;
                percentage = value * ValueTable.vt(27) / max;
            }

            progress.Report(percentage);
        }

        private void SetUpdateState(IEnumerable<IUpdateDevice> devices, UpdateProcessState state)
        {
            foreach (var device in devices)
            {
                device.UpdateState = state;
            }
        }

        private void IncreaseActionsDone()
        {
            _actionsDone++;
            // The phase fraction is scaled by ValueTable.ace(0) and rounded by Math.Round, which
            // sends halves to the even number; a phase of 0 actions stays at 0 instead of dividing
            // by zero.
            var percentage = _actionsToDo == 0
                ? 0
                : (int)Math.Round((double)_actionsDone / _actionsToDo * ValueTable.ace(0));
            SetProgressPercentage(percentage);
        }

        /// <summary>
        /// Called at the end of each phase method to release the thread waiting in its caller.
        /// </summary>
        private void SignalPhaseCompleted()
        {
            ReleaseWaitingThread();
        }

        private void OnUpdateStarted()
        {
            UpdateStarted?.Invoke(this, new EventArgs());
        }

        private void OnUpdateFinished()
        {
            UpdateFinished?.Invoke(this, new EventArgs());
        }

        private void NotifyProgressChange()
        {
            // Sends the part index, the state and the phase percentage together in one event.
            ProgressChanged?.Invoke(this, new ProgressDetailsEventArgs(_updatePartCount, CurrentState, CurrentProgress));
        }

        private void ReleaseWaitingThread()
        {
            _waitPulse.Pulse();
        }

        /// <summary>
        /// Updates both channels: ProgressChanged with the phase percentage and the IProgress sink
        /// with the overall figure.
        /// </summary>
        private void SetProgressPercentage(int percentage)
        {
            CurrentProgress = percentage;
            ReportProgress();
        }

        #endregion

        #region cancellation

        /// <summary>
        ///     Reports the unfinished devices as aborted or failed once cancellation is requested.
        /// </summary>
        private void OnCancellationRequested()
        {
            // The callback can run for the token given to Update while _cancellationToken is not
            // cancelled; in that case it does nothing.
            if (!_cancellationToken.IsCancellationRequested)
                return;

            // Runs synchronously on the thread that calls Cancel, possibly while a worker thread
            // is still inside a phase.
            _cancellationRegistration.Dispose();

            var selectedDevices = ViewModel.Devices.Where(x => x.Selected).ToList();
            var devices = selectedDevices.Where(x => x.UpdateState != UpdateProcessState.Finished).ToList();

            // If any unfinished device had already failed, all unfinished devices are reported
            // Failed, otherwise all Aborted; both paths abort the DALI communication.
            if (devices.Any(x => x.UpdateState == UpdateProcessState.Failed))
            {
                ReportUpdateFailed(devices);
            }
            else
            {
                ReportUpdateAborted(devices);
            }

            // Emptying the queue makes Initialize stop after the device in progress and not start
            // again.
            lock (_devicesToInitialize)
            {
                _devicesToInitialize.Clear();
            }
        }

        /// <summary>
        ///     Registers the cancellation callback at the token.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        private void RegisterCancellation(CancellationToken token)
        {
            // A default token cannot be cancelled and is not registered; disposing the old
            // registration first keeps a single callback registered.
            if (token.CanBeCanceled)
            {
                _cancellationRegistration.Dispose();
                _cancellationRegistration = token.Register(OnCancellationRequested);
            }
        }

        #endregion

        #region event methods

        /// <summary>
        ///     Reads the update status register once the password has been set successfully.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">The <see cref="OemProtectionEventArgs" /> instance containing the event data.</param>
        private void SetPasswordForUpdateStatus(object sender, OemProtectionEventArgs e)
        {
            // Used during the switch phase: on success the status register is read and
            // AwaitResultOfUpdateStatus pulses, on failure the device is marked failed and pulsed
            // here.
            if (e.Status == OemProtectionStatus.Success)
            {
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.UpdateFlashMode;
                _dataHandler.ReadConfiguration();
            }
            else
            {
                ViewModel.DeviceInProgress.DeviceFailed = true;
                _waitPulse.Pulse();
            }
        }

        /// <summary>
        ///     Reads the update parameters once the password has been set successfully.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">The <see cref="OemProtectionEventArgs" /> instance containing the event data.</param>
        private void SetPasswordForParametersUpdate(object sender, OemProtectionEventArgs e)
        {
            // Used during the support check: on success the update parameters are requested and
            // OnFeatureReceived goes on from there; on failure the device is marked not supported
            // and the Initialize thread is released.
            if (e.Status == OemProtectionStatus.Success)
            {
                ViewModel.SoftwareUpdateState = SoftwareUpdateState.Switching;
                _dataHandler.ReadConfiguration();
                return;
            }

            ViewModel.DeviceInProgress.RetrievedInformation.DeviceInformation = true;
            ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.NotSupported;
            _waitPulse.Pulse();
        }

        /// <summary>
        ///     Sets up an implicit event to be triggered after the image has been transferred on a packet level.
        /// </summary>
        /// <param name="sender">The device sends null.</param>
        /// <param name="args">
        ///     The <see cref="FeatureEventArgs" /> instance containing the event data.
        /// </param>
        private void TransferFileOnDevice(object sender, FeatureEventArgs args)
        {
            // Pulses on every FeatureWritten event while the transfer is subscribed, without
            // looking at the result.
            _waitPulse.Pulse();
        }

        /// <summary>
        ///     Sets up an implicit event to be triggered after the update id has been written.
        /// </summary>
        /// <param name="sender">The device sends null.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void AwaitResultOfSetUpdateParams(object sender, FeatureEventArgs args)
        {
            // Releases LockAndResetAllDevices after the Loading write, without checking its
            // result.
            _waitPulse.Pulse();
        }

        /// <summary>
        ///     Sets up an implicit event to be triggered after the verification has been done.
        /// </summary>
        /// <param name="sender">The device sends null.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void AwaitUpdateStatusResultOfVerifySw(object sender, FeatureEventArgs args)
        {
            // Throws for any feature other than UpdateStatus, since the columns read below belong
            // to it.
            if (args.FeatureName != RemoteSoftwareUpdate.UpdateStatus)
            {
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping,
                    RemoteSoftwareUpdate.UpdateStatus,
                    args.FeatureName));
            }

            // A failed read marks the device failed first; the checks below can only add failures.
            ViewModel.DeviceInProgress.DeviceFailed = !args.Result;

            var table = _dataHandler.Script.GetData(args.FeatureName);

            // An empty table marks the device failed without packet information, so UpdateDevices
            // cannot resume from this report.
            if (table.Rows.Count == 0)
            {
                ViewModel.DeviceInProgress.DeviceFailed = true;
                _waitPulse.Pulse();
                return;
            }

            var packetStatusBytes = (byte[])table.Rows[0][RemoteSoftwareUpdate.PacketStatusBytes];

            var updateStatus = (byte)table.Rows[0][RemoteSoftwareUpdate.Status];

            // Every status byte must equal ValueTable.vt(9); otherwise the bytes are kept as
            // FailedPacketIds for a resumed transfer.
            if (!packetStatusBytes.All(x => x == (byte)ValueTable.vt(9)))
            {
                ViewModel.DeviceInProgress.UpdateProcessFailureReason = UpdateProcessFailureReason.PacketsMissing;
                ViewModel.DeviceInProgress.DeviceFailed = true;
                ViewModel.DeviceInProgress.FailedPacketIds = packetStatusBytes;
            }

            // Checked after the packet bytes, so a nonzero status replaces the PacketsMissing
            // reason; the packet bytes are also stored when the status equals ValueTable.vt(28).
            if (updateStatus != 0)
            {
                ViewModel.DeviceInProgress.UpdateProcessFailureReason =
                    (UpdateProcessFailureReason)updateStatus;
                ViewModel.DeviceInProgress.DeviceFailed = true;

                if (updateStatus == ValueTable.vt(28))
                {
                    ViewModel.DeviceInProgress.FailedPacketIds = packetStatusBytes;
                }
            }

            _waitPulse.Pulse();
        }

        /// <summary>
        ///     Sets up an implicit event to be triggered after the status register has been read.
        /// </summary>
        /// <param name="sender">The device sends null.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void AwaitResultOfUpdateStatus(object sender, FeatureEventArgs args)
        {
            // Only the status register is expected while this handler is subscribed, during the
            // reset pass and the switch.
            if (args.FeatureName != RemoteSoftwareUpdate.StatusRegister)
            {
                throw new ArgumentException(string.Format(SoftwareUpdateStrings.IncorrectFeatureSetMapping,
                    RemoteSoftwareUpdate.StatusRegister,
                    args.FeatureName));
            }

            ViewModel.DeviceInProgress.DeviceFailed = !args.Result;

            var dt = _dataHandler.Script.GetData(args.FeatureName);

            // Without exactly one row only the read result decides failure.
            if (dt.Rows.Count == 1)
            {
                var updateProcessStatus = (byte)dt.Rows[0][RemoteSoftwareUpdate.Status];

                if (updateProcessStatus != 0)
                {
                    ViewModel.DeviceInProgress.DeviceFailed = true;
                    ViewModel.DeviceInProgress.UpdateProcessFailureReason =
                        (UpdateProcessFailureReason)updateProcessStatus;
                }
            }

            _waitPulse.Pulse();
        }

        /// <summary>
        ///     Sets up an implicit event to be triggered after all information about the update mode have been collected.
        /// </summary>
        /// <param name="sender">The device sends null.</param>
        /// <param name="args">The <see cref="FeatureEventArgs" /> instance containing the event data.</param>
        private void OnFeatureReceived(object sender, FeatureEventArgs args)
        {
            // Only the two features of the support check are accepted; any other throws.
            if (args.FeatureName != RemoteSoftwareUpdate.UpdateParameters
                && args.FeatureName != RemoteSoftwareUpdate.StatusRegister)
            {
                throw new ArgumentException(string.Format(
                    SoftwareUpdateStrings.IncorrectFeatureSetMapping,
                    RemoteSoftwareUpdate.UpdateParameters + " x " + RemoteSoftwareUpdate.StatusRegister,
                    args.FeatureName));
            }

            // DeviceFailed is set from the read result first; the row handlers can set it again.
            ViewModel.DeviceInProgress.DeviceFailed = !args.Result;

            var dt = _dataHandler.Script.GetData(args.FeatureName);

            if (args.Result)
            {
                if (args.FeatureName == RemoteSoftwareUpdate.UpdateParameters)
                {
                    GetUpdateImageParametersDataRow(dt);
                }
                else if (args.FeatureName == RemoteSoftwareUpdate.StatusRegister)
                {
                    GetUpdateImageStatusDataRow(dt);
                }
            }

            // A device not failed is still waiting for its next reply, so no Pulse is sent here.
            if (ViewModel.DeviceInProgress.DeviceFailed == false)
                return;

            // A failed device is marked not supported and deselected, and the Pulse lets
            // Initialize move on to the next queued device.
            ViewModel.DeviceInProgress.RetrievedInformation.DeviceInformation = true;
            ViewModel.DeviceInProgress.Selected = false;
            ViewModel.DeviceInProgress.SupportedState = UpdateSupportedState.NotSupported;

            _waitPulse.Pulse();
        }

        #endregion
    }
}
