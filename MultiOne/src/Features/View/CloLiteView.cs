using System;
using System.Windows.Forms;
using FeatureClo;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for CLO lite: the enabled switch, the maximum working hours and the initial power
    /// level, bound to the view model parameters.
    /// </summary>
    internal class CloLiteView : ViewBase
    {
        private readonly CloLiteViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCloLiteControl _control;

        internal CloLiteView(CloLiteViewModel viewModel, IPrivilegesAdapter privileges)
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
                _control.EndTimeValueChanged -= ControlEndTimeValueChanged;
                _control.StartPowerLevelValueChanged -= ControlStartPowerLevelValueChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // Events are held back while the control is filled, so the values are not echoed
            // back into the view model.
            _control.SuspendEvents();
            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.MaximumWorkingHoursStatus = _viewModel.MaximumWorkingHours.Status.ParameterStatusToBorderStatus();
            _control.MaximumWorkingHoursStatusMessage = _viewModel.MaximumWorkingHours.StatusMessage;
            _control.MaximumWorkingHours = _viewModel.MaximumWorkingHours.Value;
            _control.InitialPowerLevelStatus = _viewModel.InitialPowerLevel.Status.ParameterStatusToBorderStatus();
            _control.InitialPowerLevelStatusMessage = _viewModel.InitialPowerLevel.StatusMessage;
            _control.InitialPowerLevel = _viewModel.InitialPowerLevel.Value;
            _control.ResumeEvents();
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikCloLiteControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.EndTimeValueChanged += ControlEndTimeValueChanged;
            _control.StartPowerLevelValueChanged += ControlStartPowerLevelValueChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CloLite, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CloLite, FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlEndTimeValueChanged(object sender, EventArgs e)
        {
            _viewModel.MaximumWorkingHours.Value = _control.MaximumWorkingHours;
        }

        private void ControlStartPowerLevelValueChanged(object sender, EventArgs e)
        {
            _viewModel.InitialPowerLevel.Value = _control.InitialPowerLevel;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "CloLiteView";
            ResumeLayout(false);
        }
    }
}
