/*
 * Shows the selected device's energy meter readings as tabs in a feature form and lets the user
 * reset the meter. When a device's features are initialized, one page is built per energy meter
 * handler from the factory, and the result is cached per communication type and device in
 * InfoPerDevice. A page change or a finished communication runs UpdateTabsContent, which loads the
 * active page's values from the handlers' view models and renders them as a four-column table, or
 * a message when nothing can be shown. Energy meter pages are left out of write selection, and out
 * of reads on virtual devices that cannot read the meter. The reset button sets a flag on the
 * energy meter view model and then starts a write through Reset.
 */
using DeviceLayerInterface;
using FeaturesHandler;
using FeaturesHandler.MasterFeatureHandler;
using FeatureEnergyMeter;
using FeatureGenerics.ViewModel;
using MultiOne.Privileges;
using Scheduler;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;
using CommLayerInterface;
using LordeMex;
using Traceability;

namespace MultiOne.Forms.FeaturesForm
{
    internal class EnergyMeterForm : FeaturesForm
    {
        #region Private constants

        /// <summary>
        /// Fixed height and margin used for every table label, including the value rows.
        /// </summary>
        private const int LABEL_HEIGHT = 20;
        private const int LABEL_MARGIN = 3;

        private const int MASTER_TABLE_HEADER_HEIGHT = 20;
        /// <summary>
        /// Column widths of the value table: name, value and unit get fixed pixel widths, and the
        /// last column takes all remaining width.
        /// </summary>
        private const int MASTER_TABLE_COL1_ABSOLUTE = 225;
        private const int MASTER_TABLE_COL2_ABSOLUTE = 150;
        private const int MASTER_TABLE_COL3_ABSOLUTE = 100;
        private const int MASTER_TABLE_COL4_PERCENT = 100;

        #endregion

        #region Private Members

        /// <summary>
        /// Feature ids that mark a page as an energy meter page; they separate energy meter entries
        /// from the other features in reads, writes and the selection dialog.
        /// </summary>
        private readonly List<IFeatures> _supportedEnergyMeterFeatures = new()
        {
            FeatureSet.EnergyMeter,
            FeatureSet.DiiAEnergyMeter,      
        };

        private readonly PrivilegesController _privilegesController;
        private readonly PreferencesManager _preferencesManager;
        /// <summary>
        /// True when at least one energy meter handler has every feature allowed to be shown;
        /// recomputed each time the energy meter features are built.
        /// </summary>
        private bool _isEnergyMeterAllowed;
        /// <summary>
        /// When true, the table has no reset button; refreshed from the energy meter view model
        /// whenever the main energy meter page is shown.
        /// </summary>
        private bool _autoResetEnergy = true;

        /// <summary>
        /// Handlers backing the energy meter pages; filled by InitializeEnergyMeterFeatures or
        /// rebuilt from an already cached device's features.
        /// </summary>
        private List<IMasterFeatureHandler> _energyHandlers;

        /// <summary>
        /// Values for the active page; null means nothing was read, and the page then shows a
        /// message instead of a table.
        /// </summary>
        private List<EnergyMeterValue> _selectedEnergyMeterViewModelData;

        #endregion

        #region Constructor


        /// <summary>
        /// The view model's events drive the form: a replaced view model reselects the device, and
        /// a finished communication refreshes the tabs.
        /// </summary>
        internal EnergyMeterForm(FormData formData, PrivilegesController privilegesController, ITraceabilityController traceabilityController) : base(formData, Strings.EnergyMeterFeaturesTabName, traceabilityController)
        {
            _privilegesController = privilegesController;
            _preferencesManager = formData.PreferencesManager;

            FeatureViewModel = new EnergyMeterDeviceViewModel(formData.DeviceLayer);

            // register event handler for energy meter
            FeatureViewModel.ViewModelReplaced += DevLayerDeviceSelectedEvent;
            FeatureViewModel.DeviceInitialized += DeviceOnDeviceInitializedEvent;
            FeatureViewModel.CommFinalizationDone += EnergyMeterHandlerActionDone;
            OnActivePageChanged = new EventHandler(EnergyMeterFormOnActivePageChanged);
        }

        #endregion

        #region Overrides

        public override bool CanRead()
        {
            CheckDisposedStatus();

            // Reading needs an idle, selected and initialized device, the energy meter to be
            // allowed, and cached features for this device under the current communication type.
            var isCommActionAllowed = IsNotInitializingAndDeviceSelectedAndIdle()
                      && _isEnergyMeterAllowed
                      && (_devLayer.SelectedDevice != null)
                      && FeatureViewModel.Features.Any()
                      && InfoPerDevice[_commManager.CurrentCommType].ContainsKey(FeatureViewModel.SelectedDevice)
                      && InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any();

            // A virtual device that cannot read the energy meter may read only if it has at least
            // one feature that is not an energy meter page.
            if (IsVirtualDevice())
            {
                return isCommActionAllowed &&
                       InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Any(x => !_supportedEnergyMeterFeatures.Any(sf => sf.FeatureId.Equals(x.FeaturePage.UniqueId)));
            }
            return isCommActionAllowed;
        }

        /// <summary>
        /// Decides the access mechanism for the next feature: open features need none, and so does
        /// "Energy Meter" when the view model has no SrPowerSupply feature; every other feature
        /// uses the device's mechanism.
        /// </summary>
        protected override bool ProcessNextFeature(MultiOneFeatureInfo feature)
        {
            var accessMechanism = CapabilitiesModule.AccessMechanism.None;

            if (!_accessMechanismReader.IsOpoenFeature(feature.LongName))
            {
                //if the feature is the energy meter, then need to know if it has own access mechanism
                //meaning that energy meter feature requires access to SRPowerSupply register
                if (feature.LongName == "Energy Meter" && FeatureViewModel.Features.FirstOrDefault(f => f.FeatureId == FeatureSet.SrPowerSupply.FeatureId) == null)
                {
                    accessMechanism = CapabilitiesModule.AccessMechanism.None;
                }
                else
                {
                    accessMechanism = _accessMechanismReader.DeviceAccessMechanism;
                }
            }

            return ProcessAccessMechanismForNextFeature(accessMechanism);
        }

        /// <summary>
        /// Starts a write of the selected features. Focus is taken first so that a field still
        /// being edited is validated before the values are collected.
        /// </summary>
        public override void Reset()
        {
            CheckDisposedStatus();

            //Call the form.focus to finish to process field validating if the user presses enter when the focus is inside the fields
            Threading.ExecuteAction(() => Focus(), this);
            TraceabilityError = false;

            // When the preconditions fail, the status and GUI are left unchanged.
            if (!CheckPreConditions())
            {
                return;
            }

            Status = ReadWriteStatus.TryingToWrite;
            FeatureGuiEnabled(false);
            CommunicationStatus = true;

            // Exactly one of three paths reaches DeviceCommInitializationDone: a waiting form
            // while initialization needs user feedback, a silent initialization, or a direct call
            // when no initialization is needed.
            var deviceCommunicationFeedbackRequired = FeatureViewModel.InitializationRequiresUserAction(out string waitingFormCaption, out string waitingMessage);

            var featuresToWrite = GetFeaturesToWrite();

            if (deviceCommunicationFeedbackRequired)
            {
                //show a progress bar while the the FeatureManager initialize itself
                FeatureViewModel.CommInitializationDone += DeviceCommInitializationDone;
                ShowWaitingForm(() => FeatureViewModel.InitializeCommunication(Status, featuresToWrite, null), waitingFormCaption, waitingMessage, CanAbortInitialize());
            }
            else if (FeatureViewModel.InitializationRequired())
            {
                FeatureViewModel.CommInitializationDone += DeviceCommInitializationDone;
                FeatureViewModel.InitializeCommunication(Status, featuresToWrite, null);
            }
            else
            {
                // No initialization is needed, so completion is reported at once with a success
                // status.
                DeviceCommInitializationDone(this, new StatusEventArgs(true, false));
            }
        }

        /// <summary>
        /// If any energy meter feature is selected and the device still needs communication
        /// initialization, the access mechanism is read first; OnAccessMechanismReceived then
        /// continues with the base handling. Otherwise the base handling runs directly.
        /// </summary>
        protected override void HandleOemReadoutProtection()
        {
            _oemReadOutStat.Clear();
         
            if (InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features.Where(x => _supportedEnergyMeterFeatures.Any(sf => sf.FeatureId.Equals(x.FeaturePage.UniqueId))).SelectMany(x => x.MasterFeatureHandler.FeatureInfos).Any(x => x.Selected))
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
        /// Goes straight to the base handling, skipping this class's access mechanism check.
        /// </summary>
        protected override void OnAccessLevelSet()
        {
            base.HandleOemReadoutProtection();
        }

        protected override void OnAccessMechanismReceived()
        {
            base.HandleOemReadoutProtection();
        }

        protected override void Dispose(bool disposing)
        {
            // The view model handler is detached before the base dispose, so a late communication
            // event does not refresh a disposed form.
            FeatureViewModel.CommFinalizationDone -= EnergyMeterHandlerActionDone;
            _energyHandlers?.Clear();
            _selectedEnergyMeterViewModelData = null;
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the window for the selected device: the window is cleared, the feature info is
        /// built or reused, and then either the feature panels or a not-supported state is shown.
        /// _isInitializing stays true while this runs, which blocks CanRead.
        /// </summary>
        protected override void InitDeviceFeatures(List<IFeatureInfo> features)
        {
            Threading.ExecuteAction(ClearWindow, this);

            _isInitializing = true;

            var info = InitInfoPerDevice(FeatureViewModel.SelectedDevice, features);
            if (info.Features.Any())
            {
                Threading.ExecuteAction(() => ShowFeaturePanels(info.Features), this);

                // The vertical tab control is hidden for a virtual device that cannot read the
                // energy meter, because no energy meter page can be used there.
                if (IsVirtualDevice())
                {
                    Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = false, this);
                }
                else
                {
                    Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = true, this);
                }
            }
            else
            {
                // With no features, a device that supports write protection errors is marked as
                // not supported by the profile, and a message says so.
                if (FeatureViewModel.DeviceSelected && FeatureViewModel.SelectedDevice.DeviceProperties.SupportsWriteProtectionError)
                {
                    FeatureViewModel.SelectedDevice.Node.SupportStatus = NetworkLayout.SupportStatus.NotSupportedByProfile;
                    Threading.ExecuteAction(() => lblMessage.Text = Strings.NotSupportedDevice, this);
                }

                Threading.ExecuteAction(() => zentevikVerticalTabControl.Visible = false, this);
            }
             
            // The initialized event is raised before _isInitializing is cleared.
            if (IsInitializing)
            {
                InvokeInitializedEvent();
            }

            _isInitializing = false;
        }

        /// <summary>
        /// Reuses the cached info only when it already has features; otherwise starts from a new
        /// one. Either way the pages are created or refreshed, and the result is stored back under
        /// the current communication type.
        /// </summary>
        protected override DeviceFeatureInfo InitInfoPerDevice(IDevice device, List<IFeatureInfo> features)
        {
            var info = new DeviceFeatureInfo();

            if (InfoPerDevice[_commManager.CurrentCommType].ContainsKey(device) && InfoPerDevice[_commManager.CurrentCommType][device].Features.Any())
                info = InfoPerDevice[_commManager.CurrentCommType][device];

            CheckAndCreateFeaturePages(ref info);

            //update the new info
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

        protected override DialogResult ShowFeatureSelectionDialog(ReadWriteStatus action, out bool includeDeviceInfo)
        {
            // The dialog gets a new list that holds the device's feature entries, so removing
            // entries below leaves the cached per-device list intact.
            var listToFilter = new LinkedList<MultiOneFeatureInfo>(InfoPerDevice[_commManager.CurrentCommType][FeatureViewModel.SelectedDevice].Features);

            // Energy meter entries are dropped for writes, and for reads on a virtual device that
            // cannot read the meter. Their feature infos are also deselected, so they are not
            // processed even though the cached list still contains them.
            if (action == ReadWriteStatus.TryingToWrite || (IsVirtualDevice() && action == ReadWriteStatus.TryingToRead))
            {
                //Move features dialog for Write action should not have the EnergyMeter checkbox
                foreach (var item in
                  listToFilter
                  .Where(x => _supportedEnergyMeterFeatures.Any(sf => sf.FeatureId.Equals(x.FeaturePage.UniqueId)))
                  .ToList()
                  )
                {
                    item.MasterFeatureHandler.FeatureInfos.ForEach(x => x.Selected = false);
                    listToFilter.Remove(item);
                }
            }

            // The dialog is shown on the UI thread. Its choices (device info, OWP password, write
            // protection, DALI settings) are copied to the form before its result is returned.
            using (var form = new FeatureSelectionForm(listToFilter, FeatureViewModel.SelectedDevice.DisplayName, FeatureViewModel.SelectedDevice.Version, action, _preferencesManager, FeatureViewModel.SelectedDevice.IsVirtualDevice))
            {
                Threading.ExecuteAction(() => form.ShowDialog(this), this);
                includeDeviceInfo = form.IncludeDeviceInfo;
                SetOwpPassword = form.SetOwpPassword;
                HasWriteProtection = form.HasWriteProtection;
                IncludeDaliSettings = form.IncludeDaliSettings;
                return form.DialogResult;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Fill-docked, auto-sized label with ellipsis, used for every cell of the value table.
        /// </summary>
        private static Label CreateSingleTableLabel(string text, ContentAlignment alignment)
        {
            Label l = new();
            l.Height = LABEL_HEIGHT;
            l.Margin = new Padding(LABEL_MARGIN);
            l.Dock = DockStyle.Fill;
            l.Text = text;
            l.AutoSize = true;
            l.AutoEllipsis = true;
            l.TextAlign = alignment;
            return l;
        }
        /// <summary>
        /// Plain message control that replaces a page's content when no table can be shown.
        /// </summary>
        private static Control CreateMessage(string text)
        {
            ZentevikLabel lMessage = new();
            lMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            lMessage.Font = new Font("Verdana", 8);
            lMessage.Padding = new Padding(0, 3, 0, 0);
            lMessage.TextAlign = ContentAlignment.MiddleLeft;
            lMessage.Location = new Point(12, 9);
            lMessage.Size = new Size(58, 13);
            lMessage.Text = text;
            lMessage.AutoSize = true;
            return lMessage;
        }
        /// <summary>
        /// Fills row index with four cells: name, formatted value, unit and an empty filler. A
        /// missing value is shown as "NA".
        /// </summary>
        private static void AddValueToTable(TableLayoutPanel table, EnergyMeterValue value, int index)
        {
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));

            table.Controls.Add(CreateSingleTableLabel(value.DisplayName, ContentAlignment.MiddleLeft), 0, index);
            string valueToDisplay;
            if (value.DisplayValue.HasValue)
            {
                valueToDisplay = value.DisplayValue.Value.ToString();
                // A scale factor is applied only to nonzero values, by string editing rather than
                // arithmetic. Factor 100 turns 12 into "1200", and 10 turns 12 into "120". Other
                // factors leave the digits unchanged. A zero, or a value with no factor, goes to
                // the decimal-digit branch instead.
                if (valueToDisplay != "0" && value.DisplayValueFactor.HasValue)
                {
                    if (value.DisplayValueFactor.Value == 100f)
                    {
                        valueToDisplay += "00";
                    }
                    else if (value.DisplayValueFactor.Value == 10f)
                    {
                        valueToDisplay += "0";
                    }
                    else if (value.DisplayValueFactor.Value == 0.1f)
                    {
                        // For factor 0.1, a single digit is padded first so the point has a digit
                        // before it: 7 becomes "07" and then "0.7", and 123 becomes "12.3".
                        if (valueToDisplay.Length == 1)
                        {
                            valueToDisplay = "0" + valueToDisplay;
                        }

                        valueToDisplay = valueToDisplay.Insert(valueToDisplay.Length - 1, ".");
                    }
                    else if (value.DisplayValueFactor.Value == 0.01f)
                    {
                        // For factor 0.01, the value is padded to three digits before the point
                        // goes in two places from the end: 5 becomes "005" and then "0.05", 45
                        // becomes "0.45", and 1234 becomes "12.34".
                        if (valueToDisplay.Length < 3)
                        {
                            if (valueToDisplay.Length == 2)
                            {
                                valueToDisplay = "0" + valueToDisplay;
                            }
                            else
                            {
                                valueToDisplay = "00" + valueToDisplay;
                            }
                        }

                        valueToDisplay = valueToDisplay.Insert(valueToDisplay.Length - 2, ".");
                    }
                }
                else if (value.DisplayNumberOfDecimalDigits > 0)
                {
                    // A one-digit value is padded to two digits, and any value shorter than the
                    // decimal digit count is padded with zeros so the insert index stays valid.
                    // With 2 digits, 5 becomes "05" and then ".05".
                    if (valueToDisplay.Length == 1)
                    {
                        valueToDisplay = "0" + valueToDisplay;
                    }

                    valueToDisplay = valueToDisplay.PadLeft(value.DisplayNumberOfDecimalDigits, '0');

                    valueToDisplay = valueToDisplay.Insert(valueToDisplay.Length - value.DisplayNumberOfDecimalDigits, ".");
                }
            }
            else
            {
                valueToDisplay = "NA";
            }

            table.Controls.Add(CreateSingleTableLabel(valueToDisplay, ContentAlignment.MiddleRight), 1, index);
            table.Controls.Add(CreateSingleTableLabel(value.DisplayUnit, ContentAlignment.MiddleLeft), 2, index);
            table.Controls.Add(CreateSingleTableLabel(string.Empty, ContentAlignment.MiddleRight), 3, index);
        }

        /// <summary>
        /// Fills info with new pages only when it has no features. Pages are created for energy
        /// meter ids or for disposed pages. Otherwise the handlers are rebuilt from the cached
        /// features and the old values are dropped, so they are reloaded for the active page.
        /// </summary>
        private void CheckAndCreateFeaturePages(ref DeviceFeatureInfo info)
        {
            var result = info;

            //if features not available, initialize
            if (info.Features == null || !info.Features.Any())
            {
                result.Features = new LinkedList<MultiOneFeatureInfo>();

                // The features are built on the UI thread. AddFirst puts them in the reverse of
                // the handler order.
                Threading.ExecuteAction(() =>
                {
                    //get the new features to be tested
                    var features = InitializeEnergyMeterFeatures();
                    if (features.Any())
                    {
                        foreach (var item in features)
                        {
                            result.Features.AddFirst(item);
                        }
                    }
                }, this);

                if (result.Features.Any())
                {
                    foreach (var multiOneFeatureInfo in result.Features)
                    {
                        if (_supportedEnergyMeterFeatures.Any(x => x.FeatureId.Equals(multiOneFeatureInfo.FeaturePage.UniqueId)) || multiOneFeatureInfo.FeaturePage.IsDisposed)
                            multiOneFeatureInfo.CreateFeaturePage();
                    }
                }
            }
            else //features available
            {
                _energyHandlers.Clear();
                info.Features.ToList().ForEach(f => _energyHandlers.Add(f.MasterFeatureHandler));
                _selectedEnergyMeterViewModelData = null;
            }

            info = result;
        }

        /// <summary>
        /// Checks if is not initializing, If a device is selected and State Machine is Idle
        /// </summary>
        /// <returns></returns>
        private bool IsNotInitializingAndDeviceSelectedAndIdle()
        {
            return !_isInitializing && FeatureViewModel.DeviceSelected && Status == ReadWriteStatus.Idle;
        }

        /// <summary>
        /// True only for a selected virtual device whose current communication handler reports that
        /// it cannot read the energy meter; virtual devices that can read it count as real here.
        /// </summary>
        private bool IsVirtualDevice()
        {
            return _devLayer.SelectedDevice != null
            && _devLayer.GetVirtualDevices().Contains(_devLayer.SelectedDevice) 
            && !_commManager.GetCommunicationHandler(_commManager.CurrentCommType).GetVirtualDeviceProperties().CanReadEnergyMeter;
        }

        /// <summary>
        /// Sets the content of the active energy meter page: a message when the meter is not
        /// allowed or cannot be read, the value table when values were loaded, and a "not read"
        /// message when there are none.
        /// </summary>
        private void InitializeView()
        {
            if (_devLayer.SelectedDevice == null)
                return;

            var info = InfoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
            var featureInfo = info.Features.First(x => x.FeaturePage.UniqueId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId));

            //Show not supported message for non supported devices or null features
            if (!_isEnergyMeterAllowed || IsVirtualDevice())
            {
                featureInfo.FeaturePage.Control = CreateMessage(EnergyMeterStrings.NoDeviceSelectedOrNoEnergyMeter);
            }
            else if (_energyHandlers.Any()) //if features; is not null
            {
                Threading.ExecuteAction(() => ClearControl(info), this);

                // The values are loaded on the UI thread before the null check below, so the
                // decision uses the values of the current active page.
                Threading.ExecuteAction(LoadEnergyMeterValues, this);
                if (_selectedEnergyMeterViewModelData != null)
                {

                    TableLayoutPanel masterTable = CreateMasterTable();
                    masterTable.AutoScroll = true;
                    var w = SystemInformation.VerticalScrollBarWidth;
                    // The right padding equals the scrollbar width, so the vertical scrollbar does
                    // not cover the value and unit columns.
                    masterTable.Padding = new Padding(0, 3, w, 0);
                    masterTable.Height = 300;         

                    featureInfo.FeaturePage.Control = masterTable;
                }
                else
                {
                    featureInfo.FeaturePage.Control = CreateMessage(Strings.NoEnergyMeterRead);
                }
            }
        }

        /// <summary>
        /// Collects the values of every handler with a feature info for the active page. Each view
        /// model is cast to IEnergyMeterValues, and Cast throws if one does not implement it. An
        /// empty result is stored as null.
        /// </summary>
        private void LoadEnergyMeterValues()
        {
            if (!_energyHandlers.Any())
            {
                _selectedEnergyMeterViewModelData = null;
                return;
            }

            var energyHandlerDataViewModels = _energyHandlers
                .Where(dh => dh.FeatureInfos.Any(fi => fi.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId)))
                .SelectMany(dh => dh.FeatureInfos.Select(x => x.ViewModel)
                .Cast<IEnergyMeterValues>()
                .ToList()
                ).ToList();

            var values = energyHandlerDataViewModels.SelectMany(data => data.GetValues()).ToList();

            if (values.Count != 0)
            {
                _selectedEnergyMeterViewModelData = values;
                return;
            }

            _selectedEnergyMeterViewModelData = null;
        }

        /// <summary>
        /// A tab change refreshes the content on the UI thread.
        /// </summary>
        private void EnergyMeterFormOnActivePageChanged(object sender, EventArgs e)
        {
            Threading.ExecuteAction(UpdateTabsContent, this);
        }

        /// <summary>
        /// Builds one page per handler that has feature infos, using the first feature's id and
        /// names. Handlers with no feature infos get no page.
        /// </summary>
        private List<MultiOneFeatureInfo> InitializeEnergyMeterFeatures()
        {
            // The allowed flag is reset to false and is then only set to true by the loop with |=. It
            // becomes true when every feature of at least one handler is allowed to be shown.
            _isEnergyMeterAllowed = false;
            // The handlers are replaced here, and later calls that reuse cached features rebuild
            // them from those features' handlers.
            _energyHandlers = TabbedFeatureFactory.GetEnergyMeterDataHandlers(_devLayer, Profile.GetApplicationProfile());

            if (!_energyHandlers.Any())
            {
                _isEnergyMeterAllowed = false;
                return new List<MultiOneFeatureInfo>();
            }

            var result = new List<MultiOneFeatureInfo>();

            foreach (var energyHandler in _energyHandlers)
            {
                if (energyHandler.FeatureInfos.Any())
                {
                    var fi = energyHandler.FeatureInfos.First();

                    var newPage = new MultiOneFeatureInfo(fi.Feature.FeatureId, energyHandler, DockStyle.Fill, fi.Feature.ShortName, fi.Feature.LongName);

                    result.Add(newPage);

                    _isEnergyMeterAllowed |= energyHandler.FeatureInfos.All(fi => fi.ScriptHandler.PrivilegesShowAllowedOnFeature());
                }
            }

            return result;
        }

        /// <summary>
        /// A cancelled communication leaves the tabs unchanged. Otherwise the content is redrawn so
        /// that new readings appear.
        /// </summary>
        private void EnergyMeterHandlerActionDone(object sender, StatusEventArgs eventArgs)
        {            
            if (eventArgs.Cancelled)
                return;

            Threading.ExecuteAction(UpdateTabsContent, this);
        }

        /// <summary>
        /// Refreshes the active page. It first decides whether a reset button is needed, then
        /// renders an energy meter page through InitializeView or builds any other page's view with
        /// the user's privileges.
        /// </summary>
        private void UpdateTabsContent()
        {            
            //If page is being showed and when forcing the initialization, the active page is null
            if (zentevikVerticalTabControl.ActivePage == null)
                return;

            var info = InfoPerDevice[_commManager.CurrentCommType][_devLayer.SelectedDevice];
            
            // Only the main energy meter page reads AutoResetEnergy from its view model. Other
            // pages force it to true, so they never show a reset button.
            if (zentevikVerticalTabControl.ActivePage.UniqueId.Equals(FeatureSet.EnergyMeter.FeatureId))
            {
            _autoResetEnergy = _energyHandlers.First(eh => eh.FeatureInfos.Any(fi => fi.Feature.FeatureId == FeatureSet.EnergyMeter.FeatureId))
                              .FeatureInfos.Select(finfo => finfo.ViewModel).Cast<EnergyMeterViewModel>().FirstOrDefault().AutoResetEnergy;
            }
            else
            {
                _autoResetEnergy = true;
            }

            if (_energyHandlers.Any(dh => dh.FeatureInfos.Any(fi => fi.Feature.FeatureId.Equals(zentevikVerticalTabControl.ActivePage.UniqueId))))
            {
                Threading.ExecuteAction(InitializeView, this);
            }
            else
            {
                Threading.ExecuteAction(() =>
                {
                    var featureInfo = info.Features.First(x => x.FeaturePage.UniqueId == zentevikVerticalTabControl.ActivePage.UniqueId);

                    featureInfo.CreateFeatureView(_privilegesController.Privileges);
                }, this);
            }
        }

        /// <summary>
        /// Builds the value table. When auto reset is off, row 0 holds the reset button and the
        /// values shift down one row, so three values fill rows 1 to 3. A trailing empty label
        /// without a cell position goes to the next free cell.
        /// </summary>
        private TableLayoutPanel CreateMasterTable()
        {
            TableLayoutPanel masterTable = new TableLayoutPanel();
            masterTable.Dock = DockStyle.Fill;
            //Columns
            masterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, MASTER_TABLE_COL1_ABSOLUTE));
            masterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, MASTER_TABLE_COL2_ABSOLUTE));
            masterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, MASTER_TABLE_COL3_ABSOLUTE));
            masterTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, MASTER_TABLE_COL4_PERCENT));
            var autoResetEnergy = _autoResetEnergy;
            if (!autoResetEnergy)
            {
                ZentevikButton btnResetMeter = new ZentevikButton();
                btnResetMeter.Text = EnergyMeterStrings.ResetMeter;
                btnResetMeter.Width = 100;
                btnResetMeter.Click += ResetMeterClickEvent;

                masterTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                masterTable.Controls.Add(btnResetMeter, 0, 0);
                masterTable.Controls.Add(CreateSingleTableLabel("", ContentAlignment.MiddleLeft), 1, 0);
                masterTable.Controls.Add(CreateSingleTableLabel("", ContentAlignment.MiddleLeft), 2, 0);
                masterTable.Controls.Add(CreateSingleTableLabel("", ContentAlignment.MiddleLeft), 3, 0);
            }

            for (int i = 0; i < _selectedEnergyMeterViewModelData.Count; i++)
            {
                AddValueToTable(masterTable, _selectedEnergyMeterViewModelData[i], i + (autoResetEnergy ? 0 : 1));
            }

            var l = CreateSingleTableLabel("", ContentAlignment.MiddleLeft);
            masterTable.Controls.Add(l);

            return masterTable;
        }

        /// <summary>
        /// Sets ResetEnabled on the main energy meter view model, then runs Reset to start a write.
        /// </summary>
        private void ResetMeterClickEvent(object sender, EventArgs e)
        {
            if (_energyHandlers != null)
            {
                _energyHandlers.First(eh => eh.FeatureInfos.Any(fi => fi.Feature.FeatureId == FeatureSet.EnergyMeter.FeatureId)).FeatureInfos
                    .Select(info => info.ViewModel).Cast<EnergyMeterViewModel>().FirstOrDefault().ResetEnabled.Value = true;
            }
            Reset();
        }

        #endregion
    }
}
