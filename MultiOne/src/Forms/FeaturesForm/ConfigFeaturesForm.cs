/*
 * Drives the device features tab. It decides which toolbar actions (read, write, network write,
 * reset, load and save) are allowed. It builds one tab page per feature plus an optional summary
 * page, and it moves feature data between the device view models and XML files. Per-device state
 * is cached in InfoPerDevice, keyed first by the current communication type and then by device,
 * and InitInfoPerDevice fills that cache before InitDeviceFeatures shows the pages. Writes and
 * resets first check the selection, then set Status and hand off to OEM write protection or
 * communication initialization, whose callbacks continue the work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureBriretecMin;
using FeatureControlsInterfaceSelection;
using FeatureDiagnostics.DiiA;
using FeatureDynadimmer;
using FeatureEol;
using FeatureFcc;
using FeatureFieldTaskTuning;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.FileHandler;
using FeatureGenerics.ViewModel;
using FeatureInterfaceSelection;
using FeatureLcu2070;
using FeatureLcu2071;
using FeatureLineSwitch;
using FeatureLpt;
using FeatureZenmetix;
using FeatureLumiStep;
using FeatureMinDimLevel;
using FeatureMinDimLevel1To10V;
using FeatureMotorControl;
using FeatureMultiConfigMode;
using FeatureOccupancyDaylight;
using FeatureOemTraceability;
using FeatureQuickLampStart;
using FeatureStartFadeUpTime;
using FeatureStepDimming;
using FeatureTouchAndDim;
using FeatureTunableWhite;
using FeatureTxPower;
using FeatureWorkingHours;
using FileHandler.XML;
using FeaturesHandler;
using FeaturesHandler.FileHandler;
using FeaturesHandler.FeatureFactories;
using FeaturesHandler.MasterFeatureHandler;
using FeaturesHandler.ViewModel;
using Logging;
using MultiOne.Forms.Summary;
using MultiOne.Forms.Summary.Views;
using LordeMex;
using static LordeMex.ZentevikVerticalTabControl;
using Utility;
using Traceability;
using SecurityInterface;
using FeatureDynadimmerDualChannel;
using FeatureDali209;
using MultiOne.Privileges;

namespace MultiOne.Forms.FeaturesForm
{
    /// <summary>
    /// Configuration variant of the features form. It builds a ConfigurationDeviceViewModel over
    /// the device layer and works through base members such as InfoPerDevice, Status, _commManager
    /// and _devLayer.
    /// </summary>
    internal class ConfigFeaturesForm : FeaturesForm
    {
        #region Fields

        /// <summary>
        /// Passed to InitializeFeatures when a device's feature infos are first built in
        /// InitInfoPerDevice.
        /// </summary>
        private readonly ICloudDatabaseHandler _cloudDbHandler;
        /// <summary>
        /// Supplies the privileges passed to CreateFeatureView when a feature tab becomes active.
        /// </summary>
        private readonly PrivilegesController _privilegesController;
        /// <summary>
        /// Used here only to put the log location into the text of the summary error page.
        /// </summary>
        private readonly ILogging _errorLog;
        /// <summary>
        /// Read once in the constructor. Open uses it to pick the feature factory that describes
        /// file features the device did not match.
        /// </summary>
        private readonly ApplicationProfile _appProfile;
        /// <summary>
        /// Supplies the DALI settings written next to the feature file when IncludeDaliSettings is
        /// on and the device is not virtual.
        /// </summary>
        private readonly FeaturesFormDaliSettingsController _daliSettingsController;
        /// <summary>
        /// Filled by the OEM protection password dialog in Save and then converted into the saved
        /// file's OemWriteProtection password.
        /// </summary>
        private byte[] _owpPassword;
        /// <summary>
        /// Set by SaveToFile on every call. When it is true, or when no path is stored yet, Save
        /// shows the save dialog instead of reusing _savePath.
        /// </summary>
        private bool _saveAs = true;
        /// <summary>
        /// Path chosen in the last save dialog. Later saves without save-as write straight to it
        /// without asking.
        /// </summary>
        private string _savePath = string.Empty;
        /// <summary>
        /// Receives the file's FeatureVersion when a MinDimLevelOneToTenVolt entry fails to load in
        /// Open.
        /// </summary>
        private int _ver = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// Hooks the view model's replacement and initialization events before any device work
        /// starts, so those changes reach the form. Tab switches are routed through
        /// OnActivePageChanged to DeviceFeaturesOnActivePageChanged.
        /// </summary>
        internal ConfigFeaturesForm(FormData formData, ICloudDatabaseHandler cloudDbHandler, PrivilegesController privilegesController, ILogging errorLog, ITraceabilityController traceabilityController, FeaturesFormDaliSettingsController daliSettingsController)
            : base(formData, Strings.DeviceFeaturesTabName, traceabilityController)
        {
            _cloudDbHandler = cloudDbHandler;
            _privilegesController = privilegesController;
            _errorLog = errorLog;
            _daliSettingsController = daliSettingsController;
            FeatureViewModel = new ConfigurationDeviceViewModel(formData.DeviceLayer);
            FeatureViewModel.ViewModelReplaced += DevLayerDeviceSelectedEvent;
            FeatureViewModel.DeviceInitialized += DeviceOnDeviceInitializedEvent;
            _appProfile = Profile.GetApplicationProfile();
            OnActivePageChanged = DeviceFeaturesOnActivePageChanged;
        }

        #endregion

        #region Base methods overriding
        /// <summary>
        /// Reading needs an idle, initialized form with a selected device that has features, and a
        /// communication handler that can reach the device's node. The device must also be real, or
        /// the virtual device properties must allow reading. Because &amp;&amp; binds tighter than
        /// ||, the last clause is true for a non-null, non-virtual device, or otherwise equals
        /// CanReadFeatures from the virtual device properties of the selected protocol.
        /// </summary>
        public override bool CanRead()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle() &&
                   CanReadFeatures() &&
                    FeatureViewModel.Features.Any() &&
                    _commManager.GetCurrentCommunicationLayer.GetCommunicationHandler().CanCommunicateWithNetworkNode(_devLayer.SelectedDevice.Node) && 
                    (_devLayer.SelectedDevice != null && !_devLayer.SelectedDevice.IsVirtualDevice || _commManager.GetCommunicationHandler(_preferences.SelectedProtocol).GetVirtualDeviceProperties().CanReadFeatures);
        }

        /// <summary>
        /// Loading only needs the idle gate and CanLoadFeatures. The device and features checks
        /// come later in LoadFromFile, which says which one failed.
        /// </summary>
        public override bool CanLoad()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle() && CanLoadFeatures();
        }

        /// <summary>
        /// Same shape as CanLoad. SaveToFile repeats the device and features checks and explains a
        /// failure in a message box.
        /// </summary>
        public override bool CanSave()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle() && CanSaveFeatures();
        }

        /// <summary>
        /// Besides the idle gate, reset needs at least one feature on the selected device and
        /// CanResetFeature.
        /// </summary>
        public override bool CanReset()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle() && FeatureViewModel.Features.Any() && CanResetFeature();
        }

        /// <summary>
        /// Unlike CanRead, writing has no virtual device clause. It needs CanWriteFeature and a
        /// handler that can reach the selected device's node.
        /// </summary>
        public override bool CanWrite()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle() && FeatureViewModel.Features.Any() && CanWriteFeature() && _commManager.GetCurrentCommunicationLayer.GetCommunicationHandler().CanCommunicateWithNetworkNode(_devLayer.SelectedDevice.Node);
        }

        /// <summary>
        /// Network write is offered only when the selected device is one of the device layer's
        /// virtual devices, in addition to the usual idle, features and write checks.
        /// </summary>
        public override bool CanWriteNetwork()
        {
            CheckDisposedStatus();
            return IsNotInitializingAndDeviceSelectedAndIdle() && FeatureViewModel.Features.Any() && CanWriteFeature() && _devLayer.GetVirtualDevices().Contains(_devLayer.SelectedDevice);
        }

        /// <summary>
        /// Runs the preconditions, asks which features to write, and checks that the selection
        /// keeps the required dimming interface features. It then sets Status to Writing. The write
        /// itself continues in OemWriteProtection, which is called either by the OEM protection
        /// utility after its password handling or directly with Success when no protected feature
        /// is selected.
        /// </summary>
        public override void WriteNetwork()
        {
            CheckDisposedStatus();
            // Focus is requested through Threading.ExecuteAction with this form, the same way as
            // the other control calls in this class.
            Threading.ExecuteAction(() => Focus(), this);
            // Reset so that a traceability error from an earlier run is not carried into this
            // write.
            TraceabilityError = false;

            if (CheckPreConditions())
            {
                if (GetSelectedDeviceFeaturesForWriting() == DialogResult.OK)
                {
                    // Selected infos are flattened out of every master handler of the device's
                    // cached features. The second list holds all infos, so the completeness check
                    // can compare the selection against everything the device offers.
                    var selectedFeatures = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.SelectMany(x => x.MasterFeatureHandler.FeatureInfos.Where(f => f.Selected)).ToList();
                    var configurableFeatureInfos = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.SelectMany(x => x.MasterFeatureHandler.FeatureInfos).ToList();
                    List<string> missingDimmingInterfaces = null;

                    // Stops before Status changes, so the form stays Idle and the toolbar stays
                    // usable when required dimming interface features are missing.
                    if (!FeatureCompletenessValidation.VerifyFeatureCompleteness(selectedFeatures, configurableFeatureInfos, out missingDimmingInterfaces))
                    {
                        ShowRequiredDimmingInterfaceFeaturesMissing(missingDimmingInterfaces);
                        return;
                    }

                    // Set before the OEM handling so that every Can* check, which needs Idle,
                    // blocks other actions while the write is under way.
                    Status = ReadWriteStatus.Writing;

                    // Both conditions must hold: the device has write protection and at least one
                    // selected feature is OEM protected. Otherwise the protection handling is
                    // skipped.
                    if (HasWriteProtection && FeaturesWithOemWriteProtectionSelected())
                    {
                        OemProtectionUtility.HandleOemWriteProtection(_commManager,
                            _devLayer,
                            OemWriteProtection,
                            SetOwpPassword,
                            OwpFeatureInfo.FeatureSettings.FeatureVersion, this, GetAllFeatureInfos(InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features));
                    }
                    else
                    {
                        // Calling the continuation with Success and an empty message takes the
                        // same path the protection utility takes after a successful check.
                        OemWriteProtection(OemProtectionStatus.Success, string.Empty);
                    }
                }
                else
                {
                    // A cancelled feature dialog still raises a communication status event, with
                    // the text Aborted and the result Succes.
                    InvokeCommunicationStatusEvent("Aborted", ComResult.Succes);
                }
            }
        }

        /// <summary>
        /// Asks which features to reset, then disables the feature pages and sets Status to
        /// Resetting before any communication starts. Completion always goes through
        /// DeviceCommInitializationDone, either as the done event after initialization or as a
        /// direct call when no initialization is needed.
        /// </summary>
        public override void Reset()
        {
            CheckDisposedStatus();
            Threading.ExecuteAction(() => Focus(), this);
            TraceabilityError = false;

            if (CheckPreConditions())
            {
                if (GetSelectedDeviceFeaturesForResetting() == DialogResult.OK)
                {
                    Status = ReadWriteStatus.Resetting;
                    FeatureGuiEnabled(false);
                    CommunicationStatus = true;
                    string titel;
                    string message;
                    // Besides the flag, InitializationRequiresUserAction supplies the title and
                    // message used by the waiting form below.
                    var requiresUserAction = FeatureViewModel.InitializationRequiresUserAction(out titel, out message);

                    // Gathered once, before branching, so both initialization branches pass the
                    // same list to InitializeCommunication.
                    var featuresToWrite = GetFeaturesToWrite();

                    if (requiresUserAction)
                    {
                        // Subscribed before InitializeCommunication starts, so the done event
                        // cannot fire before the handler is attached.
                        FeatureViewModel.CommInitializationDone += DeviceCommInitializationDone;
                        // The waiting form runs the initialization while showing the title and
                        // message. CanAbortInitialize decides whether the user may cancel it.
                        ShowWaitingForm(() => FeatureViewModel.InitializeCommunication(Status, featuresToWrite, null), titel, message, CanAbortInitialize());
                    }
                    else if (FeatureViewModel.InitializationRequired())
                    {
                        FeatureViewModel.CommInitializationDone += DeviceCommInitializationDone;
                        FeatureViewModel.InitializeCommunication(Status, featuresToWrite, null);
                    }
                    else
                    {
                        // No initialization is needed, so the handler is called directly with
                        // StatusEventArgs(true, false) instead of waiting for an event.
                        DeviceCommInitializationDone(this, new StatusEventArgs(true, false));
                    }
                }
                else
                {
                    InvokeCommunicationStatusEvent("Aborted", ComResult.Succes);
                }
            }
        }

        /// <summary>
        /// A file is opened only when a device is selected and has features, because the file data
        /// is applied to that device's cached feature infos. Otherwise an info box names the failed
        /// condition.
        /// </summary>
        public override void LoadFromFile()
        {
            CheckDisposedStatus();
            if (FeatureViewModel.DeviceSelected)
            {
                if (FeatureViewModel.Features.Any())
                {
                    Open();
                }
                else
                {
                    ZentevikMessageBox.Show(this, "A feature data file can only be opened when the selected device has features.", "Info");
                }
            }
            else
            {
                ZentevikMessageBox.Show(this, "A feature data file can only be opened when a device is selected.", "Info");
            }
        }

        /// <summary>
        /// saveAs is stored before the guards, so the flag is updated even when a message box stops
        /// the save.
        /// </summary>
        public override void SaveToFile(bool saveAs)
        {
            CheckDisposedStatus();
            _saveAs = saveAs;
            if (FeatureViewModel.DeviceSelected)
            {
                if (FeatureViewModel.Features.Any())
                {
                    Save();
                }
                else
                {
                    ZentevikMessageBox.Show(this, "A feature data file can only be saved when the selected device has features.", "Info");
                }
            }
            else
            {
                ZentevikMessageBox.Show(this, "A feature data file can only be saved when a device is selected.", "Info");
            }
        }

        /// <summary>
        /// Clears the window, resets the shared exchange tags and builds or reuses the device's
        /// cached feature info. It then shows either the tabs and summary, or a message explaining
        /// why there are none. _isInitializing stays true for the whole run, so every Can* check
        /// returns false meanwhile.
        /// </summary>
        protected override void InitDeviceFeatures(List<IFeatureInfo> features)
        {
            Threading.ExecuteAction(ClearWindow, this);
            _isInitializing = true;

            // ExchangeTags is a static dictionary shared by all feature view models. Clearing it
            // first drops tags left by the previously shown device.
            FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Clear();
            var info = InitInfoPerDevice(FeatureViewModel.SelectedDevice, features);

            if (features.Any())
            {
                // The DTL lock tags are added only when a feature page's long name is exactly
                // Driver Temperature Limit Lock. The ContainsKey checks keep Add from throwing
                // when InitInfoPerDevice has already set the feature id key.
                if (info.Features.SingleOrDefault(x => x.LongName == "Driver Temperature Limit Lock") != null)
                {
                    if (!FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.FeatureId))
                    {
                        FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Add(FeatureSet.DtlLock.FeatureId, true);
                    }

                    if (!FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.Enabled))
                    {
                        FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Add(FeatureSet.DtlLock.Enabled, true);
                    }
                }

                // The tab control is made visible first, then the summary page is added, and then
                // ShowFeaturePanels runs with the feature list.
                Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = true, this);
                Threading.ExecuteAction(() => AddSummaryControl(info), this);
                Threading.ExecuteAction(() => ShowFeaturePanels(info.Features), this);
            }
            else
            {
                Threading.ExecuteAction(ClearWindow, this);
                Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = false, this);

                // A featureless device that supports the write protection error is marked
                // NotSupported in the network layout and labelled as unsupported. Any other
                // featureless device just shows the no-features text.
                if (FeatureViewModel.SelectedDevice != null && FeatureViewModel.SelectedDevice.DeviceProperties.SupportsWriteProtectionError)
                {
                    FeatureViewModel.SelectedDevice.Node.SupportStatus = NetworkLayout.SupportStatus.NotSupported;
                    Threading.ExecuteAction(() => lblMessage.Text = Strings.NotSupportedDevice, this);
                }
                else
                {
                    Threading.ExecuteAction(() => lblMessage.Text = Strings.NoFeatures, this);
                }
            }

            // Raised while the base still reports initializing, before _isInitializing is cleared
            // below.
            if (IsInitializing)
            {
                InvokeInitializedEvent();
            }

            _isInitializing = false;
        }

        /// <summary>
        /// Reuses the cached DeviceFeatureInfo for this device under the current communication type
        /// when it has features; otherwise InitializeFeatures builds new ones. Pages disposed since
        /// their last use are recreated, and a fresh SummaryPanel is built on every call. The
        /// result is written back to the cache, replacing any earlier entry.
        /// </summary>
        protected override DeviceFeatureInfo InitInfoPerDevice(IDevice device, List<IFeatureInfo> features)
        {
            var info = new DeviceFeatureInfo();

            // A cached entry with an empty feature list counts as no entry: info stays new and
            // gets its features built below.
            if (InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device) &&
                InfoPerDevice[_commManager.CurrentCommType][device].Features.Any())
            {
                info = InfoPerDevice[_commManager.CurrentCommType][device];
            }

            // Also covers a fresh DeviceFeatureInfo, whose Features may still be null.
            if (info.Features == null || !info.Features.Any())
            {
                Threading.ExecuteAction(() => info.Features = InitializeFeatures(device, features, _cloudDbHandler), this);
            }

            // Only the feature id tag is set here, based on the device's feature list.
            // SingleOrDefault throws if that list contains the DTL lock id more than once.
            if (features.SingleOrDefault(x => x.Feature.FeatureId == FeatureSet.DtlLock.FeatureId) != null)
            {
                if (!FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.FeatureId))
                {
                    FeatureGenerics.ViewModel.FeatureViewModel.ExchangeTags.Add(FeatureSet.DtlLock.FeatureId, true);
                }
            }

            // Cached infos can outlive their pages. A disposed page is recreated so its tab can be
            // shown again.
            foreach (var featureInfo in info.Features)
            {
                if (featureInfo.FeaturePage.IsDisposed)
                {
                    featureInfo.CreateFeaturePage();
                }
            }

            // A new summary panel replaces any earlier one each time, so the summary views are
            // bound to the current view models.
            Threading.ExecuteAction(() => info.Control = LoadSummaryPanel(), this);
            Threading.ExecuteAction(() => InitializeSummaryPanel(info.Control, info.Features), this);

            // Both branches leave the cache pointing at info. The split only keeps Add from
            // throwing on an existing key.
            if (!InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device))
            {
                InfoPerDevice[_commManager.CurrentCommType].Add(device, info);
            }
            else
            {
                InfoPerDevice[_commManager.CurrentCommType][device] = info;
            }

            return info;
        }



        /// <summary>
        /// Shared first gate of every Can* method: not mid-initialization, a device selected, and
        /// Status back at Idle.
        /// </summary>
        private bool IsNotInitializingAndDeviceSelectedAndIdle()
        {
            return !_isInitializing && FeatureViewModel.DeviceSelected && Status == ReadWriteStatus.Idle;
        }

        /// <summary>
        /// Fills a SummaryPanel in two passes over the device's features. The first pass adds a
        /// summary view for each feature id it knows. The second pass handles interface and control
        /// features, some of which nest inside the InterfaceSelection summary created by the first
        /// pass. View models with an Enabled setting are gathered into a disabled features view,
        /// which is disposed on any exception or whenever it is not added.
        /// </summary>
        private void InitializeSummaryPanel(Control control, LinkedList<MultiOneFeatureInfo> features)
        {
            SummaryPanel summaryPanel = (SummaryPanel)control;
            var disabledFeaturesView = new DisabledFeaturesSummary();
            InterfaceSelectionSummary interfaceSelectionSummary = null;
            ControlsInterfaceSelectionSummary controlsInterfaceSelectionSummary = null;

            try
            {
                // Only infos whose view model HasEnabled go into this view. The view later reports
                // through its own HasEnabled whether it has anything to show.
                foreach (var featureInfo in features.SelectMany(multiOneFeatureInfo => multiOneFeatureInfo.MasterFeatureHandler.FeatureInfos).Where(featureInfo => featureInfo.ViewModel.HasEnabled))
                {
                    disabledFeaturesView.Add(featureInfo.ViewModel);
                }
            }
            catch (Exception)
            {
                // The view has not been added to the panel yet, so it is disposed here before the
                // exception is rethrown.
                disabledFeaturesView.Dispose();
                throw;
            }

            try
            {
                foreach (var featureInfo in features)
                {
                    // Each check compares the page's UniqueId with one FeatureSet id, then casts
                    // that info's view model to the feature's own type. A view model of another
                    // type makes the cast throw, which disposes the disabled view and rethrows.
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.ActiveCooling.FeatureId)
                    {
                        var summaryView = new ActiveCoolingSummary((FeatureActiveCooling.ActiveCoolingViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.ActiveCooling.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Briretec.FeatureId)
                    {
                        // BriretecMin has no summary of its own. When the same master handler
                        // holds it, its view model goes into the Briretec summary; otherwise null
                        // is passed.
                        var briretecMinInfo = featureInfo.MasterFeatureHandler.GetFeatureInfo(FeatureSet.BriretecMin.FeatureId);
                        var summaryView = briretecMinInfo == null ? new BriretecSummary((FeatureBriretec.BriretecViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel, null) : new BriretecSummary((FeatureBriretec.BriretecViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel, (FeatureBriretecMin.BriretecMinViewModel)briretecMinInfo.ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Briretec.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Lanralin.FeatureId)
                    {
                        var summaryView = new LanralinSummary((FeatureLanralin.LanralinViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Lanralin.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.LanralinMultiChannel.FeatureId)
                    {
                        var summaryView = new LanralinMultiChannelSummary((FeatureLanralinMultiChannel.LanralinMultiChannelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.LanralinMultiChannel.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Calveto.FeatureId)
                    {
                        var summaryView = new CalvetoSummary((AlveRia.CALVETOViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Calveto.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.LanralinDualChannel.FeatureId)
                    {
                        var summaryView = new LanralinDualChannelSummary((FeatureLanralinDualChannel.LanralinDualChannelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.LanralinDualChannel.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.AuxPowerSupply.FeatureId)
                    {
                        var summaryView = new AuxPowerSupplySummary((FeatureAuxPowerSupply.AuxPowerSupplyViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.AuxPowerSupply.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.BurnIn.FeatureId)
                    {
                        var summaryView = new BurnInSummary((FeatureBurnIn.BurnInViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.BurnIn.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CctMultiChannel.FeatureId)
                    {
                        var summaryView = new CctMultiChannelSummary((FeatureCctMultiChannel.CctMultiChannelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CctMultiChannel.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Clo.FeatureId)
                    {
                        var summaryView = new CloLedSummary((FeatureClo.CLOViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Clo.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CloHid.FeatureId)
                    {
                        var summaryView = new CloHidSummary((FeatureClo.CloHidViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CloHid.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CloLite.FeatureId)
                    {
                        var summaryView = new CloLiteSummary((FeatureClo.CloLiteViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CloLite.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CloMultiChannel.FeatureId)
                    {
                        var summaryView = new CloMultiChannelSummary((FeatureCloMultiChannel.CloMultiChannelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CloMultiChannel.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CloDualChannel.FeatureId)
                    {
                        var summaryView = new CloDualChannelSummary((FeatureCloDualChannel.CloDualChannelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CloDualChannel.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CodedLight.FeatureId)
                    {
                        var summaryView = new CodedLightSummary((FeatureCodedLight.CodedLightViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CodedLight.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CodedLightInjector.FeatureId)
                    {
                        var summaryView = new CodedLightInjectorSummary((FeatureCodedLightInjector.CodedLightInjectorViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CodedLightInjector.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CorridorMode.FeatureId)
                    {
                        var summaryView = new CorridorSummary((FeatureCorridor.CorridorViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CorridorMode.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CodedMainsReceiver.FeatureId)
                    {
                        var summaryView = new CodedMainsReceiverSummary((FeatureCodedMainsReceiver.CodedMainsReceiverViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.CodedMainsReceiver.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali102.FeatureId)
                    {
                        var summaryView = new Dali102Summary((FeatureDali102.Dali102ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dali102.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali202.FeatureId)
                    {
                        var summaryView = new Dali202Summary((FeatureDali202.Dali202ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dali202.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali207.FeatureId)
                    {
                        var summaryView = new Dali207Summary((FeatureDali207.Dali207ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dali207.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali207DC.FeatureId)
                    {
                        var summaryView = new Dali207DCSummary((FeatureDali207DC.Dali207DCViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dali207DC.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali207MC.FeatureId)
                    {
                        // Dali207MC at FeatureVersion 3 uses Dali207MCSummary. Any other version
                        // gets Dali207MC4CSummary over the same view model type.
                        if (featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel.FeatureVersion == 3)
                        {
                            var summaryView = new Dali207MCSummary((FeatureDali207MC.Dali207MCViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            summaryPanel.AddSummaryItem(FeatureSet.Dali207MC.FeatureId, summaryView);
                        }
                        else
                        {
                            var summaryView = new Dali207MC4CSummary((FeatureDali207MC.Dali207MCViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            summaryPanel.AddSummaryItem(FeatureSet.Dali207MC.FeatureId, summaryView);
                        }
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali102DC.FeatureId)
                    {
                        var summaryView = new Dali102DCSummary((FeatureDali102DC.Dali102DCViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dali102DC.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali102MC.FeatureId)
                    {
                        // Same version split as Dali207MC: version 3 uses Dali102MCSummary, and
                        // every other version uses Dali102MC4CSummary.
                        if (featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel.FeatureVersion == 3)
                        {
                            var summaryView = new Dali102MCSummary((FeatureDali102MC.Dali102MCViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            summaryPanel.AddSummaryItem(FeatureSet.Dali102MC.FeatureId, summaryView);
                        }
                        else
                        {
                            var summaryView = new Dali102MC4CSummary((FeatureDali102MC.Dali102MCViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            summaryPanel.AddSummaryItem(FeatureSet.Dali102MC.FeatureId, summaryView);
                        }
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dali209.FeatureId)
                    {
                        var summaryView = new Dali209Summary((FeatureDali209.Dali209ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dali209.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DaliPowerSupply.FeatureId)
                    {
                        var summaryView = new DaliPowerSupplySummary((FeatureDaliPowerSupply.DaliPowerSupplyViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DaliPowerSupply.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DeviceInfo.FeatureId)
                    {
                        var summaryView = new DeviceInfoSummary((FeatureDeviceInfo.DeviceInfoViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DeviceInfo.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DloDls.FeatureId)
                    {
                        var summaryView = new DloDlsSummary((FeatureDloDls.DloDlsViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DloDls.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DriverAddressing.FeatureId)
                    {
                        var summaryView = new DriverAddressingSummary((FeatureDriverAddressing.DriverAddressingViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DriverAddressing.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DriverTemperatureProtection.FeatureId)
                    {
                        var summaryView = new DriverTemperatureProtectionSummary((FeatureDriverTemperatureProtection.DriverTemperatureProtectionViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DriverTemperatureProtection.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DtlLock.FeatureId)
                    {
                        var summaryView = new DTLLockSummary((FeatureDtlLock.DtlLockViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DtlLock.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dipswitch.FeatureId)
                    {
                        var summaryView = new DipswitchSummary((FeatureDipswitch.DipswitchViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Dipswitch.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Emergency.FeatureId)
                    {
                        var summaryView = new EmergencySummary((FeatureEmergency.EmergencyViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Emergency.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Eol.FeatureId)
                    {
                        var summaryView = new EolSummary((FeatureEol.EOLViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Eol.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Fcc.FeatureId)
                    {
                        var summaryView = new FccSummary((FeatureFcc.FccViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Fcc.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.FieldTaskTuning.FeatureId)
                    {
                        var summaryView = new FieldTaskTuningSummary((FeatureFieldTaskTuning.FieldTaskTuningViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.FieldTaskTuning.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.FttOsdh.FeatureId)
                    {
                        // FttOsdh holds two features under one MasterViewModel, and its child view
                        // models are looked up by feature id. The as cast leaves either one null
                        // when no child matches, and that null goes into the summary unchanged.
                        var occupancyDaylightViewModel = ((MasterViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(FeatureSet.FttOsdh.FeatureId).ViewModel).ViewModels.Find(d => d.FeatureId == FeatureSet.OccupancyDaylight.FeatureId) as OccupancyDaylightViewModel;
                        var fieldTaskTuningViewModel = ((MasterViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(FeatureSet.FttOsdh.FeatureId).ViewModel).ViewModels.Find(d => d.FeatureId == FeatureSet.FieldTaskTuning.FeatureId) as FieldTaskTuningViewModel;
                        var summaryView = new FieldTaskTunningOccupancyDaylightSummary(occupancyDaylightViewModel, fieldTaskTuningViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.FttOsdh.FeatureId, summaryView);
                    }
                    // GenericLampSelection and LampSelection share LampSelectionSummary, each
                    // under its own id.
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.GenericLampSelection.FeatureId)
                    {
                        var summaryView = new LampSelectionSummary((FeatureLampSelection.LampSelectionViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.GenericLampSelection.FeatureId, summaryView);
                    }
                    // Kept in a local so the second loop can nest the AmpDimLed, DynadimLed and
                    // MinDimLevelOneToTenVolt summaries inside it.
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.InterfaceSelection.FeatureId)
                    {
                        interfaceSelectionSummary = new InterfaceSelectionSummary((FeatureInterfaceSelection.InterfaceSelectionViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.InterfaceSelection.FeatureId, interfaceSelectionSummary);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.LampSelection.FeatureId)
                    {
                        var summaryView = new LampSelectionSummary((FeatureLampSelection.LampSelectionViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.LampSelection.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Lcu2070.FeatureId)
                    {
                        var summaryView = new Lcu2070Summary((FeatureLcu2070.Lcu2070ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Lcu2070.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Lcu2071.FeatureId)
                    {
                        var summaryView = new Lcu2071Summary((FeatureLcu2071.Lcu2071ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Lcu2071.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Lpt.FeatureId)
                    {
                        var summaryView = new LptSummary((FeatureLpt.LptViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Lpt.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Zenmetix.FeatureId)
                    {
                        var summaryView = new ZenmetixSummary((FeatureZenmetix.ZenmetixViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Zenmetix.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.LumiStep.FeatureId)
                    {
                        var summaryView = new LumiStepSummary((FeatureLumiStep.LumiStepViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.LumiStep.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.MinDimLevel.FeatureId)
                    {
                        var summaryView = new MinDimLevelSummary((FeatureMinDimLevel.MinDimLevelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.MinDimLevel.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.FenraraIndoor.FeatureId)
                    {
                        var summaryView = new FenraraIndoorSummary((FeatureFenraraIndoor.FENRARAIndoorViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.FenraraIndoor.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.MotorControl.FeatureId)
                    {
                        var summaryView = new MotorControlSummary((FeatureMotorControl.MotorControlViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.MotorControl.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.FenraraLite.FeatureId)
                    {
                        var summaryView = new FenraraLiteSummary((FeatureFenraraIndoor.Lite.FENRARALiteViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.FenraraLite.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.FenraraOutdoor.FeatureId)
                    {
                        var summaryView = new FenraraOutdoorSummary((FeatureFenraraIndoor.Outdoor.FENRARAOutdoorViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.FenraraOutdoor.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.MultiConfigMode.FeatureId)
                    {
                        var summaryView = new MultiConfigModeSummary((FeatureMultiConfigMode.MultiConfigModeViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.MultiConfigMode.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.NtcOnLedSet.FeatureId)
                    {
                        var summaryView = new NtcOnLedSetSummary((FeatureFenraraIndoor.NtcOnLedSet.NtcOnLedSetViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.NtcOnLedSet.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.OccupancyDaylight.FeatureId)
                    {
                        var summaryView = new OccupancyDaylightSummary((FeatureOccupancyDaylight.OccupancyDaylightViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.OccupancyDaylight.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.OemTraceability.FeatureId)
                    {
                        var summaryView = new OemTraceabilitySummary((FeatureOemTraceability.OemTraceabilityViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.OemTraceability.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.OsGlb.FeatureId)
                    {
                        var summaryView = new OsGlbSummary((FeatureOsGlb.OsGlbViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.OsGlb.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Owp.FeatureId)
                    {
                        var summaryView = new OwpSummary((FeatureOwp.OwpViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.Owp.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.QuickLampStart.FeatureId)
                    {
                        var summaryView = new QuickLampSummary((FeatureQuickLampStart.QuickLampStartViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.QuickLampStart.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.SelfContainedEmergency.FeatureId)
                    {
                        var summaryView = new SelfContainedEmergencySummary((FeatureSelfContainedEmergency.SelfContainedEmergencyViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.SelfContainedEmergency.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.SrBridgeLoadSpecification.FeatureId)
                    {
                        var summaryView = new SrBridgeLoadSpecificationSummary((FeatureSrBridgeLoadSpecification.SrBridgeLoadSpecificationViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.SrBridgeLoadSpecification.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId)
                    {
                        var summaryView = new SrBridgeRelaySwitchedOutputSummary((FeatureSrBridgeRelaySwitchedOutput.SrBridgeRelaySwitchedOutputViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.SrBridgeRelaySwitchedOutput.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.SrBridgeZtvOutput.FeatureId)
                    {
                        var summaryView = new SrBridgeZtvOutputSummary((FeatureSrBridgeZtvOutput.SrBridgeZtvOutputViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.SrBridgeZtvOutput.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.SrPowerSupply.FeatureId)
                    {
                        var summaryView = new SrPowerSupplySummary((FeatureSrPowerSupply.SrPowerSupplyViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.SrPowerSupply.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.StartUpFadeTime.FeatureId)
                    {
                        var summaryView = new StartFadeTimeSummary((FeatureStartFadeUpTime.AdjustableStartupTimeViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.StartUpFadeTime.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.StepDimming.FeatureId)
                    {
                        var summaryView = new StepDimmingSummary((FeatureStepDimming.StepDimmingViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.StepDimming.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.TouchAndDim.FeatureId)
                    {
                        var summaryView = new TouchAndDimSummary((FeatureTouchAndDim.TouchAndDimViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.TouchAndDim.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.TunableWhite.FeatureId)
                    {
                        // TunableWhite at version 1 casts to TunableWhiteViewModel. Every other
                        // version expects TunableWhiteWithoutDALI209ViewModel.
                        if (featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel.FeatureVersion == 1)
                        {
                            var summaryView = new TunableWhiteSummary((FeatureTunableWhite.TunableWhiteViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            summaryPanel.AddSummaryItem(FeatureSet.TunableWhite.FeatureId, summaryView);
                        }
                        else
                        {
                            var summaryView = new TunableWhiteSummaryWithoutDALI209((FeatureTunableWhite.TunableWhiteWithoutDALI209ViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            summaryPanel.AddSummaryItem(FeatureSet.TunableWhite.FeatureId, summaryView);
                        }
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.TxPower.FeatureId)
                    {
                        var summaryView = new TxPowerSummary((FeatureTxPower.TxPowerViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.TxPower.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.UART.FeatureId)
                    {
                        var summaryView = new UARTSummary((FeatureUARTControlInterface.UARTViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.UART.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.WorkingHours.FeatureId)
                    {
                        var summaryView = new WorkingHoursSummary((FeatureWorkingHours.WorkingHoursViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.WorkingHours.FeatureId, summaryView);
                    }
                }

                // Runs only after the first loop has finished, so interfaceSelectionSummary is
                // already set wherever InterfaceSelection sits in the feature list.
                foreach (var featureInfo in features)
                {
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.ControlsInterfaceSelection.FeatureId)
                    {
                        // Assigned inside this loop, so controlsInterfaceSelectionSummary is
                        // non-null only for features that come after it. In the branches that test
                        // it, the view is added straight to the summary panel either way.
                        controlsInterfaceSelectionSummary = new ControlsInterfaceSelectionSummary((FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.ControlsInterfaceSelection.FeatureId, controlsInterfaceSelectionSummary);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.AmpDim.FeatureId)
                    {
                        var summaryView = new AmpDimSummary((FeatureAmpDim.AmpDimViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        if (controlsInterfaceSelectionSummary != null)
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.AmpDim.FeatureId, summaryView);
                        }
                        else
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.AmpDim.FeatureId, summaryView);
                        }
                    }
                    // AmpDimLed is shown only inside the interface selection summary. Without one,
                    // it gets no summary at all.
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.AmpDimLed.FeatureId && interfaceSelectionSummary != null)
                    {
                        var summaryView = new AmpDimSummary((FeatureAmpDim.AmpDimViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        interfaceSelectionSummary.AddInterfaceSummary(FeatureSet.AmpDimLed.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.CodedMains.FeatureId)
                    {
                        var summaryView = new CodedMainsSummary((FeatureCodedMains.CodedMainsViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        if (controlsInterfaceSelectionSummary != null)
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.CodedMains.FeatureId, summaryView);
                        }
                        else
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.CodedMains.FeatureId, summaryView);
                        }
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId)
                    {
                        var summaryView = new DiiADiagnosticsLuminaireMaintenanceSummary((FeatureDiagnostics.DiiA.DiiADiagnosticsLuminaireMaintenanceViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        summaryPanel.AddSummaryItem(FeatureSet.DiiADiagnosticsLuminaireMaintenance.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.Dynadim.FeatureId)
                    {
                        // The device property ShowTwBased picks DynadimTwSummary for TwBased
                        // devices and DynadimSummary for all others, both built over the same
                        // DynadimmerViewModel.
                        if (_devLayer.SelectedDevice.DeviceProperties.ShowTwBased == DynadimTwBased.TwBased)
                        {
                            var summaryView1 = new DynadimTwSummary((FeatureDynadimmer.DynadimmerViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            if (controlsInterfaceSelectionSummary != null)
                            {
                                summaryPanel.AddSummaryItem(FeatureSet.Dynadim.FeatureId, summaryView1);
                            }
                            else
                            {
                                summaryPanel.AddSummaryItem(FeatureSet.Dynadim.FeatureId, summaryView1);
                            }
                        }
                        else
                        {
                            var summaryView = new DynadimSummary((FeatureDynadimmer.DynadimmerViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                            if (controlsInterfaceSelectionSummary != null)
                            {
                                summaryPanel.AddSummaryItem(FeatureSet.Dynadim.FeatureId, summaryView);
                            }
                            else
                            {
                                summaryPanel.AddSummaryItem(FeatureSet.Dynadim.FeatureId, summaryView);
                            }
                        }
                    }
                    // Like AmpDimLed, DynadimLed appears only nested in the interface selection
                    // summary and is skipped without one.
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DynadimLed.FeatureId && interfaceSelectionSummary != null)
                    {
                        var summaryView = new DynadimSummary((FeatureDynadimmer.DynadimmerViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        interfaceSelectionSummary.AddInterfaceSummary(FeatureSet.DynadimLed.FeatureId, summaryView);
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.DynadimmerDualChannel.FeatureId)
                    {
                        var summaryView = new DynadimmerDualChannelSummary((FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        if (controlsInterfaceSelectionSummary != null)
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.DynadimmerDualChannel.FeatureId, summaryView);
                        }
                        else
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.DynadimmerDualChannel.FeatureId, summaryView);
                        }
                    }
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.LineSwitch.FeatureId)
                    {
                        var summaryView = new LineSwitchSummary((FeatureLineSwitch.LineSwitchViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        if (controlsInterfaceSelectionSummary != null)
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.LineSwitch.FeatureId, summaryView);
                        }
                        else
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.LineSwitch.FeatureId, summaryView);
                        }
                    }
                    // MinDimLevelOneToTenVolt nests under interface selection when that summary
                    // exists. Otherwise it is added to the panel directly.
                    if (featureInfo.FeaturePage.UniqueId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId)
                    {
                        var summaryView = new OneToTenVoltSummary((FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel)featureInfo.MasterFeatureHandler.GetFeatureInfo(featureInfo.FeaturePage.UniqueId).ViewModel);
                        if (interfaceSelectionSummary != null)
                        {
                            interfaceSelectionSummary.AddInterfaceSummary(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, summaryView);
                        }
                        else if (controlsInterfaceSelectionSummary != null)
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, summaryView);
                        }
                        else
                        {
                            summaryPanel.AddSummaryItem(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, summaryView);
                        }
                    }
                }

                // The disabled features view is added only alongside at least one real summary,
                // and only when it reports enabled items. Otherwise it is disposed here, since
                // nothing else holds it.
                if (summaryPanel.HasAnySummaries && disabledFeaturesView.HasEnabled)
                {
                    summaryPanel.AddSummaryItem("DisabledFeatures", disabledFeaturesView);
                }
                else
                {
                    disabledFeaturesView.Dispose();
                }

                // Called once, after every summary item has been added.
                summaryPanel.CreateLayout();

            }
            catch
            {
                disabledFeaturesView.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Adds a Summary tab with UniqueId Summary when the panel has summaries, so selecting it
        /// makes DeviceFeaturesOnActivePageChanged rebuild the panel. A panel with ErrorOccured
        /// gets a tab whose label includes the error log location. That page has no UniqueId, so
        /// selecting it never rebuilds the panel. If both conditions hold, two Summary tabs are
        /// added.
        /// </summary>
        private void AddSummaryControl(DeviceFeatureInfo info)
        {
            // The cast throws if Control holds another type. A null Control skips both tabs.
            var sf = (SummaryPanel)info.Control;
            if (sf != null && sf.HasAnySummaries)
            {
                var page = new Page
                {
                    LongName = "Summary",
                    ShortName = "Summary",
                    UniqueId = "Summary"
                };
                zentevikVerticalTabControl.Pages.Add(page);
            }
            if (sf != null && sf.ErrorOccured)
            {
                var page = new Page
                {
                    LongName = "Summary",
                    ShortName = "Summary",
                    Control = new ZentevikLabel
                    {
                        Text = string.Format(Strings.SummaryErrorOccured, _errorLog.GetLogLocation()),
                        Dock = DockStyle.Fill,
                        TextAlign = System.Drawing.ContentAlignment.MiddleCenter
                    }
                };
                zentevikVerticalTabControl.Pages.Add(page);
            }
        }


        [STAThread]
        private SummaryPanel LoadSummaryPanel()
        {
            // Returns a new panel on every call. Callers run it through Threading.ExecuteAction
            // and store the result in info.Control.
            return new SummaryPanel();
        }

        /// <summary>
        /// Works from the selected device's cache entry under the current communication type. The
        /// dictionary indexer throws if that entry does not exist yet.
        /// </summary>
        private void DeviceFeaturesOnActivePageChanged(object sender, EventArgs e)
        {
            var info = InfoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];

            // Selecting the Summary tab repeats the last two steps of InitInfoPerDevice, so the
            // panel shows current values, and then attaches the new panel to the active page.
            if (zentevikVerticalTabControl.ActivePage.UniqueId == "Summary")
            {
                Threading.ExecuteAction(() => info.Control = LoadSummaryPanel(), this);
                Threading.ExecuteAction(() => InitializeSummaryPanel(info.Control, info.Features), this);
                zentevikVerticalTabControl.ActivePage.Control = info.Control;
            }
            else
            {
                // Tabs without a matching feature page, such as the summary error tab, get no
                // feature view.
                var featureInfo = info.Features.FirstOrDefault(x => x.FeaturePage.UniqueId == zentevikVerticalTabControl.ActivePage.UniqueId);
                if (featureInfo != null)
                {
                    // The feature view is created only when its tab is activated, using the
                    // privileges current at that moment.
                    featureInfo.CreateFeatureView(_privilegesController.Privileges);
                }
                Threading.ExecuteAction(() => ClearControl(info), this);
            }
        }

        /// <summary>
        /// Loads a feature XML file into the selected device's view models in stages. It reads the
        /// file, drops EnergyMeter entries and converts the data, then lists entries the device
        /// lacks and lets the user cancel. Finally it applies each matched entry. The pages stay
        /// disabled throughout and are re-enabled on every exit. Load problems are reported only
        /// after all entries have been tried, so some data may already be applied when an error box
        /// appears.
        /// </summary>
        private void Open()
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                // RestoreDirectory puts the process working directory back after the dialog
                // closes.
                openFileDialog.Filter = "XML files (*.xml)|*xml";
                openFileDialog.RestoreDirectory = true;
                openFileDialog.DefaultExt = ".xml";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FeatureGuiEnabled(false);

                    // The flag is set to false just above, so this block always runs.
                    var fileFormatVersionSupported = false;
                    if (!fileFormatVersionSupported)
                    {
                        SaveData readFromXml;
                        try
                        {
                            readFromXml = FeatureFileHandler.OpenFeatureFile(openFileDialog.FileName);
                            // A null result is turned into an IOException, so it gets the same
                            // error box and early return as a failed read.
                            if (readFromXml == null)
                            {
                                throw new IOException("Read from Xml return null value");
                            }
                        }
                        catch (IOException e)
                        {
                            Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, e.Message, Strings.Error, MessageBoxButtons.OK), this);
                            FeatureGuiEnabled(true);
                            return;
                        }

                        var fileVersion = readFromXml.Version;
                        // Only the first EnergyMeter entry is removed, since Find returns one
                        // item. The removal happens before conversion and matching, so that entry
                        // is never reported as missing.
                        if (readFromXml.Features.Any(x => x.FeatureId == FeatureSet.EnergyMeter.FeatureId ))
                        {
                            var EM = readFromXml.Features.Find(x => x.FeatureId == FeatureSet.EnergyMeter.FeatureId);
                            readFromXml.Features.Remove(EM);
                        }

                        // Conversion needs to know whether the device shows InterfaceSelection. It
                        // reports what it changed through messages.
                        var interfaceSelectionFeatureVisible = FeatureViewModel.Features.Any(f => f.FeatureId == FeatureSet.InterfaceSelection.FeatureId);
                        List<string> messages = null;

                        try
                        {
                            // Convert the file data if it does not match the version read from the device
                            FeatureFileHandler.ConvertFeatureData(readFromXml, interfaceSelectionFeatureVisible, FeatureViewModel.SelectedDevice, ref messages);
                        }
                        catch (InvalidOperationException)
                        {
                            // An InvalidOperationException from the conversion is shown to the
                            // user as a file version this program cannot open.
                            Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, "The file version is not supported.\nPlease update to a newer version of MultiOne in order to open the file.", "Unsupported version"), this);
                            FeatureGuiEnabled(true);
                            return;
                        }

                        if (messages.Any())
                        {
                            // All conversion notes appear in one box, separated by a blank line.
                            string msg = string.Join(Environment.NewLine + Environment.NewLine, messages.ToArray());
                            ZentevikMessageBox.Show(this, msg, "Data converted");
                        }

                        // Holds every device info, flattened across the master handlers. Both the
                        // matching pass and the apply pass search this list.
                        var selectedDeviceFeatureInfos = new LinkedList<IFeatureInfo>();
                        var featureMissingMessages = new List<FeatureData>();

                        //flatten all feature info
                        foreach (var f in InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Select(f => f.MasterFeatureHandler).SelectMany(m => m.FeatureInfos))
                        {
                            selectedDeviceFeatureInfos.AddLast(f);
                        }
                        
                        var result = true;
                        // This first pass only checks matches. Nothing is applied until the user
                        // accepts any difference.
                        foreach (var fileFeature in readFromXml.Features)
                        {
                            // Expects at most one info per id and extension pair, since
                            // SingleOrDefault throws otherwise. The helper then prefers a
                            // MasterViewModel that contains the entry.
                            var featureInfo = selectedDeviceFeatureInfos.SingleOrDefault(a => a.FeatureSettings.FeatureId == fileFeature.FeatureId && a.FeatureSettings.FeatureIdExtension == fileFeature.FeatureIdExtension);
                            featureInfo = FindFeatureInfoWithMasterViewModel(selectedDeviceFeatureInfos, fileFeature, featureInfo);
                            if (featureInfo == null)
                            {
                                result = false;
                                featureMissingMessages.Add(fileFeature);
                            }
                        }

                        // At least one file entry has no match on the device, so the user sees a
                        // numbered list and may cancel.
                        if (!result)
                        {
                            var message = new StringBuilder();
                            message.AppendFormat(Strings.FeatureDifferenceMessagePart1);

                            var missing = new List<IFeatureSettings>();
                            foreach (var f in featureMissingMessages)
                            {
                                missing.Add(new FeatureSettings(f.FeatureId, f.FeatureVersion, f.FeatureIdExtension));
                            }

                            // Unmatched entries are described through the profile's feature
                            // factory so their long names can be shown. Software-only results are
                            // dropped from that list.
                            var featureFactory = FeatureFactoryFactory.GetFeatureFactory(_appProfile);
                            var featureInfoList = featureFactory.InitializeFeatures(missing, FeatureViewModel.SelectedDevice);
                            featureInfoList.RemoveAll(feature => feature.IsSoftwareOnlyFeature);

                            var id = 1;
                            var giveAdviceToProtectedFeature = false;
                            foreach (var info in featureInfoList)
                            {
                                message.AppendFormat("{0}. ", id);
                                // The long name is used as a format string with the extension as
                                // its argument, so a {0} placeholder in the name is filled with
                                // the extension.
                                message.AppendFormat(info.Feature.LongName, info.FeatureSettings.FeatureIdExtension);

                                //In case a write protected feature is in the feature list, add a * to it to get the message about administrator rights.
                                var featureInfo = selectedDeviceFeatureInfos.SingleOrDefault(a => string.Format(a.Feature.LongName, a.FeatureSettings.FeatureIdExtension) == string.Format(info.Feature.LongName, info.FeatureSettings.FeatureIdExtension));
                                // Matching here is by formatted long name. A device info with the
                                // same name that did not match by id and extension gets the marker
                                // and triggers the extra advice text.
                                if (featureInfo != null)
                                {
                                    message.Append("*");
                                    giveAdviceToProtectedFeature = true;
                                }

                                message.Append(Environment.NewLine);
                                id++;
                            }

                            // Entries the factory did not return, including the software-only ones
                            // removed above, are listed by raw id and extension. Numbering
                            // continues, so two named entries and one unknown entry become items
                            // 1, 2 and 3.
                            var notSupportedFeatures = missing.Where(f => !featureInfoList.Any(fi => fi.FeatureSettings.FeatureId == f.FeatureId && fi.FeatureSettings.FeatureIdExtension == f.FeatureIdExtension)).ToList();
                            foreach (var f in notSupportedFeatures)
                            {
                                message.AppendFormat("{0}. ", id);
                                message.AppendFormat("{0} {1}", f.FeatureId, f.FeatureIdExtension);
                                message.Append(Environment.NewLine);
                                id++;
                            }

                            message.AppendFormat(Strings.FeatureDifferenceMessagePart2);
                            if (giveAdviceToProtectedFeature)
                            {
                                message.AppendFormat(Strings.FeatureDifferenceMessagePart3);
                            }

                            // Starts as Cancel, so the load stops unless the box returns OK.
                            var dialogResult = DialogResult.Cancel;
                            Threading.ExecuteAction(() =>
                            {
                                dialogResult = ZentevikMessageBox.Show(this, message.ToString(), "Feature difference", MessageBoxButtons.OKCancel);
                            }, this);

                            if (dialogResult == DialogResult.Cancel)
                            {
                                FeatureGuiEnabled(true);
                                return;
                            }
                        }

                        var loadStatusOk = true;
                        var minDimLevelOneToTenVoltVersion = 0;
                        var minDimLevelOneToTenVoltSucceed = true;
                        var dipSwitchSucceeded = true;

                        // True when the device's ControlsInterfaceSelection has FeatureVersion 2.
                        // In that case, file entries for the six dimming-related features that
                        // carry an Enabled key are skipped below.
                        var filesWithVersion3OfControlsInterfaceSelection = FeatureViewModel.Features.Any(f => f.FeatureId == FeatureSet.ControlsInterfaceSelection.FeatureId && f.FeatureVersion == 2);
                        // OrderByDescending on a bool puts entries with FeatureId "BRIRETECMin" first,
                        // because true sorts after false. The sort is stable, so every other entry
                        // keeps its order from the file. Remove this line and BRIRETECMin data is
                        // applied in plain file order.
                        readFromXml.Features = readFromXml.Features.OrderByDescending(x => x.FeatureId == "BRIRETECMin").ToList();

                        // This second pass applies the data. Entries with no match are passed over
                        // here because they were already reported.
                        foreach (var fileFeature in readFromXml.Features)
                        {
                            var featureInfo = selectedDeviceFeatureInfos.SingleOrDefault(a => a.FeatureSettings.FeatureId == fileFeature.FeatureId && a.FeatureSettings.FeatureIdExtension == fileFeature.FeatureIdExtension);
                            featureInfo = FindFeatureInfoWithMasterViewModel(selectedDeviceFeatureInfos, fileFeature, featureInfo);
                            if (featureInfo != null)
                            {
                                minDimLevelOneToTenVoltVersion = featureInfo.ViewModel.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId ? featureInfo.ViewModel.FeatureVersion : 0;
                                if (filesWithVersion3OfControlsInterfaceSelection &&
                                    fileFeature.ItemKeys.Contains("Enabled") &&
                                    (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dynadim.FeatureId ||
                                     featureInfo.FeatureSettings.FeatureId == FeatureSet.DynadimmerDualChannel.FeatureId ||
                                     featureInfo.FeatureSettings.FeatureId == FeatureSet.LumiStep.FeatureId ||
                                     featureInfo.FeatureSettings.FeatureId == FeatureSet.AmpDim.FeatureId ||
                                     featureInfo.FeatureSettings.FeatureId == FeatureSet.LineSwitch.FeatureId ||
                                     featureInfo.FeatureSettings.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId
                                    )
                                    )
                                {
                                    // A skipped entry marks the load as incomplete, so the
                                    // not-all-loaded notice appears at the end unless a more
                                    // specific error takes its place.
                                    loadStatusOk = false;
                                    continue;
                                }

                                try
                                {
                                    // loadStatusOk only ever moves from true to false, so the
                                    // checks below also see a failure from any earlier entry.
                                    loadStatusOk &= featureInfo.DataHandlerFacade.SetFeatureData(fileFeature, false);
                                    if (featureInfo.FeatureSettings.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId)
                                    {
                                        if (!loadStatusOk)
                                        {
                                            _ver = fileFeature.FeatureVersion;

                                            minDimLevelOneToTenVoltSucceed = false;
                                        }
                                    }

                                    if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dipswitch.FeatureId)
                                    {
                                        if (!loadStatusOk)
                                        {
                                            dipSwitchSucceeded = false;
                                        }
                                    }
                                }
                                catch (InvalidCastException)
                                {
                                    // A cast failure inside SetFeatureData stops the load, but
                                    // entries applied before it stay applied.
                                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, "The loaded file is invalid", "Error"), this);
                                    FeatureGuiEnabled(true);
                                    return;
                                }
                            }
                        }

                        // Matched by FeatureId only, so a file entry marks every device info with
                        // that id as loaded, whatever its extension.
                        var featuresLoadedFromFile = selectedDeviceFeatureInfos.Where(x => readFromXml.Features.Any(feature => feature.FeatureId == x.FeatureSettings.FeatureId)).ToList();
                        List<string> missingRequiredDimmingInterfaceFeatures;
                        // The file version is passed along with both lists. A failure here only
                        // warns, and the data already set stays in the view models.
                        if (!FeatureCompletenessValidation.VerifyFeatureCompleteness(featuresLoadedFromFile, selectedDeviceFeatureInfos.ToList(), out missingRequiredDimmingInterfaceFeatures, fileVersion))
                        {
                            // All missing features are required dimming interface features.
                            StringBuilder missingFeatureMessage = new StringBuilder();
                            // The missing ids are turned into long names and joined with commas
                            // into the warning text.
                            missingFeatureMessage.AppendLine(string.Format(FeaturesFormStrings.DimmingInterfaceLoadWarning, string.Join(", ", missingRequiredDimmingInterfaceFeatures.Select(x => FeatureSet.GetLongNameByFeatureId(x)).ToArray())));
                            ZentevikMessageBox.Show(this, missingFeatureMessage.ToString(), FeaturesFormStrings.MissingRequiredDimmingInterfaceFeaturesWhileLoadingCaption);
                        }

                        // Only one final message is shown. A failed MinDimLevelOneToTenVolt load
                        // comes first, then a failed Dipswitch load, and otherwise the general
                        // not-all-loaded notice.
                        if (!loadStatusOk)
                        {
                            if (!minDimLevelOneToTenVoltSucceed)
                            {
                                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, "The loaded file is invalid", "Error"), this);
                            }
                            else if (!dipSwitchSucceeded)
                            {
                                ZentevikMessageBox.Show(this, "The loaded file is invalid", "Error");
                            }
                            else
                            {
                                ZentevikMessageBox.Show(this, Strings.NotAllFeaturesLoaded, "Opening file");
                            }
                        }
                    }
                }
            }
            // Reached after a cancelled open dialog or a finished load. The early returns above
            // re-enable the pages themselves.
            FeatureGuiEnabled(true);
        }

        /// <summary>
        /// Asks which features to save, checks dimming completeness, optionally asks for the OEM
        /// write protection password, then builds SaveData from the selected infos. If any selected
        /// feature is not valid for saving, the whole save is blocked and their page names are
        /// listed. The file dialog appears only for save-as or when no path is stored yet. A DALI
        /// settings file is written next to the feature file when enabled for a non-virtual device.
        /// </summary>
        private void Save()
        {
            bool editDeviceInfo;
            // editDeviceInfo from the dialog decides whether the device name, version and code are
            // written into the file.
            var outputFeaturesToSave = GetSelectedDeviceFeaturesForSaving(out editDeviceInfo);
            if (outputFeaturesToSave == DialogResult.OK)
            {
                //Check if all required features to perform dimming are present in the document.
                var selectedFeatures = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.SelectMany(x => x.MasterFeatureHandler.FeatureInfos.Where(f => f.Selected)).ToList();
                var configurableFeatureInfos = InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.SelectMany(x => x.MasterFeatureHandler.FeatureInfos).ToList();
                List<string> missingDimmingInterfaces = null;

                // Returns before the pages are disabled, so nothing needs re-enabling on this
                // path.
                if (!FeatureCompletenessValidation.VerifyFeatureCompleteness(selectedFeatures, configurableFeatureInfos, out missingDimmingInterfaces))
                {
                    ShowRequiredDimmingInterfaceFeaturesMissing(missingDimmingInterfaces);
                    return;
                }

                FeatureGuiEnabled(false);
                if (SetOwpPassword)
                {
                    // Cancelling the password dialog aborts the save and re-enables the pages.
                    if (OemProtectionUtility.ShowOemProtectionPasswordDialog(out _owpPassword, OemPasswordType.WriteProtection, this) != DialogResult.OK)
                    {
                        FeatureGuiEnabled(true);
                        return;
                    }
                }

                // Built fresh on each save. Its DeviceInfo is filled only when editDeviceInfo is
                // set.
                var data = new SaveData();

                if (editDeviceInfo)
                {
                    data.DeviceInfo.DeviceName = FeatureViewModel.SelectedDevice.DisplayName;
                    data.DeviceInfo.DeviceVersion = FeatureViewModel.SelectedDevice.Version;
                    data.DeviceInfo.DeviceTwelveNc = FeatureViewModel.SelectedDevice.Node.NodeInfo.GetDisplayableTwelveNumberedCode();
                }

                // Tested again with the same flag that showed the dialog, so the password is
                // written only when _owpPassword was just filled.
                if (SetOwpPassword)
                {
                    data.OemWriteProtection.Password = ConversionWrapper.ConversionDllWrapper.Convert(_owpPassword);
                }

                // Product name and full application version are always written, to identify the
                // tool that made the file.
                data.ToolType = AssemblyInfo.GetProductName();
                data.ToolVersion = AssemblyInfo.GetApplicationVersionFull();

                var allFeaturesSaved = true;
                var protectedFeaturesSelected = new List<string>();
                // Walks the cached features in their list order, so the file lists feature data in
                // that order.
                foreach (var childFeatureInfo in InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features)
                {
                    foreach (var featureInfo in childFeatureInfo.MasterFeatureHandler.FeatureInfos.Where(f => f.Selected))
                    {
                        // Features whose data is not valid for saving are not written. Their
                        // parent page's short name is collected instead, so a master page with
                        // several such infos appears more than once.
                        if (featureInfo.DataHandlerFacade.IsDataValidForSaving())
                        {
                            IList<FeatureData> features;
                            // A false result clears allFeaturesSaved and leaves out that feature's
                            // data. The save still goes ahead, and SaveFunction warns about it.
                            var result = featureInfo.DataHandlerFacade.GetFeatureData(out features);
                            allFeaturesSaved &= result;
                            if (result)
                            {
                                data.Features.AddRange(features.AsEnumerable());
                            }
                        }
                        else
                        {
                            protectedFeaturesSelected.Add(childFeatureInfo.FeaturePage.ShortName);
                        }
                    }
                }

                if (protectedFeaturesSelected.Count > 0)
                {
                    // Page names are joined with a newline plus a dash, so A and B become A, then
                    // a new line with - B. The format string supplies whatever comes before the
                    // first name. Nothing is saved on this path.
                    ZentevikMessageBox.Show(this, string.Format(FeaturesFormStrings.InvalidErrors, string.Join(Environment.NewLine + "- ", protectedFeaturesSelected.ToArray())));
                }
                else
                {
                    // A plain save with a stored path writes straight to it. Otherwise the dialog
                    // supplies a new path and stores it.
                    if (_saveAs || string.IsNullOrEmpty(_savePath))
                    {
                        using (var saveFileDialog = new SaveFileDialog())
                        {
                            saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                            saveFileDialog.RestoreDirectory = true;
                            saveFileDialog.DefaultExt = ".xml";
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                _savePath = saveFileDialog.FileName;
                                SaveFunction(data, allFeaturesSaved);
                                // The DALI sidecar file is written only after the feature file,
                                // and only for a real device.
                                if (IncludeDaliSettings && !FeatureViewModel.SelectedDevice.IsVirtualDevice)
                                {
                                    SaveDaliSettings();
                                }
                                // Cleared once a path has been chosen; SaveToFile sets the flag
                                // again on its next call.
                                _saveAs = false;
                            }
                        }
                    }
                    else
                    {
                        SaveFunction(data, allFeaturesSaved);
                        if (IncludeDaliSettings && !FeatureViewModel.SelectedDevice.IsVirtualDevice)
                        {
                            SaveDaliSettings();
                        }
                    }
                }
            }
            FeatureGuiEnabled(true);
        }

        /// <summary>
        /// Warns first when some feature data could not be read, then writes everything gathered to
        /// _savePath. An IOException is shown as a warning instead of propagating.
        /// </summary>
        private void SaveFunction(SaveData data, bool allFeaturesSaved)
        {
            if (!allFeaturesSaved)
            {
                ZentevikMessageBox.Show(this, FeaturesFormStrings.NotAllFeaturesSaved, "Saving to file");
            }
            try
            {
                FeatureFileHandler.SaveFeatureFile(_savePath, data);
            }
            catch (IOException)
            {
                ZentevikMessageBox.Show(this, FeaturesFormStrings.Error_UnableToSave, Strings.WarningLabel);
            }

            // Re-enables the pages; Save calls FeatureGuiEnabled(true) again after this returns.
            FeatureGuiEnabled(true);
        }

        /// <summary>
        /// Writes the DALI settings beside the feature file. Path.ChangeExtension replaces the last
        /// extension, so cfg.xml becomes cfg.DALISettings.xml. This runs after SaveFunction, and an
        /// exception from it is not caught here.
        /// </summary>
        private void SaveDaliSettings()
        {
            var saveData = _daliSettingsController.GetDaliSettings();
            XMLHandler.SaveObjectToXml(Path.ChangeExtension(_savePath, "DALISettings.xml"), saveData);
        }

        /// <summary>
        /// The method is used to support the cases like Eco-factory generating different xml:
        /// e.g. <data FeatureId="MultiConfigMode" FeatureVersion="1" FeatureIdExtension="0">
        ///    <add key="SelectedConfig" value="1" />
        ///    <add key="LoadControlInterface" value="Dim" />
        ///  </data>
        /// <data FeatureId="Dynadim" FeatureVersion="1" FeatureIdExtension="0">
        ///    <add key="Enabled" value="False" />
        /// </data>
        /// In this MultiConfigMode has a Config which is disabled but with Dynadim Enabled, we also can't guarantee Dynadim is in correct config.
        /// In MultiOne, if the config is disabled, the corresponding feature inside the config will not shown on featureviewmodels.
        /// In this case selectedDeviceFeatureInfos doesn't has Dynadim feature, we forced to find it under configs of MultiConfigMode.
        /// </summary>
        private IFeatureInfo FindFeatureInfoWithMasterViewModel(LinkedList<IFeatureInfo> selectedDeviceFeatureInfos, FeatureData fileFeature, IFeatureInfo feature)
        {
            // Scans the device infos in order and returns the first whose MasterViewModel holds a
            // child view model with the entry's id and extension, even when a direct match was
            // passed in. Only when no master matches is the passed-in info returned, and that may
            // be null.
            foreach (var info in selectedDeviceFeatureInfos)
            {
                if (info.ViewModel is MasterViewModel)
                {
                    foreach (var viewModel in ((MasterViewModel)info.ViewModel).ViewModels)
                    {
                        if (viewModel.FeatureId == fileFeature.FeatureId && viewModel.FeatureIdExtension == fileFeature.FeatureIdExtension)
                            return info;
                    }
                }
            }

            return feature;
        }
        #endregion
    }
}
