using System;
using FeatureGenerics.ViewModel;
using FeatureZenmetix;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the Zenmetix lighting output: ZentevikZenmetixControl over the view model's
    /// enabled flag, mode, polarity, the two dim levels, the fade and delay times and the
    /// output-off switch.
    /// </summary>
    internal class ZenmetixView : ViewBase
    {
        private readonly ZenmetixViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikZenmetixControl _control;

        /// <summary>
        /// True while the values are copied into the control, so those changes are not written back.
        /// </summary>
        private bool _filling;

        internal ZenmetixView(ZenmetixViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.FeatureEnabledChanged -= ControlEnabledChanged;
            _control.ModeChanged -= ControlModeChanged;
            _control.ActiveDimLevelChanged -= ControlActiveDimLevelChanged;
            _control.InactiveDimLevelChanged -= ControlInactiveDimLevelChanged;
            _control.PolarityChanged -= ControlPolarityChanged;
            _control.FadeOnTimeChanged -= ControlFadeOnTimeChanged;
            _control.HoldOffDelayChanged -= ControlHoldOffDelayChanged;
            _control.FadeOffTimeChanged -= ControlFadeOffTimeChanged;
            _control.SwitchOffDelayChanged -= ControlSwitchOffDelayChanged;
            _control.EnableOutputOffChanged -= ControlEnableOutputOffChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _filling = true;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.Mode = _viewModel.Mode.Value;
            _control.ModeStatus = Status(_viewModel.Mode);
            _control.ModeStatusMessage = _viewModel.Mode.StatusMessage;
            // The ranges go in before the values, so the sliders take the values.
            _control.MinActiveDimLevel = _viewModel.ActiveDimLevel.Min;
            _control.MaxActiveDimLevel = _viewModel.ActiveDimLevel.Max;
            _control.ActiveDimLevel = _viewModel.ActiveDimLevel.Value;
            _control.ActiveDimLevelStatus = Status(_viewModel.ActiveDimLevel);
            _control.ActiveDimLevelStatusMessage = _viewModel.ActiveDimLevel.StatusMessage;
            _control.MinInactiveDimLevel = _viewModel.InactiveDimLevel.Min;
            _control.MaxInactiveDimLevel = _viewModel.InactiveDimLevel.Max;
            _control.InactiveDimLevel = _viewModel.InactiveDimLevel.Value;
            _control.InactiveDimLevelStatus = Status(_viewModel.InactiveDimLevel);
            _control.InactiveDimLevelStatusMessage = _viewModel.InactiveDimLevel.StatusMessage;
            _control.Polarity = _viewModel.Polarity.Value;
            _control.PolarityStatus = Status(_viewModel.Polarity);
            _control.PolarityStatusMessage = _viewModel.Polarity.StatusMessage;
            _control.MinFadeOnTime = _viewModel.FadeOnTime.Min;
            _control.MaxFadeOnTime = _viewModel.FadeOnTime.Max;
            _control.FadeOnTime = _viewModel.FadeOnTime.Value;
            _control.FadeOnTimeStatus = Status(_viewModel.FadeOnTime);
            _control.FadeOnTimeStatusMessage = _viewModel.FadeOnTime.StatusMessage;
            _control.MinHoldOffDelay = _viewModel.HoldOffDelay.Min;
            _control.MaxHoldOffDelay = _viewModel.HoldOffDelay.Max;
            _control.HoldOffDelay = _viewModel.HoldOffDelay.Value;
            _control.HoldOffDelayStatus = Status(_viewModel.HoldOffDelay);
            _control.HoldOffDelayStatusMessage = _viewModel.HoldOffDelay.StatusMessage;
            _control.MinFadeOffTime = _viewModel.FadeOffTime.Min;
            _control.MaxFadeOffTime = _viewModel.FadeOffTime.Max;
            _control.FadeOffTime = _viewModel.FadeOffTime.Value;
            _control.FadeOffTimeStatus = Status(_viewModel.FadeOffTime);
            _control.FadeOffTimeStatusMessage = _viewModel.FadeOffTime.StatusMessage;
            _control.MinSwitchOffDelay = _viewModel.SwitchOffDelay.Min;
            _control.MaxSwitchOffDelay = _viewModel.SwitchOffDelay.Max;
            _control.SwitchOffDelay = _viewModel.SwitchOffDelay.Value;
            _control.SwitchOffDelayStatus = Status(_viewModel.SwitchOffDelay);
            _control.SwitchOffDelayStatusMessage = _viewModel.SwitchOffDelay.StatusMessage;
            _control.EnableOutputOff = _viewModel.EnableOutputOff.Value;
            _control.EnableOutputOffStatus = _viewModel.EnableOutputOff.Status.ParameterStatusToBorderStatus();
            _control.EnableOutputOffStatusMessage = _viewModel.EnableOutputOff.StatusMessage;
            _filling = false;
        }

        private static BorderStatus Status(Parameter<int> parameter)
        {
            return parameter.Status.ParameterStatusToBorderStatus();
        }

        private void AddControls()
        {
            _control = new ZentevikZenmetixControl { Dock = System.Windows.Forms.DockStyle.Top };
            _control.InitializeModesComboBox(ZenmetixViewModelDefaults.Modes);
            Controls.Add(_control);

            PutValuesInView();

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Zenmetix, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Zenmetix, FeatureOperation.ConfigurationModify);

            _control.FeatureEnabledChanged += ControlEnabledChanged;
            _control.ModeChanged += ControlModeChanged;
            _control.ActiveDimLevelChanged += ControlActiveDimLevelChanged;
            _control.InactiveDimLevelChanged += ControlInactiveDimLevelChanged;
            _control.PolarityChanged += ControlPolarityChanged;
            _control.FadeOnTimeChanged += ControlFadeOnTimeChanged;
            _control.HoldOffDelayChanged += ControlHoldOffDelayChanged;
            _control.FadeOffTimeChanged += ControlFadeOffTimeChanged;
            _control.SwitchOffDelayChanged += ControlSwitchOffDelayChanged;
            _control.EnableOutputOffChanged += ControlEnableOutputOffChanged;
        }

        /// <summary>
        /// Each change in the control writes its own setting back, unless the values are being
        /// copied in.
        /// </summary>
        private void WriteBack(Action write)
        {
            if (!_filling)
            {
                write();
            }
        }

        private void ControlEnabledChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.FeatureEnabled = _control.FeatureEnabled);

        private void ControlModeChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.Mode.Value = _control.Mode);

        private void ControlActiveDimLevelChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.ActiveDimLevel.Value = _control.ActiveDimLevel);

        private void ControlInactiveDimLevelChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.InactiveDimLevel.Value = _control.InactiveDimLevel);

        private void ControlPolarityChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.Polarity.Value = _control.Polarity);

        private void ControlFadeOnTimeChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.FadeOnTime.Value = _control.FadeOnTime);

        private void ControlHoldOffDelayChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.HoldOffDelay.Value = _control.HoldOffDelay);

        private void ControlFadeOffTimeChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.FadeOffTime.Value = _control.FadeOffTime);

        private void ControlSwitchOffDelayChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.SwitchOffDelay.Value = _control.SwitchOffDelay);

        private void ControlEnableOutputOffChanged(object sender, EventArgs e) => WriteBack(() => _viewModel.EnableOutputOff.Value = _control.EnableOutputOff);

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Name = "ZenmetixView";
            ResumeLayout(false);
        }
    }
}
