using System;
using System.Windows.Forms;
using FeatureEmergency;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the emergency settings: enabled, the emergency level and, when the device offers
    /// it, dimming in emergency, all bound to view model parameters.
    /// </summary>
    internal class EmergencyView : ViewBase
    {
        private readonly EmergencyViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikEmergencyControl _control;

        internal EmergencyView(EmergencyViewModel viewModel, IPrivilegesAdapter privileges)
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
                _control.ValuesChanged -= ControlValuesChanged;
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
            _control.EmergencyEnabled = _viewModel.FeatureEnabled;
            _control.EmergencyLevelUnit = _viewModel.LevelInArcPower
                ? ZentevikEmergencyControl.LevelUnit.ArcPower
                : ZentevikEmergencyControl.LevelUnit.Precentage;
            // Bounds go in before the value, so the value is not clipped against old bounds.
            _control.EmergencyLevelMin = _viewModel.EmergencyLevel.Min;
            _control.EmergencyLevelMax = _viewModel.EmergencyLevel.Max;
            _control.EmergencyLevelStatus = _viewModel.EmergencyLevel.Status.ParameterStatusToBorderStatus();
            _control.EmergencyLevelStatusMessage = _viewModel.EmergencyLevel.StatusMessage;
            _control.EmergencyLevel = _viewModel.EmergencyLevel.Value;

            _control.ShowEmergencyDimming = _viewModel.HasDimmingOption;
            if (_viewModel.HasDimmingOption)
            {
                _control.EmergencyDimmingEnabledStatus = _viewModel.DimmingEnabled.Status.ParameterStatusToBorderStatus();
                _control.EmergencyDimmingEnabledStatusMessage = _viewModel.DimmingEnabled.StatusMessage;
                _control.EmergencyDimmingEnabled = _viewModel.DimmingEnabled.Value;
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikEmergencyControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Emergency, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Emergency, FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.EmergencyEnabled;
        }

        /// <summary>
        /// One event covers the level and the dimming flag, so both are written back.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            _viewModel.EmergencyLevel.Value = _control.EmergencyLevel;
            if (_viewModel.HasDimmingOption)
            {
                _viewModel.DimmingEnabled.Value = _control.EmergencyDimmingEnabled;
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "EmergencyView";
            ResumeLayout(false);
        }
    }
}
