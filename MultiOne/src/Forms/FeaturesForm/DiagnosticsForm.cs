/*
 * Shows the diagnostics tab for the selected device and decides when reading and writing are
 * possible. For each device it builds a feature list from the regular features plus one panel per
 * diagnostics master handler, and caches it in InfoPerDevice by comm type and device. After a comm
 * action finishes, or when the active tab changes, UpdateTabsContent either builds the diagnostics
 * panel or creates the regular feature view. To build the panel, LoadDiagnosticsValues merges the
 * handlers' values into _selectedDiagnosticsViewModel, and CreateMasterTable lays them out as a
 * label table beside histogram charts. _diagnosticsHandlers and _diagnosticsAllowed are set by
 * InitializeDiagnosticsFeatures and are read by every later step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CapabilitiesModule;
using CommLayerInterface;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureDiagnostics;
using FeaturesHandler;
using FeaturesHandler.MasterFeatureHandler;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;
using static Utility.Threading;
using Strings = MultiOne.Strings;

namespace MultiOne.Forms.FeaturesForm
{
    internal class DiagnosticsForm : FeaturesForm
    {
        /// <summary>
        /// Pixel height of each label row and of the master table's heading row; CreateMasterTable
        /// also adds it once to the total master height.
        /// </summary>
        private const int LABEL_HEIGHT = 20;
        private const int LABEL_MARGIN = 3;

        private readonly ICloudDatabaseHandler _cloudDbHandler;
        private readonly Privileges.PrivilegesController _privilegesController;
        private readonly PreferencesManager _preferencesManager;
        /// <summary>
        /// Feature sets treated as main diagnostics pages, matched by FeatureId against
        /// FeaturePage.UniqueId. Matching features are left out of writes, and out of reads on
        /// virtual devices that cannot read diagnostics. The two flags are read back as
        /// DisplayOrderedByName and DisplayOrderedByType to choose the order of values.
        /// </summary>
        private readonly List<MainDiagnosticsFeature> _supportedMainDiagnosticsFeatures = new List<MainDiagnosticsFeature>
        {
            new MainDiagnosticsFeature(FeatureSet.DiiADiagnostics, false, false),
            new MainDiagnosticsFeature(FeatureSet.Diagnostics, true, true),
            new MainDiagnosticsFeature(FeatureSet.DiagnosticsLed, true, true),
            new MainDiagnosticsFeature(FeatureSet.DiagnosticsEmergency, true, true),
            new MainDiagnosticsFeature(FeatureSet.DiagnosticsMotorController, true, true)
        };

        /// <summary>
        /// Null until InitializeDiagnosticsFeatures first runs, which is why Dispose uses ?. on it;
        /// InitInfoPerDevice may refill it with the handlers of cached pages.
        /// </summary>
        private List<IMasterFeatureHandler> _diagnosticsHandlers;
        /// <summary>
        /// Merged view model for the active diagnostics page, built by LoadDiagnosticsValues and
        /// null when there are no handlers or some view model has no values; the table builders
        /// read Values and Specification from it.
        /// </summary>
        private DiagnosticsViewModel _selectedDiagnosticsViewModel;

        /// <summary>
        /// Set by InitializeDiagnosticsFeatures; false blocks CanRead and makes the panel show the
        /// no-diagnostics message.
        /// </summary>
        private bool _diagnosticsAllowed;

        /// <summary>
        /// Hooks the view model events. CommFinalizationDone redraws the active tab after a read or
        /// write and is the one handler Dispose removes. OnActivePageChanged makes tab switches
        /// redraw as well.
        /// </summary>
        internal DiagnosticsForm(FormData formData, ICloudDatabaseHandler cloudDbHandler,
            Privileges.PrivilegesController privilegesController, Traceability.ITraceabilityController traceabilityController)
            : base(formData, Strings.DiagnosticsFeaturesTabName, traceabilityController)
        {
            _cloudDbHandler = cloudDbHandler;
            _privilegesController = privilegesController;
            _preferencesManager = formData.PreferencesManager;

            FeatureViewModel = new DiagnosticsDeviceViewModel(formData.DeviceLayer);
            FeatureViewModel.ViewModelReplaced += DevLayerDeviceSelectedEvent;
            FeatureViewModel.DeviceInitialized += DeviceOnDeviceInitializedEvent;
            FeatureViewModel.CommFinalizationDone += DiagnosticsHandlerActionDone;

            OnActivePageChanged = DiagnosticFormOnActivePageChanged;
        }

        public override bool CanRead()
        {
            CheckDisposedStatus();

            // The ContainsKey check comes before the two indexers, so && short-circuits and a
            // device without a cached entry gives false instead of a lookup failure.
            bool baseCanRead = IsNotInitializingAndDeviceSelectedAndIdle() && _diagnosticsAllowed
                && _devLayer.SelectedDevice != null
                && FeatureViewModel.Features.Any()
                && InfoPerDevice[_commManager.CurrentCommType].ContainsKey(FeatureViewModel.SelectedDevice ) 
                 && InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any();

            // This applies only to virtual devices whose comm handler reports that diagnostics
            // cannot be read. For them, main diagnostics pages do not count, so reading needs at
            // least one other feature; a device with only the Diagnostics and DiagnosticsLed pages
            // gives false.
            if (IsVirtualDevice())
            {
                return baseCanRead && InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any(
                    x => !_supportedMainDiagnosticsFeatures.Any(sf => sf.Feature.FeatureId.Equals(x.FeaturePage.UniqueId)));
            }
            return baseCanRead;
        }

        public override bool CanWrite()
        {
            CheckDisposedStatus();
            // Writing needs at least one feature that is not a main diagnostics page, because
            // ShowFeatureSelectionDialog removes those pages from every write.
            return IsNotInitializingAndDeviceSelectedAndIdle() && FeatureViewModel.Features.Any()
                && CanWriteFeature() && InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any(
                    x => !_supportedMainDiagnosticsFeatures.Any(sf => sf.Feature.FeatureId.Equals(x.FeaturePage.UniqueId)))
                ;
        }

        /// <summary>
        /// When any selected FeatureInfo belongs to a main diagnostics page and the node still
        /// needs comm initialization, the access mechanism is read first and the base handling is
        /// skipped for now. Otherwise the base handling runs at once.
        /// </summary>
        protected override void HandleOemReadoutProtection()
        {
            // Clears the per-mechanism readout results, so ProcessNextFeature re-evaluates each
            // access mechanism in this pass.
            _oemReadOutStat.Clear();

            // Check for comm initialization
            if (InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features
                .Where(x => _supportedMainDiagnosticsFeatures.Any(sf => sf.Feature.FeatureId.Equals(x.FeaturePage.UniqueId)))
                .SelectMany(x => x.MasterFeatureHandler.FeatureInfos)
                .Where(x => x.Selected)
                .Any())
            {
                if (_commInitProxy.InitializationRequired(_devLayer.SelectedDevice.Node))
                {
                    ReadAccessMechanism();
                    return;
                }
            }

            base.HandleOemReadoutProtection();
        }

        /// <summary>
        /// Calls the base version rather than this class's override, so the diagnostics comm-init
        /// check is not repeated once the access level is known.
        /// </summary>
        protected override void OnAccessLevelSet()
        {
            base.HandleOemReadoutProtection();
        }

        /// <summary>
        /// Same reason as OnAccessLevelSet: it goes straight to the base handling to avoid looping
        /// back into ReadAccessMechanism.
        /// </summary>
        protected override void OnAccessMechanismReceived()
        {
            base.HandleOemReadoutProtection();
        }

        /// <summary>
        /// Removes the event handler before base disposal, then drops the handler list and the
        /// merged view model.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            FeatureViewModel.CommFinalizationDone -= DiagnosticsHandlerActionDone;

            _diagnosticsHandlers?.Clear();
            _selectedDiagnosticsViewModel = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Marks the form as initializing, clears the window, and builds or reuses the device's
        /// feature list. It then shows the panels, or hides the tab control when the list is empty.
        /// The initialized event is raised only while IsInitializing still reports true, and
        /// _isInitializing is reset afterwards in every case.
        /// </summary>
        protected override void InitDeviceFeatures(List<IFeatureInfo> features)
        {
            // One feature id is filtered out, so that feature never reaches the per-device list or
            // its pages.
            var featuresToInit = features.Where(x => x.Feature.FeatureId != FeatureSet.EcoFactoryLink.FeatureId).ToList();

            // Initialisation UI is prepared
            ExecuteAction(ClearWindow, this);
            // While this is true, IsNotInitializingAndDeviceSelectedAndIdle returns false, so
            // CanRead and CanWrite both refuse during the build.
            _isInitializing = true;

            DeviceFeatureInfo info = InitInfoPerDevice(FeatureViewModel.SelectedDevice, featuresToInit);

            if (info.Features.Any())
            {
                ExecuteAction(() => ShowFeaturePanels(info.Features), this);
                ExecuteAction(() => zentevikVerticalTabControl.Visible = true, this);
            }
            else
            {
                // An empty list marks the node NotSupported and shows the message only for devices
                // whose properties set SupportsWriteProtectionError; other devices just get a
                // hidden tab control.
                if (FeatureViewModel.DeviceSelected && FeatureViewModel.SelectedDevice.DeviceProperties.SupportsWriteProtectionError)
                {
                    FeatureViewModel.SelectedDevice.Node.SupportStatus = SupportStatus.NotSupported;
                    ExecuteAction(() => lblMessage.Text = Strings.NotSupportedDevice, this);
                }

                ExecuteAction(() => zentevikVerticalTabControl.Visible = false, this);
            }

            // Check, if initialisation is needed at all
            if (IsInitializing)
            {
                InvokeInitializedEvent();
            }

            _isInitializing = false;
        }

        /// <summary>
        /// Reuses the cached entry for the device when it already has features. Otherwise it builds
        /// the general features, prepends the diagnostics panels and recreates the needed pages.
        /// The result is always written back into InfoPerDevice under the current comm type.
        /// </summary>
        protected override DeviceFeatureInfo InitInfoPerDevice(IDevice device, List<IFeatureInfo> features)
        {
            var deviceFeatureInfo = new DeviceFeatureInfo();

            if (InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device) && InfoPerDevice[_commManager.CurrentCommType][device].Features.Any())
            {
                deviceFeatureInfo = InfoPerDevice[_commManager.CurrentCommType][device];
            }

            // init device if not already done
            if (deviceFeatureInfo.Features == null || !deviceFeatureInfo.Features.Any())
            {
                // The general features are built first; the diagnostics panels below are then
                // added in front of them.
                ExecuteAction(() => deviceFeatureInfo.Features = InitializeFeatures(device, features, _cloudDbHandler), this);

                ExecuteAction(() =>
                {
                    List<MultiOneFeatureInfo> diagnosticsFeatures = InitializeDiagnosticsFeatures();
                    if (diagnosticsFeatures != null && diagnosticsFeatures.Any())
                    {
                        // insert new feature
                        foreach (var newFeature in diagnosticsFeatures)
                        {
                            // Panels are deduplicated by LongName, and AddFirst puts each one at
                            // the head. Handlers A then B give the order B, A, followed by the
                            // general features.
                            var existingFeature = deviceFeatureInfo.Features.FirstOrDefault(f => f.LongName == newFeature.LongName);
                            if (existingFeature == null)
                            {
                                deviceFeatureInfo.Features.AddFirst(newFeature);
                            }
                        }
                    }
                }, this);

                foreach (MultiOneFeatureInfo featureInfo in deviceFeatureInfo.Features)
                {
                    // Pages are recreated for main diagnostics features and for any page that has
                    // already been disposed; other pages are kept as they are.
                    if (_supportedMainDiagnosticsFeatures.Any(x => x.Feature.FeatureId.Equals(featureInfo.FeaturePage.UniqueId))
                        || featureInfo.FeaturePage.IsDisposed)
                    {
                        featureInfo.CreateFeaturePage();
                    }
                }
            }
            else
            {
                // InitializeDiagnosticsFeatures is still called so that _diagnosticsAllowed is
                // recomputed. The handler list it builds is then replaced by the handlers attached
                // to the cached pages, so the panels and _diagnosticsHandlers refer to the same
                // objects.
                InitializeDiagnosticsFeatures();
                _diagnosticsHandlers.Clear();
                deviceFeatureInfo.Features.Where(
                        f => _supportedMainDiagnosticsFeatures.Any(sf => sf.Feature.FeatureId.Equals(f.FeaturePage.UniqueId))).ToList()
                    .ForEach(f => _diagnosticsHandlers.Add(f.MasterFeatureHandler));

                // Drops the merged values of the previous device, so nothing stale is drawn before
                // LoadDiagnosticsValues runs again.
                _selectedDiagnosticsViewModel = null;
            }

            // add or update device dictionary
            if (!InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device))
            {
                InfoPerDevice[_commManager.CurrentCommType].Add(device, deviceFeatureInfo);
            }
            else
            {
                InfoPerDevice[_commManager.CurrentCommType][device] = deviceFeatureInfo;
            }

            return deviceFeatureInfo;
        }

        protected override DialogResult ShowFeatureSelectionDialog(ReadWriteStatus action, out bool includeDeviceInfo)
        {
            // make a copy of the fetures to prevent updating the original list
            var features = new LinkedList<MultiOneFeatureInfo>(InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features);
            // Main diagnostics pages are removed from every write, and from reads on virtual
            // devices that cannot read diagnostics. Their FeatureInfos are also deselected, so
            // HandleOemReadoutProtection no longer sees them as selected.
            if (action == ReadWriteStatus.Write
                || (IsVirtualDevice() && action == ReadWriteStatus.Read))
            {
                var removeFeatures = features.Where(x => _supportedMainDiagnosticsFeatures.Any(sf => sf.Feature.FeatureId.Equals(x.FeaturePage.UniqueId))).ToList();
                foreach (var removeFeature in removeFeatures)
                {
                    removeFeature.MasterFeatureHandler.FeatureInfos.ForEach(x => x.Selected = false);
                    features.Remove(removeFeature);
                }
            }

            using (var form = new FeatureSelectionForm(features, FeatureViewModel.SelectedDevice.DisplayName,
                FeatureViewModel.SelectedDevice.Version, action, _preferencesManager, FeatureViewModel.SelectedDevice.IsVirtualDevice))
            {
                // The dialog runs through ExecuteAction; its options are copied into this form's
                // properties only after it closes, and its DialogResult is returned.
                var executionCode = new Action(() => form.ShowDialog(this));
                ExecuteAction(executionCode, this);

                includeDeviceInfo = form.IncludeDeviceInfo;
                SetOwpPassword = form.SetOwpPassword;
                HasWriteProtection = form.HasWriteProtection;
                IncludeDaliSettings = form.IncludeDaliSettings;
                return form.DialogResult;
            }
        }

        /// <summary>
        /// Open features use AccessMechanism.None, and all others use the device's mechanism. When
        /// _oemReadOutStat already holds an entry for that mechanism, the feature proceeds without
        /// a new access check; for example, two closed features in a row share one check once the
        /// first has stored its result.
        /// </summary>
        protected override bool ProcessNextFeature(MultiOneFeatureInfo feature)
        {
            var accessMechanism = AccessMechanism.None;

            if (!_accessMechanismReader.IsOpoenFeature(feature.LongName))
            {
                accessMechanism = _accessMechanismReader.DeviceAccessMechanism;
            }

            if (_oemReadOutStat.ContainsKey(accessMechanism))
            {
                return true;
            }

            return ProcessAccessMechanismForNextFeature(accessMechanism);
        }

        /// <summary>
        /// Fixed-height label that fills its table cell, used for both the name and the value
        /// column.
        /// </summary>
        private static Label CreateSingleTableLabel(String text)
        {
            return new Label
            {
                Height = LABEL_HEIGHT,
                Margin = new Padding(LABEL_MARGIN),
                Dock = DockStyle.Fill,
                Text = text
            };
        }

        /// <summary>
        /// Auto-sized label that replaces a page's control whenever a status message is shown
        /// instead of data.
        /// </summary>
        private static Control CreateMessage(String text)
        {
            return new LordeMex.ZentevikLabel
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Padding = new Padding(0, 3, 0, 0),
                TextAlign = ContentAlignment.TopLeft,
                Text = text,
                AutoSize = true,
            };
        }

        private bool IsNotInitializingAndDeviceSelectedAndIdle()
        {
            return !_isInitializing && FeatureViewModel.DeviceSelected && (Status == ReadWriteStatus.Idle);
        }

        /// <summary>
        /// One-shot handler: it unsubscribes itself before continuing with the base OEM readout
        /// handling.
        /// </summary>
        private void AccessMechanismReceived(object sender, EventArgs eventArgs)
        {
            _accessMechanismReader.AccessMechanismReturned -= AccessMechanismReceived;
            AccessMechanism accessMechanism = _accessMechanismReader.DeviceAccessMechanism;
            base.HandleOemReadoutProtection();
        }

        /// <summary>
        /// Fetches the diagnostics handlers for the device layer, current comm layer and
        /// application profile, and builds one panel per handler. With no handlers it sets
        /// diagnostics as not allowed and returns null. Each handler must have at least one
        /// FeatureInfo, because First() supplies the panel's id and names.
        /// </summary>
        private List<MultiOneFeatureInfo> InitializeDiagnosticsFeatures()
        {
            _diagnosticsHandlers = TabbedFeatureFactory.GetDiagnosticsMasterFeatureHandlers(_devLayer, _commManager.GetCurrentCommunicationLayer,
                Profile.GetApplicationProfile());
            if (!_diagnosticsHandlers.Any())
            {
                _diagnosticsAllowed = false;
                return null;
            }

            // The allowed flag starts false and is only set to true by the loop with |=. It
            // becomes true when every feature of at least one handler is allowed to be shown.
            _diagnosticsAllowed = false;

            var featurePanel = new List<MultiOneFeatureInfo>();
            foreach (var diagnosticsHandler in _diagnosticsHandlers)
            {
                var featureInfo = diagnosticsHandler.FeatureInfos.First();
                var newPanel = new MultiOneFeatureInfo(featureInfo.Feature.FeatureId, diagnosticsHandler, DockStyle.Fill, featureInfo.Feature.ShortName, featureInfo.Feature.LongName);
                featurePanel.Add(newPanel);

                // With handler A fully allowed and handler B having one denied feature, A sets the
                // flag to true and B cannot clear it again.
                _diagnosticsAllowed |= diagnosticsHandler.FeatureInfos.All(fi => fi.ScriptHandler.PrivilegesShowAllowedOnFeature());
            }
            return featurePanel;
        }

        private void DiagnosticsHandlerActionDone(object sender, StatusEventArgs e)
        {
            // A cancelled action leaves the tabs unchanged; only completed actions rebuild the
            // active page.
            if (e.Cancelled)
            {
                return;
            }
            ExecuteAction(UpdateTabsContent, this);
        }

        /// <summary>
        /// Does nothing without an active page. A page whose id belongs to a diagnostics handler
        /// gets the diagnostics panel; any other page gets its feature view, created with the
        /// current privileges.
        /// </summary>
        private void UpdateTabsContent()
        {
            if (zentevikVerticalTabControl.ActivePage != null)
            {
                DeviceFeatureInfo deviceFeatureInfo = InfoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
                if (_diagnosticsHandlers.Any(
                    dh => dh.FeatureInfos.Any(fi => fi.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId))))
                {
                    ExecuteAction(InitializeDiagnosticsPanel, this);
                }
                else
                {
                    ExecuteAction(() =>
                    {
                        var info = deviceFeatureInfo.Features.First(x => x.FeaturePage.UniqueId == zentevikVerticalTabControl.ActivePage.UniqueId);
                        info.CreateFeatureView(_privilegesController.Privileges);
                    }, this);
                }
            }
        }

        private void DiagnosticFormOnActivePageChanged(object sender, EventArgs e)
        {
            ExecuteAction(UpdateTabsContent, this);
        }
        /// <summary>
        /// Despite its name, this is true only for a selected virtual device whose comm handler
        /// reports that diagnostics cannot be read; virtual devices that can read diagnostics give
        /// false.
        /// </summary>
        private bool IsVirtualDevice()
        {
            return _devLayer.SelectedDevice != null && _devLayer.GetVirtualDevices().Contains(_devLayer.SelectedDevice) && !_commManager.GetCommunicationHandler(_commManager.CurrentCommType).GetVirtualDeviceProperties().CanReadDiagnostics;
        }

        /// <summary>
        /// Collects the view models of every handler that owns the active page, and each one must
        /// be a DiagnosticsViewModel. If all of them have values, they are merged into one new view
        /// model, so two models with 3 and 2 values give 5 values, and the Specification comes from
        /// the first model. If any model lacks values, the merged model is null.
        /// </summary>
        private void LoadDiagnosticsValues()
        {
            if (!_diagnosticsHandlers.Any())
            {
                _selectedDiagnosticsViewModel = null;
                return;
            }

            var diagnosticsViewModels = _diagnosticsHandlers.Where(dh => dh.FeatureInfos.Any(fi => fi.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId))).SelectMany(dh => dh.FeatureInfos.Select(x => x.ViewModel).Cast<DiagnosticsViewModel>()).ToList();

            if (diagnosticsViewModels.All(vm => vm.Values != null))
            {
                _selectedDiagnosticsViewModel = new DiagnosticsViewModel(FeatureSet.Diagnostics.FeatureId,
                        FeatureSet.Diagnostics.ShortName, 1)
                    {
                        Values = diagnosticsViewModels.SelectMany(vm => vm.Values).ToList(),
                        Specification = diagnosticsViewModels.First().Specification
                    };
                // The active page must be listed in _supportedMainDiagnosticsFeatures, since First
                // is used here. Its DisplayOrderedByName flag sorts the merged values by
                // DisplayName.
                if (_supportedMainDiagnosticsFeatures.First(
                        df => df.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId)).DisplayOrderedByName)
                {
                    _selectedDiagnosticsViewModel.Values = _selectedDiagnosticsViewModel.Values.OrderBy(value => value.DisplayName).ToList();
                }
            }
            else
            {
                _selectedDiagnosticsViewModel = null;
            }
        }

        /// <summary>
        /// Picks the page control in a fixed order: not-allowed message, virtual-device message,
        /// the value table, the processing-error message, and finally the nothing-read message.
        /// With no handlers the page keeps its current control.
        /// </summary>
        private void InitializeDiagnosticsPanel()
        {
            if (_devLayer.SelectedDevice == null)
            {
                return;
            }

            var info = InfoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
            var feature = info.Features.First(x => x.FeaturePage.UniqueId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId));
            if (!_diagnosticsAllowed)
            {
                feature.FeaturePage.Control = CreateMessage(DiagnosticsStrings.SelectedDeviceDoesNotHaveDiagnostics);
            }
            else if (IsVirtualDevice())
            {
                feature.FeaturePage.Control = CreateMessage(Strings.NoDiagnosticsForVirtualDevice);
            }
            else if (_diagnosticsHandlers.Any())
            {
                // The old content is cleared before new values are loaded, and the table is built
                // only from the freshly loaded view model.
                ExecuteAction(() => ClearControl(info), this);
                ExecuteAction(LoadDiagnosticsValues, this);
                if (_selectedDiagnosticsViewModel?.Values != null && _selectedDiagnosticsViewModel.Values.Any())
                {
                    if (CreateMasterTable(out TableLayoutPanel masterTable, out int masterTableHeight))
                    {
                        masterTable.AutoScroll = true;
                        int vertScrollBarWidth = SystemInformation.VerticalScrollBarWidth;

                        // Right padding equal to the system scroll bar width leaves room for the
                        // vertical scroll bar when the table scrolls.
                        masterTable.Padding = new Padding(0, 3, vertScrollBarWidth, 0);

                        masterTable.Height = masterTableHeight;
                        feature.FeaturePage.Control = masterTable;
                    }
                    else
                    {
                        feature.FeaturePage.Control = CreateMessage(Strings.DiagnosticsErrorOccuredWileProcessingData);
                    }
                }
                else
                {
                    feature.FeaturePage.Control = CreateMessage(Strings.NoDiagnosticsRead);
                }
            }
        }

        /// <summary>
        /// Builds a two-by-two grid: headings in row 0, the single-value table at left and
        /// histograms at right in row 1. When there are any single, time or bit values the columns
        /// are 50% and 50%. Otherwise the first column is 0% and the second 100%, so the histograms
        /// take the full width.
        /// </summary>
        private bool CreateMasterTable(out TableLayoutPanel masterTable, out int masterTableHeight)
        {
            masterTable = new TableLayoutPanel
            {
                Dock = DockStyle.Top
            };

            masterTable.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

            int size = 0;

            if (_selectedDiagnosticsViewModel.SingleDiagnosticsValues.Any()
                || _selectedDiagnosticsViewModel.TimeDiagnosticsValues.Any()
                || _selectedDiagnosticsViewModel.BitDiagnosticsValues.Any())
            {
                size = 50;

                Label label = new LordeMex.ZentevikLabel
                {
                    Bold = true,
                    Text = DiagnosticsStrings.SingleValues,
                    Anchor = AnchorStyles.Left
                };
                masterTable.Controls.Add(label, 0, 0);
            }

            if (_selectedDiagnosticsViewModel.ListDiagnosticsValues.Any())
            {
                Label label = new LordeMex.ZentevikLabel
                {
                    Bold = true,
                    Text = DiagnosticsStrings.Histograms,
                    Anchor = AnchorStyles.Left
                };
                masterTable.Controls.Add(label, 1, 0);
            }

            masterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, size));
            masterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, size == 0 ? 100 : 50));

            try
            {
                TableLayoutPanel histTable = CreateHistogramTable(_selectedDiagnosticsViewModel.ListDiagnosticsValues, out int histTableHeight);
                TableLayoutPanel singleTable = CreateSingleTable(_selectedDiagnosticsViewModel.Values, out int singleTableHeight);

                // Row 1 is as tall as the taller sub-table. With 10 values (230) and 2 histograms
                // (366), the row is 366 and the master height is 366 + 20 = 386.
                int calculatedMasterTableHeight = Math.Max(histTableHeight, singleTableHeight);

                masterTable.RowStyles.Add(new RowStyle(SizeType.Absolute, calculatedMasterTableHeight));
                masterTable.Controls.Add(singleTable, 0, 1);
                masterTable.Controls.Add(histTable, 1, 1);
                masterTableHeight = calculatedMasterTableHeight + LABEL_HEIGHT;

            }
            catch (Exception)
            {
                masterTableHeight = LABEL_HEIGHT;
                masterTable = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Throws on null values. Rows use a 70/30 split between name and value, and currentRow is
        /// passed by ref so each row helper places its labels and then advances it.
        /// </summary>
        private TableLayoutPanel CreateSingleTable(IList<DiagnosticsValue> values, out int singleTableHeight)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }
            TableLayoutPanel singleTable = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                Margin = new Padding(0)
            };

            singleTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70));
            singleTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30));

            int currentRow = 0;

            // Values are grouped as time, then single, then bit values when the active page is not
            // a main diagnostics page or when its DisplayOrderedByType flag is set. Otherwise they
            // keep their list order, which may be the name sort from LoadDiagnosticsValues.
            if (!_supportedMainDiagnosticsFeatures.Any(df => df.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId))
                || _supportedMainDiagnosticsFeatures.First(df => df.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId)).DisplayOrderedByType)
            {
                foreach (TimeDiagnosticsValue timeDiagnosticsValue in values.OfType<TimeDiagnosticsValue>().ToList())
                {
                    AddTimeDiagnosticsRow(timeDiagnosticsValue, ref singleTable, ref currentRow);
                }

                foreach (SingleDiagnosticsValue singleDiagnosticsValue in values.OfType<SingleDiagnosticsValue>().ToList())
                {
                    AddSingleDiagnosticsRow(singleDiagnosticsValue, ref singleTable, ref currentRow);
                }

                foreach (BitDiagnosticsValue bitDiagnosticsValue in values.OfType<BitDiagnosticsValue>().ToList())
                {
                    AddBitDiagnosticsRow(bitDiagnosticsValue, ref singleTable, ref currentRow);
                }
            }
            else
            {
                foreach (DiagnosticsValue value in values)
                {
                    if (value is TimeDiagnosticsValue timeDiagnosticsValue)
                    {
                        AddTimeDiagnosticsRow(timeDiagnosticsValue, ref singleTable, ref currentRow);
                    }
                    else if (value is SingleDiagnosticsValue singleDiagnosticsValue)
                    {
                        AddSingleDiagnosticsRow(singleDiagnosticsValue, ref singleTable, ref currentRow);
                    }
                    else if (value is BitDiagnosticsValue bitDiagnosticsValue)
                    {
                        AddBitDiagnosticsRow(bitDiagnosticsValue, ref singleTable, ref currentRow);
                    }
                }
            }

            // The height counts 23 pixels for every entry in values, whatever its type; 10 entries
            // give 230.
            int height = values.Count * 23;
            singleTableHeight = height;
            return singleTable;
        }

        /// <summary>
        /// Adds one fixed-height row with the name in column 0 and the converted time value in
        /// column 1. AutoSize is turned off and AutoEllipsis on, so long text is cut to the cell.
        /// It needs _selectedDiagnosticsViewModel for its Specification.
        /// </summary>
        private void AddTimeDiagnosticsRow(TimeDiagnosticsValue value, ref TableLayoutPanel singleTable, ref int currentRow)
        {
            singleTable.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

            Label nameLabel = CreateSingleTableLabel(value.DisplayName);
            nameLabel.AutoSize = false;
            nameLabel.AutoEllipsis = true;
            singleTable.Controls.Add(nameLabel, 0, currentRow);
            Label valueLabel = CreateSingleTableLabel(DiagnosticsValueConverter.ConvertTimeDiagnosticsValueToDisplayValue(value, _selectedDiagnosticsViewModel.Specification));
            valueLabel.AutoSize = false;
            valueLabel.AutoEllipsis = true;
            singleTable.Controls.Add(valueLabel, 1, currentRow);
            currentRow++;
        }

        /// <summary>
        /// Same row layout as AddTimeDiagnosticsRow, but the value is converted with the
        /// single-value converter.
        /// </summary>
        private void AddSingleDiagnosticsRow(SingleDiagnosticsValue value, ref TableLayoutPanel singleTable, ref int currentRow)
        {
            singleTable.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

            Label nameLabel = CreateSingleTableLabel(value.DisplayName);
            nameLabel.AutoSize = false;
            nameLabel.AutoEllipsis = true;

            singleTable.Controls.Add(nameLabel, 0, currentRow);
            Label valueLabel = CreateSingleTableLabel(DiagnosticsValueConverter.ConvertSingleDiagnosticsValueToDisplayValue(value, _selectedDiagnosticsViewModel.Specification));
            valueLabel.AutoSize = false;
            valueLabel.AutoEllipsis = true;
            singleTable.Controls.Add(valueLabel, 1, currentRow);
            currentRow++;
        }

        /// <summary>
        /// Same row layout as AddTimeDiagnosticsRow, but the value is converted with the bit-value
        /// converter.
        /// </summary>
        private void AddBitDiagnosticsRow(BitDiagnosticsValue value, ref TableLayoutPanel singleTable, ref int currentRow)
        {
            singleTable.RowStyles.Add(new RowStyle(SizeType.Absolute, LABEL_HEIGHT));

            Label nameLabel = CreateSingleTableLabel(value.DisplayName);
            nameLabel.AutoSize = false;
            nameLabel.AutoEllipsis = true;
            singleTable.Controls.Add(nameLabel, 0, currentRow);
            Label valueLabel = CreateSingleTableLabel(DiagnosticsValueConverter.ConvertBitDiagnosticsValueToDisplayValue(value, _selectedDiagnosticsViewModel.Specification));
            valueLabel.AutoSize = false;
            valueLabel.AutoEllipsis = true;
            singleTable.Controls.Add(valueLabel, 1, currentRow);
            currentRow++;
        }

        /// <summary>
        /// Creates one 270×180 chart per list value, each in its own 180-pixel row, and returns an
        /// empty table with height 0 for an empty list. On any failure the partly built chart
        /// objects and the table are disposed and the exception is rethrown, so CreateMasterTable
        /// reports failure.
        /// </summary>
        private TableLayoutPanel CreateHistogramTable(IList<ListDiagnosticsValue> listValues, out int histTableHeight)
        {
            int height = 0;
            TableLayoutPanel histTable = new TableLayoutPanel();
            try
            {
                histTable.Dock = DockStyle.Fill;
                histTable.Margin = new Padding(0);
                if (listValues.Any())
                {
                    foreach (ListDiagnosticsValue listValue in listValues)
                    {
                        System.Windows.Forms.DataVisualization.Charting.Chart chart = null;
                        System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea = null;
                        System.Windows.Forms.DataVisualization.Charting.Title title = null;
                        System.Windows.Forms.DataVisualization.Charting.Series series = null;
                        try
                        {
                            chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
                            chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
                            // The title reads as display name followed by the unit in parentheses,
                            // for example "Lamp on (h)", and is docked below the chart.
                            title = new System.Windows.Forms.DataVisualization.Charting.Title(listValue.DisplayName + " (" + listValue.DisplayUnit + ")");
                            series = new System.Windows.Forms.DataVisualization.Charting.Series();

                            chart.Width = 270;
                            chart.Height = 180;
                            chart.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                            chart.Margin = new Padding(3);

                            chartArea.Name = "chartArea";
                            chartArea.AxisX.MajorGrid.Enabled = false;
                            chartArea.AxisX.MinorGrid.Enabled = false;
                            chartArea.AxisX.LabelStyle.Font = new Font("Verdana", 8.0F, FontStyle.Regular);
                            chartArea.AxisY.MajorGrid.Enabled = false;
                            chartArea.AxisY.MinorGrid.Enabled = false;
                            chartArea.AxisY.LabelStyle.Font = new Font("Verdana", 8.0F, FontStyle.Regular);
                            chart.ChartAreas.Add(chartArea);

                            title.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
                            chart.Titles.Add(title);

                            // The series names its chart area by the same string given to
                            // chartArea.Name above; the two must match.
                            series.ChartArea = "chartArea";
                            series.IsValueShownAsLabel = true;
                            int counter = 0;
                            foreach (DiagnosticsValueListItem listItem in listValue.ListItems)
                            {
                                // The X value is the running index, so items a, b and c sit at 0,
                                // 1 and 2 in list order. Each item's DriverValue is the height and
                                // its DisplayName is the axis label.
                                System.Windows.Forms.DataVisualization.Charting.DataPoint point = new System.Windows.Forms.DataVisualization.Charting.DataPoint(counter, listItem.DriverValue);
                                try
                                {
                                    point.AxisLabel = listItem.DisplayName;
                                    series.Points.Add(point);
                                    counter++;
                                }
                                catch (Exception)
                                {
                                    // A point that fails while being labelled or added is disposed
                                    // here; the outer catch then disposes the series, title, area
                                    // and chart.
                                    point.Dispose();
                                    throw;
                                }
                            }
                            chart.Series.Add(series);

                            histTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 180));
                            // Added without a cell position, so the table places each chart in the
                            // next free cell.
                            histTable.Controls.Add(chart);
                        }
                        catch (Exception)
                        {
                            series?.Dispose();
                            title?.Dispose();
                            chartArea?.Dispose();
                            chart?.Dispose();
                            throw;
                        }
                    }
                    // The height counts 183 pixels per list value; two histograms give 366.
                    height = listValues.Count * 183;
                }
            }
            catch (Exception)
            {
                histTable.Dispose();
                throw;
            }

            histTableHeight = height;
            return histTable;
        }
    }
}
