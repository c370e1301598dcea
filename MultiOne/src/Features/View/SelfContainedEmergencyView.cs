/*
 * Binds the self-contained emergency editor control to SelfContainedEmergencyViewModel. The
 * constructor creates the control, fills its combo boxes, applies privileges and copies values in,
 * and only then attaches the control's change events, so the initial population runs no handler.
 * Each handler writes one value into the view model and refreshes the fields that depend on it.
 * Region drives the duration test field, self-test mode drives both interval fields, battery type
 * drives the capacity options and manual selection drives whether capacity is editable. The
 * interval fields hold text in the control and are parsed back into byte parameters.
 */
using System;
using System.Windows.Forms;
using FeatureGenerics.ViewModel;
using FeatureSelfContainedEmergency;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    internal class SelfContainedEmergencyView : ViewBase
    {
        private readonly SelfContainedEmergencyViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        private readonly ZentevikSelfContainedEmergencyControl _control;

        internal SelfContainedEmergencyView(SelfContainedEmergencyViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;
            InitializeComponent();

            // Manual capacity selection is switched off for every new view before any value
            // reaches the control, so capacity is first shown as not editable.
            _viewModel.EnableManualSelection = false;
            _control = new ZentevikSelfContainedEmergencyControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // The combo box options are loaded before PutValuesInView, so the selected values are
            // written into lists that are already populated.
            InitializeComboBox();
            InitializePrivileges();
            PutValuesInView();
            SubscribeEvents();
        }

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.OutputPowerChanged -= OutputPowerValueChanged;
                _control.RegionSelectionChanged -= RegionSelectionValueChanged;
                _control.DurationTestAcceptTimeChanged -= DurationTestAcceptTimeValueChanged;
                _control.SelfTestModeChanged -= SelfTestModeValueChanged;
                _control.FunctionTestIntervalChanged -= FunctionTestIntervalValueChanged;
                _control.DurationTestIntervalChanged -= DurationTestIntervalValueChanged;
                _control.BatteryTypeChanged -= BatteryTypeValueChanged;
                _control.BatteryCapacityChanged -= BatteryCapacityValueChanged;
                _control.EnabledManualSelectionChanged -= EnabledManualSelectionValueChanged;
            }
            return true;
        }

        /// <summary>
        /// This suspends the view model's events rather than the control's while values are copied.
        /// During the call from the constructor, the control's handlers are not attached yet.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (null == _control)
            {
                return;
            }
            _viewModel.SuspendEvents();
            // Bounds go in before the value so that the value is set against the current range.
            _control.OutputPowerMax = _viewModel.EmOutputPowerPct.Max;
            _control.OutputPowerMin = _viewModel.EmOutputPowerPct.Min;
            _control.OutputPower = _viewModel.EmOutputPowerPct.Value;
            _control.RegionSelection = _viewModel.EmRegion.Value;
            UpdateDurationTest();
            _control.SelfTestMode = _viewModel.EmSelfTestMode.Value;
            UpdateFunctionTestInterval();
            UpdateDurationTestInterval();
            UpdateBatteryType();
            UpdateBatteryCapacity();
            _control.EnabledManualSelection = _viewModel.EnableManualSelection;
            _viewModel.ResumeEvents();
        }

        /// <summary>
        /// Stores a byte parsed from text. Text outside the byte range that still parses as an
        /// integer becomes the parameter's Max, and text that is not a number becomes its Min. For
        /// example, "42" gives 42, "300" gives Max and "abc" gives Min.
        /// </summary>
        private static void ParseByteParameter(string value, Parameter<byte> parameter)
        {
            if (byte.TryParse(value, out var result))
            {
                parameter.Value = result;
            }
            else
            {
                parameter.Value = int.TryParse(value, out _) ? parameter.Max : parameter.Min;
            }
        }

        private void InitializePrivileges()
        {
            if (_control != null)
            {
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.SelfContainedEmergency,
                    FeatureOperation.ConfigurationModify);
            }
        }

        private void SubscribeEvents()
        {
            _control.OutputPowerChanged += OutputPowerValueChanged;
            _control.RegionSelectionChanged += RegionSelectionValueChanged;
            _control.DurationTestAcceptTimeChanged += DurationTestAcceptTimeValueChanged;
            _control.SelfTestModeChanged += SelfTestModeValueChanged;
            _control.FunctionTestIntervalChanged += FunctionTestIntervalValueChanged;
            _control.DurationTestIntervalChanged += DurationTestIntervalValueChanged;
            _control.BatteryTypeChanged += BatteryTypeValueChanged;
            _control.BatteryCapacityChanged += BatteryCapacityValueChanged;
            _control.EnabledManualSelectionChanged += EnabledManualSelectionValueChanged;
        }

        /// <summary>
        /// Narrowed to byte to match the parameter type.
        /// </summary>
        private void OutputPowerValueChanged(object sender, EventArgs e)
        {
            _viewModel.EmOutputPowerPct.Value = (byte)_control.OutputPower;
        }

        /// <summary>
        /// The duration test field depends on the region, so it is refreshed right after the new
        /// region is stored.
        /// </summary>
        private void RegionSelectionValueChanged(object sender, EventArgs e)
        {
            _viewModel.EmRegion.Value = _control.RegionSelection;
            UpdateDurationTest();
        }

        private void DurationTestAcceptTimeValueChanged(object sender, EventArgs e)
        {
            _viewModel.EmDurationTestAcceptTime.Value = (byte)_control.DurationTest;
        }

        private void SelfTestModeValueChanged(object sender, EventArgs e)
        {
            _viewModel.EmSelfTestMode.Value = _control.SelfTestMode;
            // The mode decides which interval values are shown and whether they can be edited.
            UpdateFunctionTestInterval();
            UpdateDurationTestInterval();
        }

        private void FunctionTestIntervalValueChanged(object sender, EventArgs e)
        {
            ParseByteParameter(_control.FunctionTestInterval, _viewModel.EmFunctionTestInterval);
        }

        private void DurationTestIntervalValueChanged(object sender, EventArgs e)
        {
            ParseByteParameter(_control.DurationTestInterval, _viewModel.EmDurationTestInterval);
        }

        /// <summary>
        /// The capacity options are rebuilt after the new type is stored, so
        /// GetBatteryCapacityOptions works from the current type. UpdateBatteryType also reapplies
        /// whether the type can be changed.
        /// </summary>
        private void BatteryTypeValueChanged(object sender, EventArgs e)
        {
            _viewModel.EmBatteryType.Value = _control.BatteryType;
            UpdateBatteryType();
            InitializeBatteryCapacityComboBox();
        }

        private void BatteryCapacityValueChanged(object sender, EventArgs e)
        {
            _viewModel.EmBatteryCapacity.Value = _control.BatteryCapacity;
        }

        /// <summary>
        /// Of the fields this view shows, only capacity's editability depends on this flag, so only
        /// UpdateBatteryCapacity is run again.
        /// </summary>
        private void EnabledManualSelectionValueChanged(object sender, EventArgs e)
        {
            _viewModel.EnableManualSelection = _control.EnabledManualSelection;
            UpdateBatteryCapacity();
        }

        private void InitializeBatteryCapacityComboBox()
        {
            var options = _viewModel.GetBatteryCapacityOptions();
            _control.InitializeBatteryCapacityComboBox(options);
        }

        /// <summary>
        /// The capacity options come from the view model, while the other three lists come from
        /// fixed defaults.
        /// </summary>
        private void InitializeComboBox()
        {
            InitializeBatteryCapacityComboBox();
            _control.InitializeBatteryTypeComboBox(SelfContainedEmergencyViewModelDefaults.BatteryTypeDefaults);
            _control.InitializeRegionComboBox(SelfContainedEmergencyViewModelDefaults.RegionDefaults);
            _control.InitializeTestModeComboBox(SelfContainedEmergencyViewModelDefaults.SelfTestModeDefaults);
        }

        private void UpdateBatteryType()
        {
            _control.BatteryType = _viewModel.EmBatteryType.Value;
            _control.EnableBatteryType(_viewModel.BatteryTypeConfigurableProperty);
        }

        private void UpdateBatteryCapacity()
        {
            _control.BatteryCapacity = _viewModel.EmBatteryCapacity.Value;
            _control.EnableBatteryCapacity(_viewModel.EnableManualSelection);
        }

        /// <summary>
        /// For the United States region, the stored acceptance time is shown and editable. For any
        /// other region, the view model's Australian default is shown and the field is disabled,
        /// while the stored parameter is left unchanged.
        /// </summary>
        private void UpdateDurationTest()
        {
            _control.DurationTestMax = _viewModel.EmDurationTestAcceptTime.Max;
            _control.DurationTestMin = _viewModel.EmDurationTestAcceptTime.Min;
            RegionSelection currentRegion = (RegionSelection)_viewModel.EmRegion.Value;
            _control.DurationTest = currentRegion == RegionSelection.UnitedStates ? _viewModel.EmDurationTestAcceptTime.Value : _viewModel.DurationTestAustraliaDefault;
            _control.EnableDurationTest(currentRegion == RegionSelection.UnitedStates);
        }

        /// <summary>
        /// In command-based mode, the stored interval is shown and editable; in any other mode, the
        /// fixed-mode interval is shown read-only. In both cases the status and message come from
        /// the stored parameter. The value is turned into text because the control holds the
        /// interval as a string, which ParseByteParameter reads back. UpdateDurationTestInterval
        /// mirrors this.
        /// </summary>
        private void UpdateFunctionTestInterval()
        {
            SelfTestMode currentTestMode = (SelfTestMode)_viewModel.EmSelfTestMode.Value;
            _control.FunctionTestInterval = (currentTestMode == SelfTestMode.CommandBased ? _viewModel.EmFunctionTestInterval.Value : _viewModel.FunctionTestIntervalFixedMode).ToString();
            _control.FunctionTestIntervalStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.EmFunctionTestInterval.Status);
            _control.FunctionTestIntervalStatusMessage = _viewModel.EmFunctionTestInterval.StatusMessage;
            _control.EnableFunctionTestInterval(currentTestMode == SelfTestMode.CommandBased);
        }

        private void UpdateDurationTestInterval()
        {
            SelfTestMode currentTestMode = (SelfTestMode)_viewModel.EmSelfTestMode.Value;
            _control.DurationTestInterval = (currentTestMode == SelfTestMode.CommandBased ? _viewModel.EmDurationTestInterval.Value : _viewModel.DurationTestIntervalFixedMode).ToString();
            _control.DurationTestIntervalStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.EmDurationTestInterval.Status);
            _control.DurationTestIntervalStatusMessage = _viewModel.EmDurationTestInterval.StatusMessage;
            _control.EnableDurationTestInterval(currentTestMode == SelfTestMode.CommandBased);
        }

        /// <summary>
        /// Sets only layout properties; the editor control is created in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SelfContainedEmergencyView";
            this.Size = new System.Drawing.Size(687, 666);
            this.ResumeLayout(false);
        }
    }
}
