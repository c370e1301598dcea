/*
 * Identifies the devices reachable from the network root node and decides whether the activity can
 * go on with them. RunActivity checks its inputs and starts a discovery strategy. The strategy's
 * completion event starts loading devices into the device layer, and the layer's DevicesLoaded
 * event starts the support checks, so each stage runs from the previous stage's callback. The
 * checks end in one of three ways: PrepareDeviceFromIdentify plus a done signal;
 * OnActivityCompleted with an exit code; or, when an accepted multi-device run meets an
 * AssignedUnverified node, an address reset followed by a fresh discovery.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using DatabaseHandler;
using DeviceLayerInterface;
using Languages;
using NetworkLayout;
using Utility;
using Utility.EventArgs;

namespace DevLayer.Activity
{
    /// <summary>
    /// WaitForUserInput, IgnoreWarnings, Terminating, WaitForUserToCompleteInteraction and the
    /// InvokeDone(purpose) overloads come from the base Activity; every path out of this class ends
    /// by calling one of those InvokeDone overloads.
    /// </summary>
    public class IdentifyDeviceActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Carries both the inputs (communication manager, device layer, flags, supported and
        /// unsupported lists) and the results written back (read and write device, last exit code,
        /// step and GUI message).
        /// </summary>
        private readonly IIdentifyDeviceActivityContent _activityContent;
        private readonly ApplicationProfile _applicationType;
        /// <summary>
        /// Replaced on every DevicesFind call and kept so OnFindDevicesResult can detach its
        /// handlers from the same instance.
        /// </summary>
        private ActivityBase _findDevicesStrategy;
        /// <summary>
        /// Created only when an accepted multi-device run resets all addresses, and kept so the
        /// completion handler can detach itself.
        /// </summary>
        private AddressingProxy _addressingProxy;
        /// <summary>
        /// Set once in RunActivity, then reused by discovery, device loading, the address reset and
        /// the write-device clone.
        /// </summary>
        private NetworkNode _rootNode;

        /// <summary>
        /// applicationType is stored unchanged and only used when devices are loaded after a
        /// successful discovery.
        /// </summary>
        public IdentifyDeviceActivity(IIdentifyDeviceActivityContent activityContent, bool waitForUserInput,
            bool ignoreWarnings, ApplicationProfile applicationType)
            : base(activityContent, waitForUserInput, ignoreWarnings)
        {
            _activityContent = activityContent;
            _applicationType = applicationType;
        }

        public override string Name => Strings.ResourceText10;

        protected override void ResetActivity()
        {
            // Steps are stored by their enum name as a string, so renaming an
            // IdentifyDeviceActivityStep member changes what the content receives.
            _activityContent.SetCurrentStep(
                Enum.GetName(typeof(IdentifyDeviceActivityStep), IdentifyDeviceActivityStep.ReadDevice));
        }

        protected override void RunActivity()
        {
            // Each missing prerequisite is logged before the exception is thrown, so the failure
            // reason reaches the log even if the caller only sees the exception.
            if (_activityContent.CommunicationManager == null)
            {
                InvokeLoggableEvent(Strings.ResourceText08, LoggableEventArgs.Levels.Error);
                throw new NullReferenceException();
            }

            if (_activityContent.DevLayer == null)
            {
                InvokeLoggableEvent(Strings.ResourceText09, LoggableEventArgs.Levels.Error);
                throw new NullReferenceException();
            }

            // The root node of the layout for the configured communication type anchors everything
            // after this point.
            _rootNode = _activityContent.CommunicationManager.GetNetworkLayout(_activityContent.CommunicationType).Root;
            if (_rootNode == null)
            {
                InvokeLoggableEvent(string.Format(Strings.ResourceText12, _activityContent.CommunicationType),
                    LoggableEventArgs.Levels.Error);
                throw new NullReferenceException();
            }

            DevicesFind();
        }

        private void DevicesFind()
        {
            // Clearing first means a second discovery, started after the address reset, does not
            // mix old and newly found devices.
            _activityContent.DevLayer.ClearDevices();
            _findDevicesStrategy = IdentifyActivityFactory.Create(_activityContent, _rootNode, _activityContent.CommunicationAddress);
            // Handlers are attached before Start so that a result raised during Start is not
            // missed.
            _findDevicesStrategy.LoggableEvent2 += OnFindDevicesLoggableEvent;
            _findDevicesStrategy.FindDevicesDone2 += OnFindDevicesResult;
            _findDevicesStrategy.Start();
        }

        private void OnFindDevicesLoggableEvent(object sender, LoggableEventArgs e)
        {
            InvokeLoggableEvent(e.Message, e.Level);
        }

        private void OnFindDevicesResult(object sender, ResultEventArgs e)
        {
            // Detaching here matters because DevicesFind can run again after an address reset;
            // without it a new strategy would be created while this handler stayed attached to the
            // old one.
            _findDevicesStrategy.LoggableEvent2 -= OnFindDevicesLoggableEvent;
            _findDevicesStrategy.FindDevicesDone2 -= OnFindDevicesResult;

            // A failed discovery ends with ExitCode.Failure at the Devices step and skips device
            // loading.
            if (e.Result == false)
            {
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_FailedDeviceFind),
                    LoggableEventArgs.Levels.Error);
                OnActivityCompleted(IdentifyDeviceActivityStep.Devices, ExitCode.Failure,
                    ((int)ExitCode.Failure).ToString());
                return;
            }

            // Subscribe before loading so the event is caught; if LoadDevices throws a
            // DatabaseException, the catch detaches the handler again so a later run does not
            // receive it twice.
            _activityContent.DevLayer.DevicesLoaded += OnDevicesLoaded;
            try
            {
                _activityContent.DevLayer.LoadDevices(_rootNode, _applicationType);
            }
            catch (DatabaseException)
            {
                _activityContent.DevLayer.DevicesLoaded -= OnDevicesLoaded;
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_FailedDeviceFind),
                    LoggableEventArgs.Levels.Error);
                OnActivityCompleted(IdentifyDeviceActivityStep.Devices, ExitCode.Failure,
                    ((int)ExitCode.Failure).ToString());
            }
        }

        private void OnDevicesLoaded(object sender, EventArgs e)
        {
            // Detached before checking so a repeated discovery registers exactly one handler.
            _activityContent.DevLayer.DevicesLoaded -= OnDevicesLoaded;
            CheckDevicesSupport();
        }

        private void CheckDevicesSupport()
        {
            bool isComplete = true;

            // Check device's support and display message.
            List<IDevice> devices = _activityContent.DevLayer.GetPhysicalDevices();
            // The count is logged before any check, so even a run that fails below still reports
            // what was found.
            string supportMessage = string.Format(StringResManager.m_Identify_Found_X_Rotor_DevicesS, devices.Count);
            InvokeLoggableEvent(supportMessage, LoggableEventArgs.Levels.Info);

            foreach (IDevice device in devices)
            {
                InvokeLoggableEvent(
                    string.Format(StringResManager.m_SubAddressFoundDevice, device.Node.Address, device.DisplayName, device.Version),
                    LoggableEventArgs.Levels.Info);
            }

            // The loop returns on its first item, so it works as an "if any" test. The name filter
            // runs before the version filter, so the version lookup is only made for names already
            // present in UnsupportedDevices. For example, if a name maps to version "2.0", a
            // device with that name and version "2.0" fails here and one with "2.1" passes.
            using (IEnumerator<IDevice> unsupportedDeviceEnumerator =
                    devices.Where(IsListedAsUnsupported).Where(IsVersionMatch).GetEnumerator())
            {
                while (unsupportedDeviceEnumerator.MoveNext())
                {
                    IDevice device = unsupportedDeviceEnumerator.Current;
                    InvokeLoggableEvent(
                        string.Format(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Identify_Found_Unsupported_Device),
                            device.DisplayName, device.Version), LoggableEventArgs.Levels.Error);
                    string unsupportedDeviceMessage = ((int)ExitCode.UnsupportedDevice).ToString();
                    OnActivityCompleted(IdentifyDeviceActivityStep.Devices, ExitCode.UnsupportedDevice,
                        unsupportedDeviceMessage, new object[] { device.DisplayName, device.Version });
                    return;
                }
            }

            // Any found device whose properties report SupportsWriteProtectionError ends the run
            // with UnsupportedDevice, without message parameters.
            using (IEnumerator<IDevice> uncheckedDeviceEnumerator =
                    devices.Where(device => device.DeviceProperties.SupportsWriteProtectionError).GetEnumerator())
            {
                while (uncheckedDeviceEnumerator.MoveNext())
                {
                    InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Identify_Found_UncheckedDeviceType),
                        LoggableEventArgs.Levels.Error);
                    string unsupportedDeviceMessage = ((int)ExitCode.UnsupportedDevice).ToString();
                    OnActivityCompleted(IdentifyDeviceActivityStep.Devices, ExitCode.UnsupportedDevice,
                        unsupportedDeviceMessage);
                    return;
                }
            }

            // A null collection means no allow-list applies; otherwise every found device must
            // match both name and version, and the first one that does not ends the run.
            if (_activityContent.SupportedDevicesCollection != null)
            {
                // a specific list of supported devices has been set, so check if there are any found devices not in this list
                foreach (IDevice deviceFound in devices)
                {
                    // check if this device is supported as per supported device list
                    SupportedDevice deviceSupported = _activityContent.SupportedDevicesCollection.GetSupportedDevice(
                            deviceFound.DisplayName,
                            deviceFound.Version);

                    // is it supported
                    if (deviceSupported == null)
                    {
                        // not supported, so handle the failure
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Identify_Found_Unsupported_Device),
                            LoggableEventArgs.Levels.Error);
                        string unsupportedDeviceMessage = ((int)ExitCode.UnsupportedDevice).ToString();
                        OnActivityCompleted(IdentifyDeviceActivityStep.Devices, ExitCode.UnsupportedDevice,
                            unsupportedDeviceMessage);
                        return;
                    }
                }
            }

            // An empty list passes every check above, because those loops have nothing to test,
            // and is only caught here.
            if (devices.Count == 0)
            {
                // Error message, Nothing connected
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Identify_Found_No_Devices),
                    LoggableEventArgs.Levels.Error);
                string noDevicesMessage = ((int)ExitCode.NoDevices).ToString();
                OnActivityCompleted(IdentifyDeviceActivityStep.Devices, ExitCode.NoDevices,
                    noDevicesMessage);
                return;
            }

            // More than one device is allowed only when CommissionAll is set; this failure is
            // reported at the Individual step rather than the Devices step.
            if (devices.Count > 1 && _activityContent.CommissionAll == false)
            {
                //error message
                InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Find_Multiple_Devices),
                    LoggableEventArgs.Levels.Error);
                string multipleDevicesFoundMessage = ((int)ExitCode.MultipleDevices).ToString();
                OnActivityCompleted(IdentifyDeviceActivityStep.Individual, ExitCode.MultipleDevices,
                    multipleDevicesFoundMessage);
                return;
            }

            // Only the first device's node state is examined. For example, with CommissionAll and
            // three devices, the outcome depends on the first device alone.
            NetworkNode deviceNode = devices.First().Node;
            if (deviceNode.State == AddressedNode.NodeState.AssignedUnverified)
            {
                isComplete = ShowMessageAndGetUserConfirmation();
            }

            // False means ShowMessageAndGetUserConfirmation has already finished the run or
            // started the address reset, so preparing the devices here would act on stale state.
            if (isComplete == false)
            {
                return;
            }

            PrepareDeviceFromIdentify();
            InvokeDone();
        }

        /// <summary>
        /// Returns true when the caller should go on and prepare the devices, and false when this
        /// method has already ended or restarted the activity. The last branch returns false after
        /// reporting a failure, so the caller does not prepare the devices or report done.
        /// </summary>
        private bool ShowMessageAndGetUserConfirmation()
        {
            // A single-device run that is neither multi-configuring nor CommissionAll skips this
            // block and fails at the bottom with MultipleDevices.
            if (_activityContent.MultipleDeviceConfiguring || _activityContent.CommissionAll)
            {
                InvokeLoggableEvent(Strings.ResourceText07, LoggableEventArgs.Levels.Info);
                _activityContent.SetCurrentStep(
                    Enum.GetName(typeof(IdentifyDeviceActivityStep), IdentifyDeviceActivityStep.Processing));

                if (WaitForUserInput)
                {
                    // UserAction is read after this call, so the interaction is expected to have
                    // set it.
                    WaitForUserToCompleteInteraction();
                }
                else
                {
                    if (IgnoreWarnings == false)
                    {
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Zero_RotorsFoundPleaseExit),
                            LoggableEventArgs.Levels.Error);
                        OnActivityCompleted(IdentifyDeviceActivityStep.Individual, ExitCode.MultipleDevices,
                            ((int)ExitCode.MultipleDevices).ToString());
                        return false;
                    }

                    // Ignoring warnings without user input counts as acceptance, which leads to
                    // the address reset below.
                    _activityContent.UserAction = UserAction.Accept;
                }

                if (Terminating == true)
                {
                    InvokeDone(new TerminatedPurpose());
                    return false;
                }

                // Any action other than Accept returns true, so the caller prepares the devices
                // and calls InvokeDone. That method turns a Cancel into CancelPurpose only when
                // waiting for input and reports success otherwise.
                if (_activityContent.UserAction != UserAction.Accept)
                {
                    return true;
                }

                _activityContent.SetCurrentStep(
                    Enum.GetName(typeof(IdentifyDeviceActivityStep), IdentifyDeviceActivityStep.Neighbor));
                InvokeLoggableEvent(Strings.ResourceText11, LoggableEventArgs.Levels.Info);
                // False is returned because the run continues asynchronously in
                // OnResetAllAddressesCompleted, which starts discovery again.
                AskToStartActivity();
                return false;
            }

            InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(StringResManager.m_Zero_RotorsFoundPleaseExit),
                LoggableEventArgs.Levels.Error);
            OnActivityCompleted(IdentifyDeviceActivityStep.Individual, ExitCode.MultipleDevices,
                ((int)ExitCode.MultipleDevices).ToString());
            return false;
        }

        private void AskToStartActivity()
        {
            _addressingProxy = new AddressingProxy(_activityContent.CommunicationManager);
            _addressingProxy.AllAddressesReset += OnResetAllAddressesCompleted;
            // The reset works on the whole tree under the stored root node.
            _addressingProxy.ResetAllAddresses(_rootNode);
        }

        private void OnResetAllAddressesCompleted(object sender, ResultEventArgs e)
        {
            _addressingProxy.AllAddressesReset -= OnResetAllAddressesCompleted;
            // Discovery restarts from the top, clearing and reloading devices, whatever e.Result
            // reports.
            DevicesFind();
        }

        private void InvokeDone()
        {
            _activityContent.SetCurrentStep(
                Enum.GetName(typeof(IdentifyDeviceActivityStep), IdentifyDeviceActivityStep.Processing));

            // Cancel only takes effect when user input was awaited; without it, this path always
            // reports success.
            if (WaitForUserInput && _activityContent.UserAction == UserAction.Cancel)
            {
                InvokeDone(new CancelPurpose());
                return;
            }

            InvokeDone(new SuccessPurpose());
        }

        private void OnActivityCompleted(IdentifyDeviceActivityStep step, ExitCode exitCode,
            string logMessage, object[] logMessageParams = null)
        {
            // The exit code is stored before any wait, so it is already set when the user
            // interaction runs.
            _activityContent.LastExitCode = exitCode;

            // Only the unsupported-list failure passes parameters (display name and version);
            // every other failure uses the two-item tuple. In both cases the message is the exit
            // code's numeric value as a string.
            if (logMessageParams != null)
            {
                _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(
                    Enum.GetName(typeof(IdentifyDeviceActivityStep), step), logMessage,
                    logMessageParams);
            }
            else
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(
                    Enum.GetName(typeof(IdentifyDeviceActivityStep), step), logMessage);
            }

            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }

            // Termination is checked after the wait, so a stop requested during the interaction
            // wins over failure, cancel or retry.
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }

            // Without user input, every non-terminated completion is a plain Failure; retry is
            // only possible when the user is asked.
            if (WaitForUserInput == false)
            {
                InvokeDone(new FailurePurpose());
                return;
            }

            if (_activityContent.UserAction == UserAction.Cancel)
            {
                InvokeDone(new CancelPurpose());
                return;
            }

            // With user input and any action other than Cancel, the activity is asked to retry.
            InvokeDone(new RetryPurpose());
        }

        private void PrepareDeviceFromIdentify()
        {
            // The found device becomes the read device. When several devices are being configured,
            // the write device is a copy of it addressed at the root node.
            List<IDevice> deviceList = _activityContent.DevLayer.GetPhysicalDevices();
            int deviceCount = deviceList.Count;
            IDevice physicalDevice;
            IDevice writeDevice;

            physicalDevice = deviceList.First();
            _activityContent.ReadDevice = physicalDevice;

            // Outside multi-device configuring, the read and write device are the same instance.
            if (_activityContent.MultipleDeviceConfiguring == false || deviceCount < 1)
            {
                _activityContent.WriteDevice = physicalDevice;
                return;
            }

            // Taken with the check above, the write device stays the physical one only when user
            // input is awaited and exactly one device exists. For example, with no user input and
            // one device, or with user input and two devices, execution falls through to the
            // clone.
            if (WaitForUserInput == false || deviceCount <= 1)
            {
                if (WaitForUserInput == true)
                {
                    _activityContent.WriteDevice = physicalDevice;
                    return;
                }
            }

            // A clone of a device should be a device with the same Node but a different 
            // owner, which is why it can't be instantiated on device creating and needs cloning.
            writeDevice = (IDevice)((ICloneable)physicalDevice).Clone();
            // The clone keeps the physical device's NodeInfo but takes the root node's type and
            // address, so writes go to the root address rather than the device's own.
            DeviceNode writeDeviceNode = new DeviceNode(_rootNode.Type)
            {
                NodeInfo = physicalDevice.Node.NodeInfo,
                Address = _rootNode.Address
            };
            writeDevice.SetDeviceNode(writeDeviceNode);

            _activityContent.WriteDevice = writeDevice;
        }

        private bool IsListedAsUnsupported(IDevice device)
        {
            // Matches on display name only; the version is checked separately by IsVersionMatch.
            return _activityContent.UnsupportedDevices.ContainsKey(device.DisplayName);
        }

        private bool IsVersionMatch(IDevice device)
        {
            // Uses the indexer directly, so it relies on being called only after
            // IsListedAsUnsupported has passed for the same device.
            return _activityContent.UnsupportedDevices[device.DisplayName] == device.Version;
        }
    }
}
