using System;
using System.Windows.Forms;
using FeatureCorridor;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the corridor mode: normal and background level, fade, fade delay, prolong and
    /// activation time, shown on a graph with sliders.
    /// </summary>
    internal class CorridorView : ViewBase
    {
        private readonly CorridorViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikCorridorModeControl _control;

        internal CorridorView(CorridorViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikCorridorModeControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            _control.ValuesChanged += ControlValuesChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;

            InitializeView();
            PutValuesInView();
            InitializePrivileges();
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.ValuesChanged -= ControlValuesChanged;
            return true;
        }

        /// <summary>
        /// The view model holds the fade delay and prolong time in steps of its multiply factors;
        /// the control shows them in seconds.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            // Every value set below raises ValuesChanged; the update state keeps those echoes out
            // of the view model.
            SetUpdateState(true);
            _control.NormalLevelStatus = _viewModel.NormalLevel.Status.ParameterStatusToBorderStatus();
            _control.NormalLevelStatusMessage = _viewModel.NormalLevel.StatusMessage;
            _control.NormalLevel = _viewModel.NormalLevel.Value;
            _control.BackgroundLevelStatus = _viewModel.BackGroundLevel.Status.ParameterStatusToBorderStatus();
            _control.BackgroundLevelStatusMessage = _viewModel.BackGroundLevel.StatusMessage;
            _control.BackGroundLevel = _viewModel.BackGroundLevel.Value;
            _control.FadeTimeStatus = _viewModel.FadeTime.Status.ParameterStatusToBorderStatus();
            _control.FadeTimeStatusMessage = _viewModel.FadeTime.StatusMessage;
            _control.FadeTime = _viewModel.FadeTime.Value;
            _control.FadeDelayTimeStatus = _viewModel.FadeDelayTime.Status.ParameterStatusToBorderStatus();
            _control.FadeDelayTimeStatusMessage = _viewModel.FadeDelayTime.StatusMessage;
            _control.FadeDelayTime = _viewModel.FadeDelayTime.Value * _viewModel.DelayTimeMultiplyFactor;
            _control.ProlongTimeStatus = _viewModel.ProlongTime.Status.ParameterStatusToBorderStatus();
            _control.ProlongTimeStatusMessage = _viewModel.ProlongTime.StatusMessage;
            _control.ProlongTime = _viewModel.ProlongTime.Value * _viewModel.ProlongTimeMultiplyFactor;
            _control.ProlongTimeInfinite = _viewModel.ProlongTimeInfinite;
            _control.ActivationTimeStatus = _viewModel.ActivationTime.Status.ParameterStatusToBorderStatus();
            _control.ActivationTimeStatusMessage = _viewModel.ActivationTime.StatusMessage;
            _control.ActivationTime = _viewModel.ActivationTime.Value;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            SetUpdateState(false);
        }

        private void InitializeView()
        {
            _control.NormalLevelMinValue = _viewModel.NormalLevel.Min;
            _control.BackgroundLevelMinValue = _viewModel.BackGroundLevel.Min;
            _control.HasFadeDelayTime = _viewModel.HasFadeDelayTime;
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CorridorMode,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CorridorMode,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlValuesChanged(object sender, EventArgs eventArgs)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.NormalLevel.Value = _control.NormalLevel;
            _viewModel.BackGroundLevel.Value = _control.BackGroundLevel;
            _viewModel.FadeTime.Value = _control.FadeTime;
            _viewModel.FadeDelayTime.Value = _control.FadeDelayTime / _viewModel.DelayTimeMultiplyFactor;
            _viewModel.ProlongTimeInfinite = _control.ProlongTimeInfinite;
            _viewModel.ProlongTime.Value = _control.ProlongTime / _viewModel.ProlongTimeMultiplyFactor;
            _viewModel.ActivationTime.Value = _control.ActivationTime;
            // Last, as a change of the enabled state refills the view from the view model.
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "CorridorView";
            ResumeLayout(false);
        }
    }
}
