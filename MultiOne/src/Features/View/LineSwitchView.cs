using System;
using System.Windows.Forms;
using FeatureLineSwitch;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the line switch settings: active and inactive levels, the fade and switch off
    /// times and the optional level two, all bound to view model parameters.
    /// </summary>
    internal class LineSwitchView : ViewBase
    {
        private readonly LineSwitchViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikLineswitchControl _control;

        internal LineSwitchView(LineSwitchViewModel viewModel, IPrivilegesAdapter privileges)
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
            if (_control != null)
            {
                _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
                _control.VoltageLevelsChanged -= ControlVoltageLevelsChanged;
                _control.FadeOnTimeChanged -= ControlFadeOnTimeChanged;
                _control.SwitchOffDelayTimeChanged -= ControlSwitchOffDelayTimeChanged;
                _control.FadeOffTimeChanged -= ControlFadeOffTimeChanged;
                _control.LevelTwoEnabledChanged -= ControlLevelTwoEnabledChanged;
                _control.LevelTwoChanged -= ControlLevelTwoChanged;
                _control.LevelTwoDelayChanged -= ControlLevelTwoDelayChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.ShowFadeOptions = _viewModel.HasFadeValues;
            _control.ShowLevelTwoValues = _viewModel.HasSecondEnabled;
            _control.ShowNote2 = _viewModel.ShowNote2;
            // The minimum dim level only drives the warning shown next to the two levels.
            _control.MinDimLevel = _viewModel.MinDimLevel.Value;

            _control.HighVoltageLevelStatus = _viewModel.HighVoltageLevel.Status.ParameterStatusToBorderStatus();
            _control.HighVoltageLevelStatusMessage = _viewModel.HighVoltageLevel.StatusMessage;
            _control.HighVoltageLevel = _viewModel.HighVoltageLevel.Value;
            _control.LowVoltageLevelStatus = _viewModel.LowVoltageLevel.Status.ParameterStatusToBorderStatus();
            _control.LowVoltageLevelStatusMessage = _viewModel.LowVoltageLevel.StatusMessage;
            _control.LowVoltageLevel = _viewModel.LowVoltageLevel.Value;

            if (_viewModel.HasFadeValues)
            {
                // Bounds go in before the values, so a value is not clipped against old bounds.
                _control.MinFadeOnTime = _viewModel.FadeOnTime.Min;
                _control.MaxFadeOnTime = _viewModel.FadeOnTime.Max;
                _control.FadeOnTimeStatus = _viewModel.FadeOnTime.Status.ParameterStatusToBorderStatus();
                _control.FadeOnTimeStatusMessage = _viewModel.FadeOnTime.StatusMessage;
                _control.FadeOnTime = _viewModel.FadeOnTime.Value;
                _control.MinSwitchOffDelayTime = _viewModel.SwitchOffDelayTime.Min;
                _control.MaxSwitchOffDelayTime = _viewModel.SwitchOffDelayTime.Max;
                _control.SwitchOffDelayTimeStatus = _viewModel.SwitchOffDelayTime.Status.ParameterStatusToBorderStatus();
                _control.SwitchOffDelayTimeStatusMessage = _viewModel.SwitchOffDelayTime.StatusMessage;
                _control.SwitchOffDelayTime = _viewModel.SwitchOffDelayTime.Value;
                _control.MinFadeOffTime = _viewModel.FadeOffTime.Min;
                _control.MaxFadeOffTime = _viewModel.FadeOffTime.Max;
                _control.FadeOffTimeStatus = _viewModel.FadeOffTime.Status.ParameterStatusToBorderStatus();
                _control.FadeOffTimeStatusMessage = _viewModel.FadeOffTime.StatusMessage;
                _control.FadeOffTime = _viewModel.FadeOffTime.Value;
            }

            if (_viewModel.HasSecondEnabled)
            {
                _control.LevelTwoEnabled = _viewModel.LevelTwoEnabled.Value;
                _control.LevelTwoStatus = _viewModel.LevelTwo.Status.ParameterStatusToBorderStatus();
                _control.LevelTwoStatusMessage = _viewModel.LevelTwo.StatusMessage;
                _control.LevelTwo = _viewModel.LevelTwo.Value;
                _control.MinSecondSwitchOffDelayTime = _viewModel.LevelTwoSwitchOffDelayTime.Min;
                _control.MaxSecondSwitchOffDelayTime = _viewModel.LevelTwoSwitchOffDelayTime.Max;
                _control.SwitchOffSecondDelayTimeStatus = _viewModel.LevelTwoSwitchOffDelayTime.Status.ParameterStatusToBorderStatus();
                _control.SwitchOffSecondDelayTimeStatusMessage = _viewModel.LevelTwoSwitchOffDelayTime.StatusMessage;
                _control.LevelTwoSwitchOffDelayTime = _viewModel.LevelTwoSwitchOffDelayTime.Value;
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikLineswitchControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.VoltageLevelsChanged += ControlVoltageLevelsChanged;
            _control.FadeOnTimeChanged += ControlFadeOnTimeChanged;
            _control.SwitchOffDelayTimeChanged += ControlSwitchOffDelayTimeChanged;
            _control.FadeOffTimeChanged += ControlFadeOffTimeChanged;
            _control.LevelTwoEnabledChanged += ControlLevelTwoEnabledChanged;
            _control.LevelTwoChanged += ControlLevelTwoChanged;
            _control.LevelTwoDelayChanged += ControlLevelTwoDelayChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.LineSwitch, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.LineSwitch, FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        /// <summary>
        /// One event covers both levels, so both are written back.
        /// </summary>
        private void ControlVoltageLevelsChanged(object sender, EventArgs e)
        {
            _viewModel.HighVoltageLevel.Value = _control.HighVoltageLevel;
            _viewModel.LowVoltageLevel.Value = _control.LowVoltageLevel;
        }

        private void ControlFadeOnTimeChanged(object sender, EventArgs e)
        {
            _viewModel.FadeOnTime.Value = _control.FadeOnTime;
        }

        private void ControlSwitchOffDelayTimeChanged(object sender, EventArgs e)
        {
            _viewModel.SwitchOffDelayTime.Value = _control.SwitchOffDelayTime;
        }

        private void ControlFadeOffTimeChanged(object sender, EventArgs e)
        {
            _viewModel.FadeOffTime.Value = _control.FadeOffTime;
        }

        private void ControlLevelTwoEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.LevelTwoEnabled.Value = _control.LevelTwoEnabled;
        }

        private void ControlLevelTwoChanged(object sender, EventArgs e)
        {
            _viewModel.LevelTwo.Value = _control.LevelTwo;
        }

        private void ControlLevelTwoDelayChanged(object sender, EventArgs e)
        {
            _viewModel.LevelTwoSwitchOffDelayTime.Value = _control.LevelTwoSwitchOffDelayTime;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "LineSwitchView";
            ResumeLayout(false);
        }
    }
}
