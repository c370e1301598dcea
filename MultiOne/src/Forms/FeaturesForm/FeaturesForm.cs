/*
 * A Windows Forms base control that shows the selected device's features as pages of a vertical
 * tab control and drives reading, writing, network writing and recovery of those features. Read
 * and Write check preconditions and ask the user for a selection. Writes may first initialize
 * communication for the Owp check. HandleOemReadoutProtection then reads the device access
 * mechanism and resolves readout protection. ExecuteAction initializes communication, starts a
 * traceability session for writes, and PerformReadWrite queues the selected features into
 * _featuresToHandle. HandleNextFeature and CommunicationDoneHandler then step through that queue
 * one feature at a time; FinalizeCurrentAction and the finalization callbacks end in
 * InvokeCommunicationDone, which resets Status to Idle. Shared state includes InfoPerDevice,
 * Status and CommunicationStatus, which accumulates success across every step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CapabilitiesModule;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DatabaseHandler;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureDtlUnlock;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeaturesHandler;
using FeaturesHandler.DataHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using Logging;
using NetworkLayout;
using LordeMex;
using SecurityInterface;
using Traceability;
using Utility;

namespace MultiOne.Forms.FeaturesForm
{
    /// <summary>
    /// The provider describes this abstract type through UserControl, so tooling that cannot create
    /// an abstract type works with the concrete base instead.
    /// </summary>
    [TypeDescriptionProvider(typeof (AbstractControlDescriptionProvider<FeaturesForm, UserControl>))]
    public abstract class FeaturesForm : ParentUserForm
    {
        /// <summary>
        /// View model of the selected device. It is never assigned in this class, but nearly every
        /// member reads it without a null check, so it must be set before any of them runs. Dispose
        /// removes the ViewModelReplaced and DeviceInitialized handlers from it.
        /// </summary>
        protected FeaturesFormDeviceViewModel FeatureViewModel;
        /// <summary>
        /// The constructor creates one inner dictionary for every CommType value, so indexing by
        /// comm type never misses. Indexing the inner dictionary by device does throw when the
        /// device has no entry. HasFeatures and ClearWindow check ContainsKey first; other members
        /// rely on such an earlier check.
        /// </summary>
        protected readonly Dictionary<CommType, Dictionary<IDevice, DeviceFeatureInfo>> InfoPerDevice = new Dictionary<CommType, Dictionary<IDevice, DeviceFeatureInfo>>();
        /// <summary>
        /// Read by IsInitializing only. While true, IsInitializing falls through to the view
        /// model's InitStatus even if the selected device has no entry yet.
        /// </summary>
        protected bool _isInitializing;
        /// <summary>
        /// Cleared when each read/write starts. DeviceCommFinalizationDone replaces it with the
        /// memory bank ids reported by finalization.
        /// </summary>
        protected List<ushort> InvalidDirtyBitsMemoryBanks = new List<ushort>();
        /// <summary>
        /// Reset at the start of every Read and Write. It is set when a traceability session starts
        /// in Read mode without success, and it triggers a message box once communication is
        /// finalized.
        /// </summary>
        protected bool TraceabilityError;
        /// <summary>
        /// Set to true by ExecuteAction, then only ever ANDed with later results or forced to
        /// false. Its final value picks the success or failure sound and status event.
        /// </summary>
        protected bool CommunicationStatus;
        /// <summary>
        /// HasWriteProtection, SetOwpPassword and IncludeDaliSettings are overwritten every time
        /// the feature selection dialog closes, so they always reflect the latest dialog.
        /// </summary>
        protected bool HasWriteProtection;
        protected bool SetOwpPassword;
        protected bool IncludeDaliSettings;

        /// <summary>
        /// Handler and info built by HandleOwpInitializeFeatureResult for a single read of the Owp
        /// feature during write initialization. OwpFeatureInfo also supplies the feature version
        /// passed to the OEM protection utility, with 1 used when it is null.
        /// </summary>
        protected MasterFeatureHandlerBase MasterFeatureHandler;
        protected IFeatureInfo OwpFeatureInfo;
        protected IFeatureInfo BriretecFeatureInfo;
        /// <summary>
        /// Raised with the tab control's sender and arguments whenever the active page changes.
        /// </summary>
        protected EventHandler OnActivePageChanged;

        /// <summary>
        /// Ordered queue of the features handled by the current operation. CommunicationDoneHandler
        /// finds the current node and moves to its Next, so the order here is the order in which
        /// the device is addressed.
        /// </summary>
        private readonly LinkedList<MultiOneFeatureInfo> _featuresToHandle = new LinkedList<MultiOneFeatureInfo>();
        private readonly ITraceabilityController _traceabilityController;
        private readonly PreferencesManager _preferencesManager;
        private readonly ApplicationProfile _appProfile;

        /// <summary>
        /// True only while PerformRecover's rewrite runs. It makes UpdateTabAction show Programming
        /// and is passed to each HandleFeatureInfos call.
        /// </summary>
        private bool _recoveryExecuting;
        /// <summary>
        /// Non-null only while a waiting dialog is open. ShowWaitingForm runs its action inline
        /// instead of opening a second dialog when this is already set.
        /// </summary>
        private WaitingForm _waitingForm;
        /// <summary>
        /// The feature whose handler is running. It is null between operations;
        /// LayerProgressReceiver and CommunicationDoneHandler ignore events while it is null.
        /// </summary>
        private MultiOneFeatureInfo _currentFeatureHandled;
        /// <summary>
        /// Marks that the access mechanism has been read for the current operation.
        /// FinalizeCurrentAction resets it, so every new Read or Write reads the mechanism again.
        /// </summary>
        private bool _isAccessMechanismRead = false;

        protected readonly CommInitializationProxy _commInitProxy;
        protected readonly AccessMechanismReader _accessMechanismReader;
        /// <summary>
        /// Used both as the lock object around access mechanism reads and as a record of access
        /// mechanisms that passed readout protection during a write. Cleared in
        /// FinalizeCurrentAction.
        /// </summary>
        protected Dictionary<AccessMechanism, bool> _oemReadOutStat;

        private Panel panel1;
        protected internal ZentevikLabel lblMessage;
        protected internal ZentevikVerticalTabControl zentevikVerticalTabControl;

        /// <summary>
        /// Determines if the features GUI is initialized with all the features.
        /// </summary>
        /// <returns>True if features are not yet initialized.</returns>
        internal override bool IsInitializing
        {
            // Returns false when nothing is selected. It also returns false when features exist,
            // initialization is not flagged, and the selected device has no entry for the current
            // comm type. Otherwise the view model's InitStatus decides.
            get
            {
                CheckDisposedStatus();

                if (!FeatureViewModel.DeviceSelected)
                {
                    return false;
                }
                // Example: with _isInitializing false, two features, and a selected device that
                // has no entry in InfoPerDevice, the result is false even though InitStatus may
                // still say Initializing.
                if (_isInitializing == false && FeatureViewModel.Features.Any() &&
                    InfoPerDevice[_commManager.CurrentCommType].ContainsKey(FeatureViewModel.SelectedDevice) == false)
                {
                    return false;
                }

                return FeatureViewModel.InitStatus == DeviceInitStatus.Initializing;
            }
        }

        public bool IsReadAccessMechanismRead
        {
            get
            {
                CheckDisposedStatus();

                return _isAccessMechanismRead;
            }
        }

        /// <summary>
        /// True only when a device is selected, it has an entry for the current comm type, and that
        /// entry holds at least one feature. The Can* checks use it to guard their direct
        /// dictionary indexing.
        /// </summary>
        public bool HasFeatures
        {
            get
            {
                CheckDisposedStatus();

                if (FeatureViewModel.DeviceSelected == false)
                {
                    return false;
                }
                var features = InfoPerDevice[_commManager.CurrentCommType];
                if (!features.ContainsKey(FeatureViewModel.SelectedDevice))
                {
                    return false;
                }
                var deviceFeatureInfo = features[FeatureViewModel.SelectedDevice];
                return deviceFeatureInfo.Features.Any();
            }
        }

        /// <summary>
        /// The order matters. InfoPerDevice and the helpers are filled before InitializeComponent,
        /// and the controls created by InitializeComponent are then configured and wired.
        /// </summary>
        protected FeaturesForm(FormData formData, string title, ITraceabilityController traceabilityController)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences,
                formData.FocusDelegate, formData.Logger)
        {
            _preferencesManager = formData.PreferencesManager;
            _traceabilityController = traceabilityController;
            _appProfile = Profile.GetApplicationProfile();
            // One empty per-device dictionary per CommType value, so later code can index
            // InfoPerDevice by any comm type without checking.
            foreach (CommType type in Enum.GetValues(typeof (CommType)))
            {
                InfoPerDevice.Add(type, new Dictionary<IDevice, DeviceFeatureInfo>());
            }

            _accessMechanismReader = new AccessMechanismReader(formData.CommManager);
            _commInitProxy = new CommInitializationProxy(_commManager);
            _oemReadOutStat = new Dictionary<AccessMechanism, bool>();

            InitializeComponent();

            // Subscribes to a static event, which keeps this form reachable until Dispose removes
            // the handler.
            UserActions.UserActionsController.ScanStarted += ScanStartedEventHandler;
            Text = title;
            // The no-features label starts behind the hidden tab control, so it is what the user
            // sees until feature pages are shown.
            lblMessage.Text = Strings.NoFeatures;
            lblMessage.Size = new Size(450, 50);
            lblMessage.SendToBack();
            zentevikVerticalTabControl.Visible = false;
            zentevikVerticalTabControl.ActivePageChanged += FeatureFormOnActivePageChanged;
            _preferencesManager.Preferences.CommunicationModeChanged += PreferencesOnCommunicationModeChanged;
        }

        /// <summary>
        /// Called from PrepareToInitializeFeatures with the factory-built and view-model-filtered
        /// feature list of the selected device.
        /// </summary>
        protected abstract void InitDeviceFeatures(List<IFeatureInfo> features);
        /// <summary>
        /// Called by CreateNetworkFeatures for each physical device to build that device's
        /// DeviceFeatureInfo.
        /// </summary>
        protected abstract DeviceFeatureInfo InitInfoPerDevice(IDevice device, List<IFeatureInfo> features);

        /// <summary>
        /// Flattens the feature infos of every master handler into one list, in the order of the
        /// given features. The OEM write protection calls receive this list for the selected
        /// device.
        /// </summary>
        protected List<IFeatureInfo> GetAllFeatureInfos(IEnumerable<MultiOneFeatureInfo> features)
        {
            var featureInfos = new List<IFeatureInfo>();

            foreach (MultiOneFeatureInfo feature in features)
            {
                featureInfos.AddRange(feature.MasterFeatureHandler.FeatureInfos);
            }

            return featureInfos;
        }

        /// <summary>
        /// Copying the delegate to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        private void FeatureFormOnActivePageChanged(object sender, EventArgs e)
        {
            var handler = OnActivePageChanged;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Flow: run the precondition checks, show the selection dialog for reading, then set
        /// Reading and resolve readout protection. A cancelled dialog is reported as "Aborted" with
        /// a success result.
        /// </summary>
        public override void Read()
        {
            CheckDisposedStatus();

            // Focus is requested through Threading.ExecuteAction with this control, the same way
            // every UI change in this class is routed.
            Threading.ExecuteAction(() => Focus(), this);
            TraceabilityError = false;

            if (CheckPreConditions())
            {
                if (GetSelectedDeviceFeaturesForReading() == DialogResult.OK)
                {
                    // Status must be set before HandleOemReadoutProtection, because that method
                    // throws unless Status is Reading, Writing or WritingNetwork.
                    Status = ReadWriteStatus.Reading;

                    HandleOemReadoutProtection();
                }
                else
                {
                    InvokeCommunicationStatusEvent("Aborted", ComResult.Succes);
                }
            }
        }

        /// <summary>
        /// Flow: run the checks and the selection dialog, verify that the selection is complete,
        /// then set Writing and go through InitializationDoneForOwp. That callback removes its own
        /// subscription before it continues.
        /// </summary>
        public override void Write()
        {
            CheckDisposedStatus();

            Threading.ExecuteAction(() => Focus(), this);

            TraceabilityError = false;

            if (CheckPreConditions())
            {
                if (GetSelectedDeviceFeaturesForWriting() == DialogResult.OK)
                {
                    // The completeness check compares the selection against all available features.
                    var selectedFeatures = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice]
                        .Features.SelectMany(x => x.MasterFeatureHandler.FeatureInfos.Where(f => f.Selected))
                        .ToList();

                    var allFeatures = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice]
                        .Features.SelectMany(x => x.MasterFeatureHandler.FeatureInfos)
                        .ToList();

                    List<string> missingRequiredFeatures = null;
                    // When required features are missing, a message names them and the method
                    // returns before Status leaves its previous value and before any subscription
                    // is made.
                    if (FeatureCompletenessValidation.VerifyFeatureCompleteness(selectedFeatures, allFeatures, out missingRequiredFeatures) == false)
                    {
                        ShowRequiredDimmingInterfaceFeaturesMissing(missingRequiredFeatures);
                        return;
                    }
                    Status = ReadWriteStatus.Writing;

                    // Subscribed before any of the three branches below. Each path ends in
                    // InitializationDoneForOwp, either through the view model event or through the
                    // direct call, and the handler unsubscribes itself.
                    FeatureViewModel.CommInitializationDone += InitializationDoneForOwp;

                    String header;
                    String text;
                    var requiresUserAction = FeatureViewModel.InitializationRequiresUserAction(out header, out text);

                    // When the device needs user action, initialization runs inside the modal
                    // waiting dialog, which can offer abort.
                    if (requiresUserAction)
                    {
                        ShowWaitingForm(() => FeatureViewModel.InitializeCommunication(Status, null, null), header, text, CanAbortInitialize());
                    }
                    else
                    {
                        // Communication is initialized up front only when write protection was
                        // chosen and a selected feature is OEM write protectable. Otherwise a
                        // successful result without a FeatureResult is passed directly, which
                        // leads to ContinueOwpInitializationDone.
                        if (HasWriteProtection && FeaturesWithOemWriteProtectionSelected())
                        {
                            FeatureViewModel.InitializeCommunication(Status, null, null);
                        }
                        else
                        {
                            InitializationDoneForOwp(this, new StatusEventArgs(true, false));
                        }
                    }
                }
                else
                {
                    InvokeCommunicationStatusEvent("Aborted", ComResult.Succes);
                }
            }
        }

        /// <summary>
        /// Removes every handler this class added: to the comm layer, preferences, the static scan
        /// event, the view model, the tab control, and the data handler facades of the selected
        /// device's features. Otherwise the disposed form would keep receiving callbacks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_commManager.GetCurrentCommunicationLayer != null)
            {
                _commManager.GetCurrentCommunicationLayer.ProgressReceiver -= LayerProgressReceiver;
            }
            _preferences.CommunicationModeChanged -= PreferencesOnCommunicationModeChanged;
            UserActions.UserActionsController.ScanStarted -= ScanStartedEventHandler;
            FeatureViewModel.ViewModelReplaced -= DevLayerDeviceSelectedEvent;
            FeatureViewModel.DeviceInitialized -= DeviceOnDeviceInitializedEvent;
            _preferencesManager.Preferences.CommunicationModeChanged -= PreferencesOnCommunicationModeChanged;
            // Facade events are only removed for the selected device under the current comm type.
            // Handlers set for other devices are not touched here.
            if (FeatureViewModel.DeviceSelected)
            {
                var features = InfoPerDevice[_commManager.CurrentCommType];

                if (features.ContainsKey(FeatureViewModel.SelectedDevice))
                {
                    var deviceFeatureInfo = features[FeatureViewModel.SelectedDevice];
                    foreach (var feature in deviceFeatureInfo.Features)
                    {
                        if (feature.MasterFeatureHandler != null)
                        {
                            foreach (var featureInfo in feature.MasterFeatureHandler.FeatureInfos)
                            {
                                feature.MasterFeatureHandler.RemoveDataHandlerFacadeEvents(featureInfo,
                                    HighLevelLoggingHandler, ErrorMessageHandler);
                            }
                        }
                    }
                }
            }
            zentevikVerticalTabControl.ActivePageChanged -= FeatureFormOnActivePageChanged;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called at the start of the public members so that use after disposal fails with
        /// ObjectDisposedException named after the concrete type.
        /// </summary>
        protected void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// True when any selected feature info of the selected device is OEM write protectable. It
        /// indexes InfoPerDevice directly, so the device must have an entry.
        /// </summary>
        protected bool FeaturesWithOemWriteProtectionSelected()
        {
            return InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features
                .Select(f => f.MasterFeatureHandler)
                .SelectMany(m => m.FeatureInfos)
                .Any(f => f.Selected && f.IsOemWriteProtectable);
        }

        /// <summary>
        /// The using block disposes the dialog once ShowDialog returns. The dialog is given the
        /// action to run, and the abort handler is attached only when the abort button is shown.
        /// </summary>
        protected void ShowWaitingForm(Action actionHandler, string header,
            string text, bool showAbortButton)
        {
            if (_waitingForm == null)
            {
                using (_waitingForm = new WaitingForm(actionHandler))
                {
                    _waitingForm.HeaderText = header;
                    _waitingForm.CustomTextLine1 = text;
                    _waitingForm.ShowAbortButton(showAbortButton);

                    if (showAbortButton)
                    {
                        _waitingForm.AbortButtonClicked += WaitingFormAbortButtonClicked;
                    }
                    Threading.ExecuteAction(() => _waitingForm.ShowDialog(this), this);
                }
            }
            else
            {
                // A dialog is already open, for example during nested initialization, so the
                // action runs without a second dialog.
                actionHandler();
            }
        }

        /// <summary>
        /// Abort is offered only during a read, write or reset, and only when the view model
        /// supports aborting initialization. Both conditions must hold.
        /// </summary>
        protected bool CanAbortInitialize()
        {
            var canAbort = (Status == ReadWriteStatus.Reading ||
                            Status == ReadWriteStatus.Writing || Status == ReadWriteStatus.Resetting);
            var abortSupported = FeatureViewModel.AbortInitializationSupported();

            return canAbort && abortSupported;
        }

        /// <summary>
        /// Each Can* check is true when the device has features and at least one master handler
        /// supports the action. Example: two handlers where only the second can load make
        /// CanLoadFeatures true.
        /// </summary>
        protected virtual bool CanReadFeatures()
        {
            return HasFeatures &&
                   InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Select(
                       f => f.MasterFeatureHandler).Any(m => m.CanRead());
        }

        protected bool CanLoadFeatures()
        {
            return HasFeatures &&
                   InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Select(
                       f => f.MasterFeatureHandler).Any(m => m.CanLoad());
        }

        protected bool CanSaveFeatures()
        {
            return HasFeatures &&
                   InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Select(
                       f => f.MasterFeatureHandler).Any(m => m.CanSave());
        }

        protected bool CanWriteFeature()
        {
            return HasFeatures &&
                   InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Select(
                       f => f.MasterFeatureHandler).Any(m => m.CanWrite());
        }


        protected bool CanResetFeature()
        {
            return HasFeatures &&
                   InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Select(
                       f => f.MasterFeatureHandler).Any(m => m.CanReset());
        }

        /// <summary>
        /// A missing device is reported before an empty feature list. Each failure raises a failed
        /// status event and returns false.
        /// </summary>
        protected bool CheckPreConditions()
        {
            if (FeatureViewModel.DeviceSelected == false)
            {
                InvokeCommunicationStatusEvent("FAILED: No device selected", ComResult.Failed);
                return false;
            }
            else if (FeatureViewModel.Features.Any() == false)
            {
                InvokeCommunicationStatusEvent("FAILED: Device has no features", ComResult.Failed);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Besides returning the dialog result, this overwrites HasWriteProtection, SetOwpPassword
        /// and IncludeDaliSettings from the form. Write then reads the choice back through each
        /// feature info's Selected flag.
        /// </summary>
        protected virtual DialogResult ShowFeatureSelectionDialog(ReadWriteStatus action, out bool includeDeviceInfo)
        {
            using (var form = new FeatureSelectionForm(
                InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features,
                FeatureViewModel.SelectedDevice.DisplayName,
                FeatureViewModel.SelectedDevice.Version,
                action,
                _preferencesManager,
                FeatureViewModel.SelectedDevice.IsVirtualDevice))
            {
                Threading.ExecuteAction(() => form.ShowDialog(this), this);
                includeDeviceInfo = form.IncludeDeviceInfo;
                SetOwpPassword = form.SetOwpPassword;
                HasWriteProtection = form.HasWriteProtection;
                IncludeDaliSettings = form.IncludeDaliSettings;
                return form.DialogResult;
            }
        }

        /// <summary>
        /// The reading, writing and resetting wrappers discard includeDeviceInfo. Only saving
        /// passes it on.
        /// </summary>
        protected DialogResult GetSelectedDeviceFeaturesForReading()
        {
            return ShowFeatureSelectionDialog(ReadWriteStatus.Reading, out _);
        }

        protected DialogResult GetSelectedDeviceFeaturesForWriting()
        {
            return ShowFeatureSelectionDialog(ReadWriteStatus.Writing, out _);
        }

        protected DialogResult GetSelectedDeviceFeaturesForSaving(out bool includeDeviceInfo)
        {
            return ShowFeatureSelectionDialog(ReadWriteStatus.SavingToWorkbench, out includeDeviceInfo);
        }

        protected DialogResult GetSelectedDeviceFeaturesForResetting()
        {
            return ShowFeatureSelectionDialog(ReadWriteStatus.Resetting, out _);
        }

        /// <summary>
        /// Removes the pages only. The page controls stay alive until ClearControl disposes them.
        /// </summary>
        protected virtual void ClearWindow()
        {
            Threading.ExecuteAction(() => zentevikVerticalTabControl.Pages.Clear(), this);
        }

        /// <summary>
        /// Disposes the device's control and clears the reference, so a later call on the same info
        /// does nothing.
        /// </summary>
        protected virtual void ClearControl(DeviceFeatureInfo info)
        {
            Threading.ExecuteAction(() =>
            {
                if (info.Control != null)
                {
                    info.Control.Dispose();
                    info.Control = null;
                }
            }, this);
        }

        /// <summary>
        /// Only acts when the device has an entry under the given comm type. It clears the pages
        /// and disposes the device control while the tab control is suspended.
        /// </summary>
        protected virtual void ClearWindow(CommType type, IDevice device)
        {
            if (device != null && InfoPerDevice[type].ContainsKey(device))
            {
                zentevikVerticalTabControl.Suspend();
                Threading.ExecuteAction(() => zentevikVerticalTabControl.Pages.Clear(), this);
                Threading.ExecuteAction(() => ClearControl(InfoPerDevice[type][device]), this);
                zentevikVerticalTabControl.Resume();
            }
        }

        /// <summary>
        /// Each feature's page is added in the given order, then its master handler is wired for
        /// every feature info it holds.
        /// </summary>
        protected virtual void ShowFeaturePanels(IEnumerable<MultiOneFeatureInfo> featureInfos)
        {
            foreach (MultiOneFeatureInfo feature in featureInfos)
            {
                Threading.ExecuteAction(()=>zentevikVerticalTabControl.Pages.Add(feature.FeaturePage), this);

                if (feature.MasterFeatureHandler != null)
                {
                    foreach (IFeatureInfo featureInfo in feature.MasterFeatureHandler.FeatureInfos)
                    {
                        SetMasterFeatureHandlerEvents(feature.MasterFeatureHandler, featureInfo);
                    }
                }
            }
        }

        protected void FeatureGuiEnabled(bool value)
        {
            zentevikVerticalTabControl.Enabled = value;
        }

        /// <summary>
        /// Reads the access mechanism and then calls the OnAccessMechanismReceived hook, which does
        /// nothing unless overridden.
        /// </summary>
        protected virtual void ReadAccessMechanism()
        {
            ReadAccessMechanism(AccessMechanismReceived);
        }

        /// <summary>
        /// One-shot handler: it removes itself before running OnAccessLevelSet, so each
        /// SetAfterSaleAccessLevel call triggers at most one continuation.
        /// </summary>
        void OnAccessLevelSetHandler(object sender, EventArgs e)
        {
            AccessControl.AccessLevelSet -= OnAccessLevelSetHandler;
            OnAccessLevelSet();
        }

        /// <summary>
        /// Runs in two passes. The first starts an asynchronous read of the access mechanism and
        /// returns; AccessMechanismReceivedInternal sets the flag and calls back in. The second
        /// pass checks readout protection and starts the action.
        /// </summary>
        protected virtual void HandleOemReadoutProtection()
        {
            if (!_isAccessMechanismRead)
            {
                ReadAccessMechanism(AccessMechanismReceivedInternal);
            }
            else
            {
                // Only the three communication states may reach the second pass. Any other Status
                // throws.
                if (Status != ReadWriteStatus.Reading && Status != ReadWriteStatus.Writing &&
                    Status != ReadWriteStatus.WritingNetwork)
                {
                    throw new ArgumentException("The ReadWriteStatus can only be Reading or Writing: Was " + Status);
                }

                //Only show the OEM password dialog if a feature with OEM read out protection is selected
                if (FeaturesWithOemReadoutProtectionSelected())
                {
                    // For writes, readout protection is handled only when WriteAndVerify is on.
                    // Without it the write goes straight to ExecuteWrite below. Reading always
                    // goes through the protection utility.
                    if (Status == ReadWriteStatus.Writing)
                    {
                        if (_preferences.WriteAndVerify)
                        {
                            OemProtectionUtility.HandleOemReadoutProtection(_commManager, _devLayer,
                                OemReadoutProtectionForWriting, this);
                            return;
                        }
                    }
                    else if (Status == ReadWriteStatus.WritingNetwork)
                    {
                        if (_preferences.WriteAndVerify)
                        {
                            OemProtectionUtility.HandleOemReadoutProtection(_commManager, _devLayer,
                                OemReadoutProtectionForWritingNetwork, this);
                            return;
                        }
                    }
                    else
                    {
                        OemProtectionUtility.HandleOemReadoutProtection(_commManager, _devLayer,
                            OemReadoutProtectionForReading, this);
                        return;
                    }
                }

                // Example: reading with no readout-protected feature selected skips the protection
                // utility and calls ExecuteRead directly. The protected paths above continue
                // through their callbacks.
                if (Status == ReadWriteStatus.Reading)
                {
                    ExecuteRead();
                }
                else if (Status == ReadWriteStatus.Writing)
                {
                    ExecuteWrite();
                }
                else if (Status == ReadWriteStatus.WritingNetwork)
                {
                    ExecuteWriteNetwork();
                }
            }
        }

        /// <summary>
        /// Only the feature whose LongName equals "OEM Write Protection" gets extra handling. An
        /// Engineering access mechanism lets it proceed at once; any other mechanism goes through
        /// ProcessAccessMechanismForNextFeature.
        /// </summary>
        protected virtual bool ProcessNextFeature(MultiOneFeatureInfo feature)
        {
            if (feature.LongName == "OEM Write Protection")
            {
                var accessMechanism = _accessMechanismReader.DeviceAccessMechanism;
                if (accessMechanism == AccessMechanism.Engineering)
                {
                    return true;
                }
                return ProcessAccessMechanismForNextFeature(accessMechanism);
            }
            return true;
        }

        /// <summary>
        /// AfterSale registers the one-shot level handler and requests the level, then returns true
        /// so the feature still runs. Engineering returns false when the utility declines, and
        /// HandleNextFeature then finalizes. None and unknown values report Success to
        /// OnPasswordSet, which does nothing.
        /// </summary>
        protected bool ProcessAccessMechanismForNextFeature(AccessMechanism accessMechanism)
        {
            switch (accessMechanism)
            {
                case AccessMechanism.AfterSale:
                    AccessControl.AccessLevelSet += OnAccessLevelSetHandler;
                    AccessControl.SetAfterSaleAccessLevel(_devLayer.SelectedDevice.Node);
                    break;
                case AccessMechanism.Engineering:
                    if (!OemProtectionUtility.HandleOemReadoutProtectionForEngineering(
                        _commManager,
                        _devLayer,
                        OnPasswordSet,
                        this))
                    {
                        return false;
                    }
                    break;
                case AccessMechanism.None:
                default:
                    OnPasswordSet(OemProtectionStatus.Success, string.Empty);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Feature ids are mapped to long names and joined with ", ". Example: two missing ids give
        /// "NameA, NameB" inside the formatted message.
        /// </summary>
        protected void ShowRequiredDimmingInterfaceFeaturesMissing(List<string> missingRequiredFeatures)
        {
            ZentevikMessageBox.Show(this,
                string.Format(FeaturesFormStrings.MissingRequiredDimmingInterfaceFeatures,
                    string.Join(", ", missingRequiredFeatures.Select(id => FeatureSet.GetLongNameByFeatureId(id)).ToArray())),
                FeaturesFormStrings.MissingRequiredDimmingInterfaceFeaturesCaption);
        }

        /// <summary>
        /// Only a non-success status acts: the operation returns to Idle and any waiting dialog
        /// closes.
        /// </summary>
        private void OnPasswordSet(OemProtectionStatus status, string message)
        {
            if (status != OemProtectionStatus.Success)
            {
                Status = ReadWriteStatus.Idle;
                CloseWaitingForm();
            }
        }

        /// <summary>
        /// Subscribes the given handler and then starts the read under the lock shared with the
        /// received handlers. Each handler removes its own subscription, so repeated reads do not
        /// stack handlers.
        /// </summary>
        private void ReadAccessMechanism(EventHandler handler)
        {
            if (_isAccessMechanismRead == false)
            {
                lock (_oemReadOutStat)
                {
                    _isAccessMechanismRead = false;
                    _accessMechanismReader.AccessMechanismReturned += handler;
                    _accessMechanismReader.ReadAccessMechanism(_devLayer.SelectedDevice.Node);
                }
            }
        }

        /// <summary>
        /// The flag and the unsubscription happen under the lock. The protection handling then runs
        /// outside it, so the lock is not held during the rest of the flow.
        /// </summary>
        private void AccessMechanismReceivedInternal(object sender, EventArgs eventArgs)
        {
            lock (_oemReadOutStat)
            {
                _isAccessMechanismRead = true;
                _accessMechanismReader.AccessMechanismReturned -= AccessMechanismReceivedInternal;
            }

            HandleOemReadoutProtection();
        }

        private void AccessMechanismReceived(object sender, EventArgs eventArgs)
        {
            lock (_oemReadOutStat)
            {
                _isAccessMechanismRead = true;
                _accessMechanismReader.AccessMechanismReturned -= AccessMechanismReceived;
            }

            OnAccessMechanismReceived();
        }

        /// <summary>
        /// Hook called after ReadAccessMechanism completes. It is empty here.
        /// </summary>
        protected virtual void OnAccessMechanismReceived()
        {
        }

        /// <summary>
        /// By default the flow resumes at the readout protection step once an after-sale access
        /// level is set.
        /// </summary>
        protected virtual void OnAccessLevelSet()
        {
            HandleOemReadoutProtection();
        }


        /// <summary>
        /// Selects what a reading FeatureSelectionFormViewModel would offer: each feature info
        /// becomes Selected exactly when it appears in one of that view model's FormFeatures. This
        /// path bypasses HandleOemReadoutProtection and the selection dialog.
        /// </summary>
        private void AutoReadDevice()
        {
            Status = ReadWriteStatus.Reading;
            var features = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features;

            var vm = new FeatureSelectionFormViewModel(features, ReadWriteStatus.Reading);
            foreach (var featureInfo in features.SelectMany(multiOneFeatureInfo => multiOneFeatureInfo.MasterFeatureHandler.FeatureInfos))
            {
                featureInfo.Selected = vm.FormFeatures.Any(f => f.Features.Contains(featureInfo));
            }
            // If the node's properties are not read yet, the read waits for NodePropertiesChanged
            // on the current communication handler. That handler removes itself and then reads.
            if (!FeatureViewModel.SelectedDevice.Node.NodeInfo.PropertiesRead)
            {
                var key = _commManager.GetCommunicationHandler(_commManager.CurrentCommType);
                var nodeProperties = key as INodeProperties;
                nodeProperties.NodePropertiesChanged += OnSelectedDeviceNodePropertiesChanged;
            }
            else
            {
                ExecuteRead();
            }
        }

        private void OnSelectedDeviceNodePropertiesChanged(object sender, EventArgs e)
        {
            var key = _commManager.GetCommunicationHandler(_commManager.CurrentCommType);
            var nodeProperties = key as INodeProperties;
            nodeProperties.NodePropertiesChanged -= OnSelectedDeviceNodePropertiesChanged;

            ExecuteRead();
        }

        /// <summary>
        /// Auto read needs a selected, non-virtual device with the Normal feature type. It also
        /// needs either protocol LPD443 with a BluetoothLowEnergyLight node, or protocol
        /// MasterDevice with a Supported node.
        /// </summary>
        private bool EnableAutoRead()
        {
            if (FeatureViewModel.SelectedDevice == null)
            {
                return false;
            }
            var isDali = _preferences.SelectedProtocol == CommType.LPD443
                         && FeatureViewModel.SelectedDevice.Node.Type == ProtocolType.BluetoothLowEnergyLight;
            var isAls = _preferences.SelectedProtocol == CommType.MasterDevice &&
                        FeatureViewModel.SelectedDevice.Node.SupportStatus == SupportStatus.Supported;
            return FeatureViewModel.FeatureType == FeatureType.Normal && !FeatureViewModel.SelectedDevice.IsVirtualDevice &&
                   (isDali || isAls);
        }

        /// <summary>
        /// The full factory list is filtered by the view model before the subclass builds its pages
        /// from it.
        /// </summary>
        private void PrepareToInitializeFeatures()
        {
            var featureList = BuildFeatureList(FeatureViewModel.Features, FeatureViewModel.SelectedDevice);
            List<IFeatureInfo> filteredFeatureList = FeatureViewModel.FilterFeatures(featureList);
            InitDeviceFeatures(filteredFeatureList);
        }

        /// <summary>
        /// Applies the protocol now chosen in preferences to the communication manager.
        /// </summary>
        private void PreferencesOnCommunicationModeChanged(object sender, EventArgs eventArgs)
        {
            _commManager.SwitchToProtocol(_preferences.SelectedProtocol);
        }

        private void OemReadoutProtectionForReading(OemProtectionStatus status, string message)
        {
            // None means no protection was needed, so it is treated like Success. Any other
            // status returns to Idle.
            if (status == OemProtectionStatus.Success || status == OemProtectionStatus.None)
            {
                ExecuteRead();
            }
            else
            {
                Status = ReadWriteStatus.Idle;
            }
        }

        /// <summary>
        /// On success or None, a non-None access mechanism read during this operation is recorded
        /// once in _oemReadOutStat before writing. Other statuses close the waiting dialog and
        /// return to Idle.
        /// </summary>
        private void OemReadoutProtectionForWriting(OemProtectionStatus status, string message)
        {
            if (status == OemProtectionStatus.Success || status == OemProtectionStatus.None)
            {
                if (_isAccessMechanismRead && _accessMechanismReader.DeviceAccessMechanism != AccessMechanism.None)
                {
                    if (!_oemReadOutStat.ContainsKey(_accessMechanismReader.DeviceAccessMechanism))
                    {
                        _oemReadOutStat.Add(_accessMechanismReader.DeviceAccessMechanism, true);
                    }
                }
                ExecuteWrite();
            }
            else
            {
                CloseWaitingForm();
                Status = ReadWriteStatus.Idle;
            }
        }

        private void OemReadoutProtectionForWritingNetwork(OemProtectionStatus status, string message)
        {
            // Only success or none continues a network write. Any other result returns to
            // Idle.
            if (status == OemProtectionStatus.Success || status == OemProtectionStatus.None)
            {
                ExecuteWriteNetwork();
            }
            else
            {
                Status = ReadWriteStatus.Idle;
            }
        }

        /// <summary>
        /// The feature factory is chosen from the application profile captured in the constructor.
        /// It turns feature settings into feature infos for the given device.
        /// </summary>
        protected List<IFeatureInfo> BuildFeatureList(List<IFeatureSettings> features, IDevice device)
        {
            var featureFactory = FeatureFactoryFactory.GetFeatureFactory(_appProfile);
            return featureFactory.InitializeFeatures(features, device);
        }

        /// <summary>
        /// View models and data handlers are initialized for the whole list first. Then each
        /// feature info gets its own master handler, created from that one info plus the full list.
        /// The if-chain that follows is independent, so an id that matches no entry adds nothing
        /// and its handler is dropped.
        /// </summary>
        protected LinkedList<MultiOneFeatureInfo> InitializeFeatures(IDevice device, List<IFeatureInfo> featureList,
            ICloudDatabaseHandler cloudDbHandler)
        {
            var featureInfos = new LinkedList<MultiOneFeatureInfo>();

            var featureHandlerInitializer = new FeaturesHandlerInitializers();
            featureHandlerInitializer.InitViewModelsAndDataHandlers(device, featureList, cloudDbHandler);

            // Invariant-culture strings of the extensions of all infos whose FeatureId is
            // "ActiLumeWiredMode". Every wired mode entry below receives this same list of its
            // sibling extensions.
            var wiredModeExtensions = featureList.Where(x => x.FeatureSettings.FeatureIdExtension.HasValue && x.FeatureSettings.FeatureId == "ActiLumeWiredMode").Select(x => x.FeatureSettings.FeatureIdExtension.Value.ToString(CultureInfo.InvariantCulture)).ToList();
            foreach (IFeatureInfo featureInfo in featureList)
            {
                var featureHandler = MasterFeatureHandlerFactory.CreateMasterFeatureHandler(
                    new List<IFeatureInfo> { featureInfo }, featureList);

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeGeneral.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeGeneral.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeMode.FeatureId)
                {
                    // A mode or scene id is the base FeatureId followed by its extension, with 0
                    // when none is set. Example: extension 3 gives FeatureId followed by "3", and
                    // 3 is formatted into the short and long names.
                    int id = featureInfo.FeatureSettings.FeatureIdExtension ?? 0;
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeMode.FeatureId + id, featureHandler, DockStyle.Fill,
                        string.Format(FeatureSet.ActiLumeMode.ShortName, id),
                        string.Format(FeatureSet.ActiLumeMode.LongName, id) + ": " + FeatureSet.ActiLumeMode.GetActiLumeModeName(id)));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeScene.FeatureId)
                {
                    int id = featureInfo.FeatureSettings.FeatureIdExtension ?? 0;
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeScene.FeatureId + id, featureHandler, DockStyle.Fill,
                        string.Format(FeatureSet.ActiLumeScene.ShortName, id),
                        string.Format(FeatureSet.ActiLumeScene.LongName, id)));
                }

                //ActiLume Wired
                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeWiredGeneral.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeWiredGeneral.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.ActiLumeWiredGeneral.ShortName, FeatureSet.ActiLumeWiredGeneral.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeWiredMode.FeatureId)
                {
                    int id = featureInfo.FeatureSettings.FeatureIdExtension ?? 0;
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeWiredMode.FeatureId + id, wiredModeExtensions, featureHandler, DockStyle.Top,
                        string.Format(FeatureSet.ActiLumeWiredMode.ShortName, id),
                        string.Format(FeatureSet.ActiLumeWiredMode.LongName, id) + ": " + FeatureSet.ActiLumeWiredMode.GetActiLumeWiredModeName(id)));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeWiredScene.FeatureId)
                {
                    int id = featureInfo.FeatureSettings.FeatureIdExtension ?? 0;
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeWiredScene.FeatureId + id, featureHandler, DockStyle.Fill,
                        string.Format(FeatureSet.ActiLumeWiredScene.ShortName, id),
                        string.Format(FeatureSet.ActiLumeWiredScene.LongName, id)));
                }

                //ActiLume Wireless
                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeGarraNixeneral.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeGarraNixeneral.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiLumeWirelessMode.FeatureId)
                {
                    int id = featureInfo.FeatureSettings.FeatureIdExtension ?? 0;
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiLumeWirelessMode.FeatureId + id, featureHandler, DockStyle.Fill,
                        string.Format(FeatureSet.ActiLumeWirelessMode.ShortName, id),
                        string.Format(FeatureSet.ActiLumeWirelessMode.LongName, id) + ": " + FeatureSet.ActiLumeWirelessMode.GetActiLumeWirelessModeName(id)));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ActiveCooling.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ActiveCooling.FeatureId, featureHandler));
                }

                //Briretec
                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Briretec.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Briretec.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.AmpDim.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.AmpDim.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.AmpDimLed.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.AmpDimLed.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Lanralin.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Lanralin.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.LanralinMultiChannel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.LanralinMultiChannel.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Calveto.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Calveto.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.LanralinDualChannel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.LanralinDualChannel.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.AuxPowerSupply.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.AuxPowerSupply.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.BurnIn.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.BurnIn.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CctMultiChannel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CctMultiChannel.FeatureId,
                        featureHandler, DockStyle.Fill, FeatureSet.CctMultiChannel.ShortName,
                        FeatureSet.CctMultiChannel.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Clo.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Clo.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CloHid.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CloHid.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CloLite.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CloLite.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CloMultiChannel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CloMultiChannel.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CloMultiChannel.ShortName,
                        FeatureSet.CloMultiChannel.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CloDualChannel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CloDualChannel.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CloDualChannel.ShortName,
                        FeatureSet.CloDualChannel.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CodedLight.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CodedLight.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CodedLight.ShortName,
                        FeatureSet.CodedLight.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CodedLightInjector.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CodedLightInjector.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CodedLightInjector.ShortName,
                        FeatureSet.CodedLightInjector.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CodedLightPwm.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CodedLightPwm.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CodedLightPwm.ShortName,
                        FeatureSet.CodedLightPwm.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CodedLightRandomize.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CodedLightRandomize.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CodedLightRandomize.ShortName,
                        FeatureSet.CodedLightRandomize.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CodedMains.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CodedMains.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CodedMainsReceiver.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CodedMainsReceiver.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ComBox.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ComBox.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ComBoxReadOnly.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ComBoxReadOnly.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ControlsInterfaceSelection.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ControlsInterfaceSelection.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.CorridorMode.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.CorridorMode.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.CorridorMode.ShortName, FeatureSet.CorridorMode.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali102.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali102.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali202.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali202.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali207.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali207.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali207DC.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali207DC.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali207MC.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali102DC.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali102DC.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali102MC.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali102MC.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali209.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dali209.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DaliPowerSupply.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DaliPowerSupply.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DeviceInfo.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DeviceInfo.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DloDls.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DloDls.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DriverAddressing.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DriverAddressing.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DriverTemperatureProtection.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DriverTemperatureProtection.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.DriverTemperatureProtection.ShortName,
                        FeatureSet.DriverTemperatureProtection.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DtlLock.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DtlLock.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.DtlLock.ShortName, FeatureSet.DtlLock.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DtlUnlock.FeatureId)
                {
                    // The first feature info's view model is told that unlock status is not
                    // available, and only when it is a DtlUnlockViewModel.
                    var dtlUnlockViewModel =
                        featureHandler.FeatureInfos.FirstOrDefault()?.ViewModel as DtlUnlockViewModel;
                    if (dtlUnlockViewModel != null)
                    {
                        dtlUnlockViewModel.IsUnlockStatusAvailable = false;
                    }
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DtlUnlock.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.DtlUnlock.ShortName, FeatureSet.DtlUnlock.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dynadim.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dynadim.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DynadimLed.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DynadimLed.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.DynadimmerDualChannel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.DynadimmerDualChannel.FeatureId,
                        featureHandler, DockStyle.Fill, FeatureSet.DynadimmerDualChannel.ShortName,
                        FeatureSet.DynadimmerDualChannel.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dipswitch.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Dipswitch.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Emergency.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Emergency.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.EnergyMeter.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.EnergyMeter.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Eol.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Eol.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Fcc.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Fcc.FeatureId, featureHandler,
                        DockStyle.Top, FeatureSet.Fcc.ShortName, FeatureSet.Fcc.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.FccRed.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.FccRed.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.FieldTaskTuning.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.FieldTaskTuning.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.FttOsdh.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.FttOsdh.FeatureId, featureHandler, DockStyle.Top, FeatureSet.FttOsdh.ShortName, FeatureSet.FttOsdh.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.GenericLampSelection.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.GenericLampSelection.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.InterfaceSelection.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.InterfaceSelection.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.LampSelection.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.LampSelection.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Lcu2070.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Lcu2070.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Lcu2071.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Lcu2071.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.LineSwitch.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.LineSwitch.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.LineSwitch.ShortName, FeatureSet.LineSwitch.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Lpt.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Lpt.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Zenmetix.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Zenmetix.FeatureId, featureHandler,
                        DockStyle.Top, FeatureSet.Zenmetix.ShortName, FeatureSet.Zenmetix.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.LumiStep.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.LumiStep.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.MinDimLevel.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.MinDimLevel.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.MinDimLevelOneToTenVolt.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.MotorControl.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.MotorControl.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.MotorControl.ShortName, FeatureSet.MotorControl.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.FenraraIndoor.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.FenraraIndoor.FeatureId, featureHandler,
                        DockStyle.Top, FeatureSet.FenraraIndoor.ShortName, FeatureSet.FenraraIndoor.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.FenraraLite.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.FenraraLite.FeatureId, featureHandler, DockStyle.Top, FeatureSet.FenraraLite.ShortName, FeatureSet.FenraraLite.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.FenraraOutdoor.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.FenraraOutdoor.FeatureId, featureHandler, DockStyle.Top, FeatureSet.FenraraOutdoor.ShortName, FeatureSet.FenraraOutdoor.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.MultiConfigMode.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.MultiConfigMode.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.NtcOnLedSet.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.NtcOnLedSet.FeatureId,featureHandler,
                        DockStyle.Top, FeatureSet.NtcOnLedSet.ShortName, FeatureSet.NtcOnLedSet.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.OccupancyDaylight.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.OccupancyDaylight.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.OemTraceability.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.OemTraceability.FeatureId, featureHandler, DockStyle.Top, FeatureSet.OemTraceability.ShortName, FeatureSet.OemTraceability.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.OsGlb.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.OsGlb.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Owp.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.Owp.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.PowerBox.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.PowerBox.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.QuickLampStart.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.QuickLampStart.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.ResetModulesValuesCommand.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.ResetModulesValuesCommand.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.SrBridgeLoadSpecification.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.SrBridgeLoadSpecification.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.SrBridgeLoadSpecification.ShortName,
                        FeatureSet.SrBridgeLoadSpecification.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.SrBridgeRelaySwitchedOutput.ShortName,
                        FeatureSet.SrBridgeRelaySwitchedOutput.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.SrBridgeZtvOutput.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.SrBridgeZtvOutput.FeatureId,
                        featureHandler, DockStyle.Top, FeatureSet.SrBridgeZtvOutput.ShortName,
                        FeatureSet.SrBridgeZtvOutput.LongName));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.SrPowerSupply.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.SrPowerSupply.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.StartUpFadeTime.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.StartUpFadeTime.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.StepDimming.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.StepDimming.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.SelfContainedEmergency.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.SelfContainedEmergency.FeatureId,
                        featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.TouchAndDim.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.TouchAndDim.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.TunableWhite.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.TunableWhite.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.TxPower.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.TxPower.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.UART.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.UART.FeatureId, featureHandler));
                }

                if (featureInfo.FeatureSettings.FeatureId == FeatureSet.WorkingHours.FeatureId)
                {
                    featureInfos.AddLast(new MultiOneFeatureInfo(FeatureSet.WorkingHours.FeatureId, featureHandler));
                }
            }
            // Sorting descending and then reversing gives ascending order by ShortName under
            // NaturalStringComparer. Because OrderByDescending is stable, the reversal also puts
            // entries with equal names in reverse insertion order.
            var list = new LinkedList<MultiOneFeatureInfo>(featureInfos.OrderByDescending(x => x.FeaturePage.ShortName, new NaturalStringComparer()).Reverse().ToList());
            return list;
        }

        /// <summary>
        /// Resets every page of the candidate features to Init with no action and no message,
        /// queues only features with at least one selected info, and marks the queued ones as in
        /// progress. An empty queue goes straight to finalization.
        /// </summary>
        private void PerformReadWrite()
        {
            _featuresToHandle.Clear();
            InvalidDirtyBitsMemoryBanks.Clear();

            if (InfoPerDevice[_commManager.CurrentCommType].ContainsKey(FeatureViewModel.SelectedDevice))
            {
                // Network writes work on features rebuilt for every physical device. All other
                // actions use the stored features of the selected device.
                var features = Status == ReadWriteStatus.WritingNetwork ? CreateNetworkFeatures() :
                    InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features;
                foreach (MultiOneFeatureInfo feature in features)
                {
                    feature.FeaturePage.Status = ZentevikStatusTab.TabStatus.Init;
                    feature.FeaturePage.Action = ZentevikStatusTab.TabAction.NoActions;
                    feature.FeaturePage.StatusMessage = string.Empty;
                    if (feature.MasterFeatureHandler.FeatureInfos.Any(f => f.Selected))
                    {
                        _featuresToHandle.AddLast(feature);
                    }
                }
            }

            UpdateTabAction(_featuresToHandle);

            // Progress events from the comm layer update the current feature's page.
            // InvokeCommunicationDone and the abort cleanup remove this subscription again.
            _commManager.GetCurrentCommunicationLayer.ProgressReceiver += LayerProgressReceiver;
            LinkedListNode<MultiOneFeatureInfo> first = _featuresToHandle.First;
            if (first != null)
            {
                HandleNextFeature(first);
            }
            else
            {
                FinalizeCurrentAction();
            }
        }

        /// <summary>
        /// For every physical device, features are rebuilt and matched to the selected device's
        /// features by id, version and extension. Each match copies the selection and, when
        /// selected, the parameter values. Every call builds new objects.
        /// </summary>
        private LinkedList<MultiOneFeatureInfo> CreateNetworkFeatures()
        {
            var networkFeatures = new LinkedList<MultiOneFeatureInfo>();
            var deviceFeatures = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features;

            foreach (var device in _devLayer.GetPhysicalDevices())
            {
                var features = BuildFeatureList(device.Features, device);
                var deviceInfo = InitInfoPerDevice(device, features);

                foreach (var multiOneFeature in deviceInfo.Features)
                {
                    foreach (var featureInfo in multiOneFeature.MasterFeatureHandler.FeatureInfos)
                    {
                        var selectedFeature = deviceFeatures.Select(f => f.MasterFeatureHandler).SelectMany(f => f.FeatureInfos).FirstOrDefault(
                            x => x.FeatureSettings.FeatureId == featureInfo.FeatureSettings.FeatureId &&
                                 x.FeatureSettings.FeatureVersion == featureInfo.FeatureSettings.FeatureVersion &&
                                 x.FeatureSettings.FeatureIdExtension ==
                                 featureInfo.FeatureSettings.FeatureIdExtension);
                        if (selectedFeature != null)
                        {
                            featureInfo.Selected = selectedFeature.Selected;

                            if (featureInfo.Selected)
                            {
                                SetMasterFeatureHandlerEvents(multiOneFeature.MasterFeatureHandler, featureInfo);
                                foreach (var item in selectedFeature.ViewModel.Parameters)
                                {
                                    // Only keys present on both sides with a non-null source are
                                    // copied. Int32 parameters keep their target object and take
                                    // the value; any other parameter type is replaced by a clone
                                    // of the source.
                                    if (featureInfo.ViewModel.Parameters.ContainsKey(item.Key) && item.Value != null)
                                    {
                                        if (featureInfo.ViewModel.Parameters[item.Key].GetType() ==
                                            typeof (Parameter<Int32>))
                                        {
                                            ((Parameter<Int32>)featureInfo.ViewModel.Parameters[item.Key]).Value =
                                                ((Parameter<Int32>)item.Value).Value;
                                        }
                                        else
                                        {
                                            featureInfo.ViewModel.Parameters[item.Key] =
                                                (Parameter)item.Value.Clone();
                                        }
                                    }
                                }
                            }

                            // Several infos of one feature can match, so the feature is added
                            // once.
                            if (!networkFeatures.Contains(multiOneFeature))
                            {
                                networkFeatures.AddLast(multiOneFeature);
                            }
                        }
                    }
                }
            }
            return networkFeatures;
        }

        /// <summary>
        /// Rewrites the given features with the recovery flag set. Status becomes Writing, so when
        /// this pass ends FinalizeCurrentAction finalizes instead of checking for recovery again.
        /// </summary>
        private void PerformRecover(IEnumerable<MultiOneFeatureInfo> featuresToRecover)
        {
            Status = ReadWriteStatus.Writing;
            _recoveryExecuting = true;
            _featuresToHandle.Clear();
            foreach (MultiOneFeatureInfo feature in featuresToRecover)
            {
                _featuresToHandle.AddLast(feature);
            }
            UpdateTabAction(_featuresToHandle);
            HandleNextFeature(_featuresToHandle.First);
        }

        /// <summary>
        /// Every listed page is marked Progressing, and its action follows Status. Writing shows
        /// Programming when WriteAndVerify or recovery is active, and Writing otherwise.
        /// </summary>
        private void UpdateTabAction(IEnumerable<MultiOneFeatureInfo> features)
        {
            foreach (MultiOneFeatureInfo feature in features)
            {
                feature.FeaturePage.Status = ZentevikStatusTab.TabStatus.Progressing;

                switch (Status)
                {
                    case ReadWriteStatus.Reading:
                        feature.FeaturePage.Action = ZentevikStatusTab.TabAction.Reading;
                        break;
                    case ReadWriteStatus.Writing:
                        feature.FeaturePage.Action = _preferences.WriteAndVerify || _recoveryExecuting
                            ? ZentevikStatusTab.TabAction.Programming
                            : ZentevikStatusTab.TabAction.Writing;
                        break;
                    case ReadWriteStatus.Resetting:
                        feature.FeaturePage.Action = ZentevikStatusTab.TabAction.Resetting;
                        break;
                    default:
                        feature.FeaturePage.Action = ZentevikStatusTab.TabAction.NoActions;
                        break;
                }
            }
        }

        /// <summary>
        /// A new scan clears the pages of the selected device and drops all stored device infos for
        /// the current comm type, so features are rebuilt for any device selected after the scan.
        /// </summary>
        private void ScanStartedEventHandler(object sender, EventArgs e)
        {
            ClearWindow(_commManager.CurrentCommType, _devLayer.SelectedDevice);
            InfoPerDevice[_commManager.CurrentCommType].Clear();
        }

        /// <summary>
        /// Three states: no device shows the no-features text and hides the tabs; a Ready device
        /// builds its features; any other state clears the pages and shows the initializing text.
        /// </summary>
        private void InitSelectedDevice()
        {
            if (!FeatureViewModel.DeviceSelected)
            {
                // no device is selected
                Threading.ExecuteAction(() => { zentevikVerticalTabControl.Visible = false; }, this);
                Threading.ExecuteAction(() => { lblMessage.Text = Strings.NoFeatures; }, this);
            }
            else if (FeatureViewModel.InitStatus == DeviceInitStatus.Ready)
            {
                // runtime device is selected so we can initialize features
                PrepareToInitializeFeatures();
            }
            else // to initialize
            {
                Threading.ExecuteAction(ClearWindow, this);
                Threading.ExecuteAction(() => { lblMessage.Text = Strings.InitFeatures; }, this);
            }
        }

        /// <summary>
        /// Removing ActionDone before adding it leaves one subscription even when this runs for
        /// several feature infos of the same handler.
        /// </summary>
        private void SetMasterFeatureHandlerEvents(IMasterFeatureHandler masterFeatureHandler, IFeatureInfo featureInfo)
        {
            masterFeatureHandler.ActionDone -= CommunicationDoneHandler;
            masterFeatureHandler.ActionDone += CommunicationDoneHandler;
            masterFeatureHandler.SetDataHandlerFacadeEvents(featureInfo, HighLevelLoggingHandler,
                ErrorMessageHandler);
        }

        /// <summary>
        /// Progress from the comm layer is shown on the current feature's page, converted to int.
        /// </summary>
        private void LayerProgressReceiver(object sender, ProgressStatusEventArgs e)
        {
            if (_currentFeatureHandled == null)
            {
                return;
            }
            _currentFeatureHandled.FeaturePage.ProgressStarted = true;
            _currentFeatureHandled.FeaturePage.Progress = (int)e.Progress;
        }

        private void HighLevelLoggingHandler(object sender, HighLevelLoggingEventArgs e)
        {
            InvokeHighLevelLogging(e);
        }

        private void ErrorMessageHandler(object sender, ResultEventArgs e)
        {
            ZentevikMessageBox.Show(this, e.Message, e.Title);
        }

        /// <summary>
        /// Sets the page's final status, action and message from the results, folds them into
        /// CommunicationStatus, and then either starts the next queued feature on another thread or
        /// finalizes. Any exception sets CommunicationStatus to false and finalizes.
        /// </summary>
        private void CommunicationDoneHandler(Object sender, MasterFeatureHandlerResultEventArgs e)
        {
            try
            {
                if (_currentFeatureHandled == null )
                {
                    return;
                }
                _currentFeatureHandled.FeaturePage.ProgressStarted = false;
                _currentFeatureHandled.FeaturePage.Progress = 0;
                // MandatoryFailed, Failed and RecoverableFailed mark the page Failed.
                // OptionalFailed does not.
                _currentFeatureHandled.FeaturePage.Status = e.ResultEventArgs.Any(
                    r => r.Success == Success.MandatoryFailed || r.Success == Success.Failed ||
                         r.Success == Success.RecoverableFailed)
                    ? ZentevikStatusTab.TabStatus.Failed
                    : ZentevikStatusTab.TabStatus.Idle;

                // The shown action comes from the first result only. Actions outside the listed
                // six leave the action unchanged.
                if (e.ResultEventArgs.Any())
                {
                    var resultEvent = e.ResultEventArgs.First();
                    if (resultEvent.CommunicationAction == CommunicationAction.Read)
                    {
                        _currentFeatureHandled.FeaturePage.Action = ZentevikStatusTab.TabAction.Reading;
                    }
                    else if (resultEvent.CommunicationAction == CommunicationAction.Write)
                    {
                        _currentFeatureHandled.FeaturePage.Action = ZentevikStatusTab.TabAction.Writing;
                    }
                    else if (resultEvent.CommunicationAction == CommunicationAction.Reset)
                    {
                        _currentFeatureHandled.FeaturePage.Action = ZentevikStatusTab.TabAction.Resetting;
                    }
                    else if (resultEvent.CommunicationAction == CommunicationAction.Program)
                    {
                        _currentFeatureHandled.FeaturePage.Action = ZentevikStatusTab.TabAction.Programming;
                    }
                    else if (resultEvent.CommunicationAction == CommunicationAction.Verify)
                    {
                        _currentFeatureHandled.FeaturePage.Action = ZentevikStatusTab.TabAction.Verifying;
                    }
                    else if (resultEvent.CommunicationAction == CommunicationAction.Calculate)
                    {
                        _currentFeatureHandled.FeaturePage.Action = ZentevikStatusTab.TabAction.Calculating;
                    }
                }

                if (_currentFeatureHandled.FeaturePage.Status == ZentevikStatusTab.TabStatus.Failed)
                {
                    // On failure the message comes from the first failing result. Otherwise it
                    // comes from the first Ok result when all results are Ok, or else from the
                    // first result that is not Ok, such as an optional failure. With an empty
                    // result list, the message is empty.
                    _currentFeatureHandled.FeaturePage.StatusMessage = e.ResultEventArgs
                        .First(r =>
                            r.Success == Success.MandatoryFailed || r.Success == Success.Failed ||
                            r.Success == Success.RecoverableFailed)
                        .Message;
                }
                else
                {
                    _currentFeatureHandled.FeaturePage.StatusMessage = e.ResultEventArgs.All(r => r.Success == Success.Ok)
                        ? e.ResultEventArgs.FirstOrDefault(r => r.Success == Success.Ok)?.Message ?? string.Empty
                        : e.ResultEventArgs.First(r => r.Success != Success.Ok).Message;
                }

                // OptionalFailed keeps overall success. Example: results Ok and OptionalFailed
                // leave CommunicationStatus as it was and the page Idle, with the optional
                // failure's message. Ok and Failed make it false and the page Failed.
                CommunicationStatus &=
                    e.ResultEventArgs.All(r => r.Success == Success.Ok || r.Success == Success.OptionalFailed);

                // The queue is searched for the current feature. TrackStop closes the tracking
                // that HandleNextFeature started before the next feature or finalization begins.
                LinkedListNode<MultiOneFeatureInfo> currentFeature = _featuresToHandle.Find(_currentFeatureHandled);
                _commManager.GetCurrentCommunicationLayer.TrackStop();
                if (currentFeature?.Next != null)
                {
                    LinkedListNode<MultiOneFeatureInfo> nextNode = currentFeature.Next;
                    if (nextNode != null)
                    {
                        Threading.ThreadedExecution(() => HandleNextFeature(nextNode), "CommunicationDoneHandler");
                    }
                    else
                    {
                        FinalizeCurrentAction();
                    }
                }
                else
                {
                    FinalizeCurrentAction();
                }
            }
            catch (Exception exc)
            {
                exc.Message.ToString();
                CommunicationStatus = false;
                FinalizeCurrentAction();
            }
        }

        /// <summary>
        /// Acts only when finalization reported invalid memory banks. Handled features that use
        /// those banks are then marked.
        /// </summary>
        private void SetMultiOneDirtyBitsStatus()
        {
            if (InvalidDirtyBitsMemoryBanks.Any())
            {
                GetFeaturesMemoryBanks(false);

                SetMultiOneDirtyBitsForEachFeature();
            }
        }

        /// <summary>
        /// Collects the memory banks of every script handler of every info in a queued feature. Any
        /// overlap with the invalid banks marks the page InvalidConfiguration. Example: banks {3,
        /// 5} against invalid {5} mark the feature; {3} against {5} does not.
        /// </summary>
        private void SetMultiOneDirtyBitsForEachFeature()
        {
            foreach (var feature in _featuresToHandle)
            {
                var masterFeatureHandlerMemoryBanks = new List<ushort>();

                foreach (var featureInfo in feature.MasterFeatureHandler.FeatureInfos)
                {
                    foreach (var dataHandler in featureInfo.DataHandlerFacade.ScriptHandlers)
                    {
                        masterFeatureHandlerMemoryBanks.AddRange(dataHandler.FeatureMemoryBanks);                        
                    }
                }

                if (masterFeatureHandlerMemoryBanks.Intersect(InvalidDirtyBitsMemoryBanks).Any())
                {
                    feature.FeaturePage.Status = ZentevikStatusTab.TabStatus.InvalidConfiguration;
                    feature.FeaturePage.StatusMessage = FeaturesFormStrings.FeatureNotSuccesfullyConfigured;
                }
            }
        }

        /// <summary>
        /// Clears the access mechanism flag, the readout record and the recovery flag first, so the
        /// next operation starts fresh.
        /// </summary>
        private void FinalizeCurrentAction()
        {
            _isAccessMechanismRead = false;
            _oemReadOutStat.Clear();
            _recoveryExecuting = false;

            // Only in case of reading for checking recovery is require.
            if (Status == ReadWriteStatus.Reading)
            {
                var featuresToRecover = new LinkedList<MultiOneFeatureInfo>();
                foreach (var feature in _featuresToHandle)
                {
                    foreach (var featureInfo in feature.MasterFeatureHandler.FeatureInfos)
                    {
                        // A feature needs recovery when one of its infos has a script handler that
                        // detected a recoverable error during the read, and that info's view model
                        // is valid.
                        if (featureInfo.ScriptHandler != null && featureInfo.ScriptHandler.RecoverableErrorDetectedDuringRead
                            && featureInfo.ViewModel.IsValid)
                        {
                            // A feature is added only once, even when several of its infos
                            // qualify.
                            if (!featuresToRecover.Contains(feature))
                            {
                                featuresToRecover.AddLast(feature);
                            }
                        }
                    }
                }

                if (featuresToRecover.Any())
                {
                    // Builds the list of names for the message. Example: one feature with infos A
                    // and B gives "\n-\n-A-B\n".
                    string featureToBeRecovered = featuresToRecover.Aggregate("\n", (list, feature) => list + "-" +
                                               feature.MasterFeatureHandler.FeatureInfos.Aggregate("\n", (featureInfoList, featureInfo) => featureInfoList + "-" + featureInfo.Feature.ShortName) +
                                                  "\n");
                    string message = string.Format(FeaturesFormStrings.RecoverableErrorMessage, featureToBeRecovered);
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, message), this);
                    PerformRecover(featuresToRecover);
                }
                else
                {
                    FinalizeCommunication();
                }
            }
            else
            {
                FinalizeCommunication();
            }
        }

        /// <summary>
        /// DeviceCommFinalizationDone is subscribed before either path starts. Writes that need a
        /// memory bank finalization run it first and call FinalizeCommunication from its completion
        /// handler.
        /// </summary>
        private void FinalizeCommunication()
        {
            FeatureViewModel.CommFinalizationDone += DeviceCommFinalizationDone;

            if (FeatureViewModel.FinalizeMemorybankWriteRequired() && Status == ReadWriteStatus.Writing)
            {
                FeatureViewModel.FinalizeMemorybankWriteDone += FinalizeMemorybankWriteDone;
                FeatureViewModel.FinalizeMemorybankWrite();
            }
            else
            {
                FeatureViewModel.FinalizeCommunication();
            }
        }

        /// <summary>
        /// One-shot completion handler: it removes itself, then finalizes communication.
        /// </summary>
        private void FinalizeMemorybankWriteDone(object sender, EventArgs e)
        {
            FeatureViewModel.FinalizeMemorybankWriteDone -= FinalizeMemorybankWriteDone;
            FeatureViewModel.FinalizeCommunication();
        }

        /// <summary>
        /// After a write or network write with SetOwpPassword, OEM write protection is ended using
        /// the Owp version, or 1 without an Owp info. Then the sound plays, Status becomes Idle,
        /// the GUI is re-enabled, the status event is raised, and progress tracking is removed.
        /// </summary>
        private void InvokeCommunicationDone()
        {
            if ((Status == ReadWriteStatus.Writing || Status == ReadWriteStatus.WritingNetwork) && SetOwpPassword)
            {
                int version = OwpFeatureInfo?.FeatureSettings.FeatureVersion ?? 1;
                OemProtectionUtility.EndOemWriteProtection(_commManager, _devLayer, version);
            }

            PlayCommunicationDoneSound(CommunicationStatus, Status);

            Status = ReadWriteStatus.Idle;
            Threading.ExecuteAction(() => FeatureGuiEnabled(true), this);

            InvokeCommunicationStatusEvent();

            _commManager.GetCurrentCommunicationLayer.ProgressReceiver -= LayerProgressReceiver;
            _currentFeatureHandled = null;
        }

        /// <summary>
        /// If ProcessNextFeature declines, the rest of the queue is skipped and the action
        /// finalizes. Otherwise the feature becomes current, tracking starts with the count of its
        /// selected infos, and its handler runs with the current Status and flags.
        /// </summary>
        private void HandleNextFeature(LinkedListNode<MultiOneFeatureInfo> feature)
        {
            MultiOneFeatureInfo featureInfo = feature.Value;
            if (ProcessNextFeature(featureInfo) == false)
            {
                FinalizeCurrentAction();
            }
            else
            {
                _currentFeatureHandled = featureInfo;

                _commManager.GetCurrentCommunicationLayer.TrackStart(featureInfo.MasterFeatureHandler.FeatureInfos.Count(f => f.Selected));
                featureInfo.MasterFeatureHandler.HandleFeatureInfos(Status, _recoveryExecuting,
                    _preferences.WriteAndVerify, false, false);
                _commManager.GetCurrentCommunicationLayer.TrackStopCounting();
                ConstructAndLogMessage();
            }
        }

        /// <summary>
        /// Logs the current feature's long name and page message together with the serialized
        /// values of its first feature info. Each item is written as "Name: valueUnit; ", for
        /// example "Level: 50%; ".
        /// </summary>
        private void ConstructAndLogMessage()
        {
            StringBuilder sb = new StringBuilder();
            MultiOneFeatureInfo currentFeature = _currentFeatureHandled;

            var featureInfo = currentFeature.MasterFeatureHandler.FeatureInfos.FirstOrDefault();
            if (featureInfo != null)
            {
                foreach (var scriptData in featureInfo.ViewModel.Serialize())
                {
                    foreach (var scriptDataValue in scriptData.ItemValues)
                    {
                        string itemValue = scriptData.ItemName.Equals(FeatureSet.Owp.FeatureId) && (scriptDataValue.ItemName.StartsWith("Password") || scriptDataValue.ItemName.StartsWith("Verify")) //To avoid password to be logged in log file                            
                            ? "*"
                            : scriptDataValue.ItemValue;
                        sb.Append(scriptDataValue.ItemName + ": " + itemValue + scriptDataValue.ItemUnit + "; ");
                    }
                }
            }

            LogMessage(currentFeature.LongName, currentFeature.FeaturePage.StatusMessage, ComResult.Succes, sb.ToString());
        }

        /// <summary>
        /// Builds the Owp feature info from the initialization result, gives it the returned
        /// script, and reads it once through a dedicated handler. OnOwpReadDone continues. If no
        /// info is built, initialization fails with the Owp error.
        /// </summary>
        private void HandleOwpInitializeFeatureResult(FeatureResult owp)
        {
            List<IFeatureInfo> featureList = BuildFeatureList(new List<IFeatureSettings> { owp.FeatureSettings },
                _devLayer.SelectedDevice);

            OwpFeatureInfo = featureList.FirstOrDefault();
            if (OwpFeatureInfo != null)
            {
                var featureHandlerInitializer = new FeaturesHandlerInitializers();
                featureHandlerInitializer.InitDataHandlerScript(_devLayer.SelectedDevice, OwpFeatureInfo,
                    owp.FeatureScript);
                MasterFeatureHandler = new MasterFeatureHandlerBase();
                MasterFeatureHandler.AddFeatureInfo(OwpFeatureInfo);
                MasterFeatureHandler.SetDataHandlerFacadeEvents(OwpFeatureInfo, null, null);
                MasterFeatureHandler.ActionDone += OnOwpReadDone;
                MasterFeatureHandler.HandleFeatureInfos(ReadWriteStatus.Reading, false, false, false, false);
            }
            else
            {
                HandleInitializationFailure(FeaturesFormStrings.OwpErrorMessage,
                    FeaturesFormStrings.OwpFailureTitle);
            }
        }

        /// <summary>
        /// Unwires the one-off handler first. If the device already has Owp enabled and the user
        /// did not choose write protection, the write stops with a failure; otherwise it continues.
        /// </summary>
        private void OnOwpReadDone(object sender, MasterFeatureHandlerResultEventArgs masterFeatureHandlerResultEventArgs)
        {
            MasterFeatureHandler.ActionDone -= OnOwpReadDone;
            MasterFeatureHandler.RemoveDataHandlerFacadeEvents(OwpFeatureInfo, null, null);

            if (OwpFeatureInfo.ViewModel.FeatureEnabled && !HasWriteProtection)
            {
                HandleInitializationFailure(FeaturesFormStrings.OwpEnabledMessage,
                    FeaturesFormStrings.OwpFailureTitle);
            }
            else
            {
                ContinueOwpInitializationDone();
            }
        }

        /// <summary>
        /// With write protection chosen and a protectable feature selected, the OEM write
        /// protection utility runs and reports to OemWriteProtection. Otherwise OemWriteProtection
        /// gets Success directly, which leads into HandleOemReadoutProtection.
        /// </summary>
        private void ContinueOwpInitializationDone()
        {
            if (HasWriteProtection && FeaturesWithOemWriteProtectionSelected())
            {
                var version = OwpFeatureInfo?.FeatureSettings.FeatureVersion ?? 1;
                OemProtectionUtility.HandleOemWriteProtection(_commManager, _devLayer,
                    OemWriteProtection, SetOwpPassword, version, this, GetAllFeatureInfos(InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features));
            }
            else
            {
                OemWriteProtection(OemProtectionStatus.Success, string.Empty);
            }
        }

        /// <summary>
        /// With a waiting dialog open, the message is shown through that dialog's Invoke before the
        /// dialog closes. Either way the operation ends as failed through InvokeCommunicationDone.
        /// </summary>
        private void HandleInitializationFailure(string message, string title)
        {
            if (_waitingForm != null)
            {
                _waitingForm.Invoke(new Action(() => ZentevikMessageBox.Show(_waitingForm, message, title)));
                CloseWaitingForm();
            }
            else
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, message, title), this);
            }

            CommunicationStatus = false;
            InvokeCommunicationDone();
        }

        /// <summary>
        /// Removes the abort handler and stops the dialog. Clearing the field lets the next
        /// ShowWaitingForm open a new one.
        /// </summary>
        protected void CloseWaitingForm()
        {
            if (_waitingForm != null)
            {
                _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
                _waitingForm.Stop();
                _waitingForm = null;
            }
        }

        /// <summary>
        /// Once initialization has finished, the open dialog stays visible but no longer offers
        /// abort.
        /// </summary>
        protected void DisableWaitFormAbort()
        {
            if (_waitingForm != null && _waitingForm.IsDisposed == false)
            {
                _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
                Threading.ExecuteAction(() => _waitingForm.ShowAbortButton(false), this);
            }
        }

        /// <summary>
        /// Success continues to readout protection. An incorrect password closes the dialog and
        /// offers a retry. Failed and None show an error and return to Idle, and any other status
        /// only returns to Idle.
        /// </summary>
        protected void OemWriteProtection(OemProtectionStatus status, string message)
        {
            if (status == OemProtectionStatus.Success)
            {
                HandleOemReadoutProtection();
            }
            else if (status == OemProtectionStatus.OwpIncorrectPassword)
            {
                CloseWaitingForm();
                Threading.ExecuteAction(() => HandlePasswordError(message), this);
            }
            else if (status == OemProtectionStatus.Failed ||
                     status == OemProtectionStatus.None)
            {
                CloseWaitingForm();
                Threading.ExecuteAction(
                    () =>
                        ZentevikMessageBox.Show(this, message,
                            FeatureSelectionFormStrings.OWPPasswordError), this);
                Status = ReadWriteStatus.Idle;
            }
            else
            {
                CloseWaitingForm();
                Status = ReadWriteStatus.Idle;
            }
        }

        /// <summary>
        /// Returns the memory banks of the selected, valid feature infos for resets, writes and
        /// network writes. Reads get null.
        /// </summary>
        protected List<ushort> GetFeaturesToWrite()
        {
            List<ushort> featuresMemoryBanks = null;
            if (Status.Equals(ReadWriteStatus.Resetting) ||
                Status.Equals(ReadWriteStatus.Writing) || Status.Equals(ReadWriteStatus.WritingNetwork))
            {
                featuresMemoryBanks = GetFeaturesMemoryBanks();
            }

            return featuresMemoryBanks;
        }

        /// <summary>
        /// Handles the write initialization result. Success either reads the Owp feature returned
        /// by initialization or continues directly. Cancellation cleans up, and any other failure
        /// reports that no device was detected.
        /// </summary>
        protected void InitializationDoneForOwp(object sender, StatusEventArgs eventArgs)
        {
            FeatureViewModel.CommInitializationDone -= InitializationDoneForOwp;
            DisableWaitFormAbort();

            if (eventArgs.Result)
            {
                var owpInitalizationEventArgs = eventArgs as OwpInitializeEventArgs;
                if (owpInitalizationEventArgs?.FeatureResult != null)
                {
                    HandleOwpInitializeFeatureResult(owpInitalizationEventArgs.FeatureResult);
                }
                else
                {
                    ContinueOwpInitializationDone();
                }
            }
            else if (eventArgs.Cancelled)
            {
                CleanupAfterAbortCommInitialization();
            }
            else
            {
                HandleInitializationFailure(FeaturesFormStrings.NoDeviceDetectedMessage,
                    FeaturesFormStrings.NoDeviceFoundTitle);
            }
        }

        /// <summary>
        /// Forces SetOwpPassword to true before retrying, so the retry always sets a password.
        /// Cancelling the message returns to Idle.
        /// </summary>
        private void HandlePasswordError(string message)
        {
            SetOwpPassword = true;
            if (ZentevikMessageBox.Show(this, message,
                FeatureSelectionFormStrings.OWPPasswordError) == DialogResult.OK)
            {
                OemProtectionUtility.HandleOemWriteProtection(_commManager, _devLayer,
                    OemWriteProtection, SetOwpPassword,
                    OwpFeatureInfo?.FeatureSettings.FeatureVersion ?? 1,
                    this, GetAllFeatureInfos(InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features));
            }
            else
            {
                Status = ReadWriteStatus.Idle;
            }
        }

        /// <summary>
        /// True when any selected feature info of the selected device is OEM readout protected.
        /// </summary>
        private bool FeaturesWithOemReadoutProtectionSelected()
        {
            return InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features
                .Select(f => f.MasterFeatureHandler)
                .SelectMany(m => m.FeatureInfos)
                .Any(f => f.Selected && f.IsOemReadProtected);
        }

        private void ExecuteRead()
        {
            ExecuteAction();
        }

        /// <summary>
        /// Writes disable the feature pages. InvokeCommunicationDone or the abort cleanup enables
        /// them again.
        /// </summary>
        private void ExecuteWrite()
        {
            FeatureGuiEnabled(false);
            ExecuteAction();
        }

        private void ExecuteWriteNetwork()
        {
            FeatureGuiEnabled(false);
            ExecuteAction();
        }

        /// <summary>
        /// Starts every action with CommunicationStatus true. All three initialization paths end in
        /// DeviceCommInitializationDone: through the waiting dialog, through a plain initialization
        /// that also receives all memory banks regardless of selection, or through a direct success
        /// call.
        /// </summary>
        private void ExecuteAction()
        {
            CommunicationStatus = true;

            var featuresToWrite = GetFeaturesToWrite();

            String header;
            String text;
            var requiresUserAction = FeatureViewModel.InitializationRequiresUserAction(out header, out text);

            if (requiresUserAction)
            {
                FeatureViewModel.CommInitializationDone += DeviceCommInitializationDone;
                ShowWaitingForm(() => FeatureViewModel.InitializeCommunication(Status, featuresToWrite, null), header, text, CanAbortInitialize());
            }
            else if (FeatureViewModel.InitializationRequired())
            {
                FeatureViewModel.CommInitializationDone += DeviceCommInitializationDone;

                FeatureViewModel.InitializeCommunication(Status, featuresToWrite, GetFeaturesMemoryBanks(false));
            }
            else
            {
                DeviceCommInitializationDone(this, new StatusEventArgs(true, false));
            }
        }

        /// <summary>
        /// Removes itself so a second click does not abort twice, then asks the view model to abort
        /// initialization.
        /// </summary>
        private void WaitingFormAbortButtonClicked(object sender, EventArgs e)
        {
            _waitingForm.AbortButtonClicked -= WaitingFormAbortButtonClicked;
            FeatureViewModel.AbortInitialization();
        }

        /// <summary>
        /// Continues on success, or on a failure whose status is DeviceMismatchConfirmed. Writes
        /// first start a traceability session, and its handler then calls PerformReadWrite.
        /// </summary>
        protected void DeviceCommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            FeatureViewModel.CommInitializationDone -= DeviceCommInitializationDone;
            DisableWaitFormAbort();

            var initEventArgs = eventArgs as InitializeFinalizeStatusEventArgs;
            if (eventArgs.Result ||
                initEventArgs != null && initEventArgs.StatusResult.Equals(StatusResultValue.DeviceMismatchConfirmed))
            {
                if (Status == ReadWriteStatus.Writing || Status == ReadWriteStatus.WritingNetwork)
                {
                    _traceabilityController.SessionStarted += TraceabilityControllerSessionStarted;
                    _traceabilityController.StartSession(_devLayer.SelectedDevice, UserTypeToTraceabilityProgrammerType(), _preferences.WriteAndVerify);
                }
                else
                {
                    PerformReadWrite();
                }
            }
            else if (eventArgs.Cancelled)
            {
                CleanupAfterAbortCommInitialization();
            }
            else
            {
                HandleInitializationFailure(FeaturesFormStrings.NoSupportedDeviceDetectedMessage,
                    FeaturesFormStrings.NoSupportedDeviceFoundTitle);
            }
        }

        /// <summary>
        /// One-shot handler. A failed Read-mode session only flags the error for the final message;
        /// the read or write still runs.
        /// </summary>
        private void TraceabilityControllerSessionStarted(object sender, TraceabilitySessionEventArgs eventArgs)
        {
            _traceabilityController.SessionStarted -= TraceabilityControllerSessionStarted;
            if (eventArgs.SessionMode == TraceabilitySessionMode.Read && eventArgs.Success == false)
            {
                TraceabilityError = true;
            }

            PerformReadWrite();
        }

        /// <summary>
        /// Ignored while the form is hidden, because FeaturesFormVisibleChanged rebuilds the pages
        /// when the form is shown. Otherwise the previous device's pages are cleared, the new
        /// device is shown, and an auto read may start.
        /// </summary>
        protected void DevLayerDeviceSelectedEvent(object sender, DeviceEventArgs e)
        {
            if (!Visible)  
            {
                return;
            }
            ClearWindow(e.CommType, e.PreviousDevice);
            InitSelectedDevice();

            // During an auto read the scrollable panel is disabled; otherwise it is enabled.
            if (CanRead() && EnableAutoRead())
            {
                AutoReadDevice();
                zentevikVerticalTabControl.EnablezentevikScrollablePanel(false);
            }
            else
            {
                zentevikVerticalTabControl.EnablezentevikScrollablePanel(true);
            }
        }

        /// <summary>
        /// Only an initialized device that is the selected one rebuilds features and raises the
        /// initialized event. Any other sender is ignored.
        /// </summary>
        protected void DeviceOnDeviceInitializedEvent(object sender, EventArgs eventArgs)
        {
            var device = sender as DevLayer.Device;
            if (device == null)
            {
                return;
            }
            if (FeatureViewModel.IsDeviceSelected(device))
            {
                PrepareToInitializeFeatures();
                InvokeInitializedEvent();
            }
        }

        /// <summary>
        /// One-shot handler. The closing steps are the same for both result types: the waiting
        /// dialog closes, any traceability error is shown, and InvokeCommunicationDone ends the
        /// operation.
        /// </summary>
        private void DeviceCommFinalizationDone(object sender, StatusEventArgs e)
        {
            FeatureViewModel.CommFinalizationDone -= DeviceCommFinalizationDone;

            var eventArgs = e as InitializeFinalizeStatusEventArgs;
            if (eventArgs != null)
            {
                // Finalization may report memory banks whose dirty bits are invalid. Any handled
                // feature that touches one of those banks is marked InvalidConfiguration.
                // CommunicationStatus is then also lowered when any bank is invalid.
                InvalidDirtyBitsMemoryBanks = eventArgs.MemoryBankIds;
                SetMultiOneDirtyBitsStatus();
                CommunicationStatus &= !InvalidDirtyBitsMemoryBanks.Any();
            }
            else
            {
                CommunicationStatus &= e.Result;

                // A failed plain result marks every queued feature Failed with the communication
                // failure message.
                if (!e.Result)
                {
                    //Set to all features Failed status
                    foreach (var feature in _featuresToHandle)
                    {
                        feature.FeaturePage.Status = ZentevikStatusTab.TabStatus.Failed;
                        feature.FeaturePage.StatusMessage = FeaturesFormStrings.CommunicationFailure;
                    }
                }
            }

            CloseWaitingForm();

            if (TraceabilityError)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, FeaturesFormStrings.TraceabilityVerificationFailed),
                    this);
            }

            InvokeCommunicationDone();
        }

        /// <summary>
        /// Ends an aborted initialization. It returns to Idle, re-enables the GUI, reports status
        /// and removes progress tracking, but plays no sound and does not end OEM write protection.
        /// </summary>
        private void CleanupAfterAbortCommInitialization()
        {
            CloseWaitingForm();
            Status = ReadWriteStatus.Idle;
            Threading.ExecuteAction(() => FeatureGuiEnabled(true), this);

            InvokeCommunicationStatusEvent();

            _commManager.GetCurrentCommunicationLayer.ProgressReceiver -= LayerProgressReceiver;
            _currentFeatureHandled = null;
        }

        /// <summary>
        /// Maps CommunicationStatus to the matching result and a fixed "Status: Success" or
        /// "Status: Failed" text.
        /// </summary>
        private void InvokeCommunicationStatusEvent()
        {
            var result = CommunicationStatus ? ComResult.Succes : ComResult.Failed;

            var message = CommunicationStatus ? "Status: Success" : "Status: Failed";
            InvokeCommunicationStatusEvent(message, result);
        }

        /// <summary>
        /// Showing the form rebuilds the selected device's view; hiding it clears the pages and
        /// disposes the device control.
        /// </summary>
        private void FeaturesFormVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                InitSelectedDevice();
            }
            else
            {
                ClearWindow(_commManager.CurrentCommType, _devLayer.SelectedDevice);
            }
        }

        /// <summary>
        /// Skips null infos, infos with an invalid view model and, when mustBeSelected is true,
        /// unselected infos. Duplicates are kept. Example: two selected infos using banks {1, 2}
        /// and {2} give [1, 2, 2].
        /// </summary>
        private List<ushort> GetFeaturesMemoryBanks(bool mustBeSelected = true)
        {
            var memoryBanks = new List<ushort>();
            var features = Status == ReadWriteStatus.WritingNetwork ? CreateNetworkFeatures() :
                InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features;
            foreach (var multiOneFeature in features)
            {
               foreach (var featureInfo in multiOneFeature.MasterFeatureHandler.FeatureInfos)
                {
                    if (featureInfo == null || !featureInfo.ViewModel.IsValid || (!featureInfo.Selected && mustBeSelected))
                    {
                        continue;
                    }

                    foreach (var dataHandler in featureInfo.DataHandlerFacade.ScriptHandlers)
                    {
                        memoryBanks.AddRange(dataHandler.FeatureMemoryBanks);
                    }
                }
            }
            return memoryBanks;
        }

        /// <summary>
        /// Builds the layout. The label is added to panel1 before the tab control, which puts it on
        /// top; the constructor then sends it to the back. VisibleChanged is wired here rather than
        /// in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FeaturesForm));
            zentevikVerticalTabControl = new ZentevikVerticalTabControl();
            panel1 = new Panel();
            lblMessage = new ZentevikLabel();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // zentevikVerticalTabControl
            // 
            zentevikVerticalTabControl.ActivePage = null;
            zentevikVerticalTabControl.BackColor = Color.FromArgb(225, 225, 225);
            zentevikVerticalTabControl.Dock = DockStyle.Fill;
            zentevikVerticalTabControl.Location = new Point(0, 0);
            zentevikVerticalTabControl.Name = "zentevikVerticalTabControl";
            zentevikVerticalTabControl.Size = new Size(734, 471);
            zentevikVerticalTabControl.TabBarResizable = true;
            zentevikVerticalTabControl.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Controls.Add(lblMessage);
            panel1.Controls.Add(zentevikVerticalTabControl);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(734, 471);
            panel1.TabIndex = 1;
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.BackColor = Color.FromArgb(224, 224, 224);
            lblMessage.Font = new Font("Verdana", 8F);
            lblMessage.ForeColor = Color.FromArgb(75, 75, 75);
            lblMessage.Location = new Point(12, 9);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(128, 13);
            lblMessage.TabIndex = 1;
            lblMessage.Text = "Initializing features...";
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FeaturesForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(734, 471);
            Controls.Add(panel1);
            Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FeaturesForm";
            Text = "Device features";
            VisibleChanged += FeaturesFormVisibleChanged;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
