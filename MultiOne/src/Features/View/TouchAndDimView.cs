using System;
using System.Windows.Forms;
using FeatureTouchAndDim;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for touch and dim: the enabled boxes, the brown-out level, last known level, ignore
    /// toggle limits and the power-on colour temperature, all bound to view model parameters.
    /// </summary>
    internal class TouchAndDimView : ViewBase
    {
        private readonly TouchAndDimViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikTouchAndDimControl _control;

        internal TouchAndDimView(TouchAndDimViewModel viewModel, IPrivilegesAdapter privileges)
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
                _control.EnabledCheckBoxChanged -= ControlEnabledChanged;
                _control.EnabledTunableWhiteCheckBoxChanged -= ControlTunableWhiteEnabledChanged;
                _control.BrownOutLevelChanged -= ControlBrownOutLevelChanged;
                _control.LastKnowLevelEnabledChanged -= ControlLastKnownLevelChanged;
                _control.IgnoreToggleLimitsChanged -= ControlIgnoreToggleLimitsChanged;
                _control.PowerOnCCTLevelChanged -= ControlPowerOnCctChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.SuspendEvents();
            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.ShowEnabledTW = _viewModel.HasTWEnabled;
            _control.ShowIgnoreToggleLimits = _viewModel.HasIgnoreToggleLimits;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.TunableWhiteFeatureEnabled = _viewModel.TouchAndDimTWEnabled.Value;

            // Bounds go in before the value, so the value is not clipped against old bounds.
            _control.Minimum = _viewModel.BrownOutLevel.Min;
            _control.Maximum = _viewModel.BrownOutLevel.Max;
            _control.BrownOutValueStatus = _viewModel.BrownOutLevel.Status.ParameterStatusToBorderStatus();
            _control.BrownOutValueStatusMessage = _viewModel.BrownOutLevel.StatusMessage;
            _control.BrownOutValue = _viewModel.BrownOutLevel.Value;

            _control.LastKnowLevelEnabled = _viewModel.UseLastKnownLevel.Value;
            _control.IgnoreToggleLimitsEnabled = _viewModel.IgnoreToggleLimits.Value;

            _control.PowerOnCCTValueStatus = _viewModel.PowerOnCCT.Status.ParameterStatusToBorderStatus();
            _control.PowerOnCCTValueStatusMessage = _viewModel.PowerOnCCT.StatusMessage;
            _control.PowerOnCCTValue = _viewModel.PowerOnCCT.Value;
            _control.ResumeEvents();
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikTouchAndDimControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.EnabledCheckBoxChanged += ControlEnabledChanged;
            _control.EnabledTunableWhiteCheckBoxChanged += ControlTunableWhiteEnabledChanged;
            _control.BrownOutLevelChanged += ControlBrownOutLevelChanged;
            _control.LastKnowLevelEnabledChanged += ControlLastKnownLevelChanged;
            _control.IgnoreToggleLimitsChanged += ControlIgnoreToggleLimitsChanged;
            _control.PowerOnCCTLevelChanged += ControlPowerOnCctChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.TouchAndDim, FeatureOperation.EnabledModify);
            _control.EnablingTunableWhiteAllowed = _control.EnablingAllowed;
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.TouchAndDim, FeatureOperation.ConfigurationModify);
        }

        private void ControlEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlTunableWhiteEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.TouchAndDimTWEnabled.Value = _control.TunableWhiteFeatureEnabled;
        }

        private void ControlBrownOutLevelChanged(object sender, EventArgs e)
        {
            _viewModel.BrownOutLevel.Value = _control.BrownOutValue;
        }

        private void ControlLastKnownLevelChanged(object sender, EventArgs e)
        {
            _viewModel.UseLastKnownLevel.Value = _control.LastKnowLevelEnabled;
        }

        private void ControlIgnoreToggleLimitsChanged(object sender, EventArgs e)
        {
            _viewModel.IgnoreToggleLimits.Value = _control.IgnoreToggleLimitsEnabled;
        }

        private void ControlPowerOnCctChanged(object sender, EventArgs e)
        {
            _viewModel.PowerOnCCT.Value = _control.PowerOnCCTValue;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "TouchAndDimView";
            ResumeLayout(false);
        }
    }
}
