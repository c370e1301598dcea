using System;
using System.Windows.Forms;
using FeatureBurnIn;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the burn-in level and time, each with the choice to keep the model's default.
    /// </summary>
    internal class BurnInView : ViewBase
    {
        private readonly BurnInViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikBurnInControl _control;

        internal BurnInView(BurnInViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikBurnInControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;

            PutValuesInView();
            InitializePrivileges();
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.ValuesChanged -= ControlValuesChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // Every value set below raises a control event; the update state keeps those echoes,
            // which would carry the control's older values, out of the view model. The status of
            // each slider is set before its value, so the value shows with its current status.
            SetUpdateState(true);
            _control.BurnInLevelStatus = _viewModel.BurnInLevel.Status.ParameterStatusToBorderStatus();
            _control.BurnInLevelStatusMessage = _viewModel.BurnInLevel.StatusMessage;
            _control.BurnInLevel = _viewModel.BurnInLevel.Value;
            _control.BurnInTimeStatus = _viewModel.BurnInTime.Status.ParameterStatusToBorderStatus();
            _control.BurnInTimeStatusMessage = _viewModel.BurnInTime.StatusMessage;
            _control.BurnInTime = _viewModel.BurnInTime.Value;
            _control.UseDefaultBurnInLevel = _viewModel.DefaultLevel.Value;
            _control.UseDefaultBurnInTime = _viewModel.DefaultTime.Value;
            _control.BurnInEnabled = _viewModel.FeatureEnabled;
            SetUpdateState(false);
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.BurnIn,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.BurnIn,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.FeatureEnabled = _control.BurnInEnabled;
        }

        private void ControlValuesChanged(object sender, EventArgs eventArgs)
        {
            if (ViewIsUpdating)
            {
                return;
            }

            _viewModel.BurnInLevel.Value = _control.BurnInLevel;
            _viewModel.BurnInTime.Value = _control.BurnInTime;
            _viewModel.DefaultLevel.Value = _control.UseDefaultBurnInLevel;
            _viewModel.DefaultTime.Value = _control.UseDefaultBurnInTime;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "BurnInView";
            ResumeLayout(false);
        }
    }
}
