using System;
using System.Windows.Forms;
using FeatureResetModulesValuesCommand;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the reset modules values command: the lamp up time to set and the box that
    /// enables the reset, both bound to view model parameters.
    /// </summary>
    internal class ResetModulesValuesCommandView : ViewBase
    {
        private readonly ResetModulesValuesCommandViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikResetModulesValuesCommandControl _control;

        internal ResetModulesValuesCommandView(ResetModulesValuesCommandViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.FeatureResetEnabledChanged -= ControlResetEnabledChanged;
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

            // Bounds go in before the value, so the value is not clipped against old bounds.
            _control.MinLampUptime = _viewModel.SetLampUpTime.Min;
            _control.MaxLampUptime = _viewModel.SetLampUpTime.Max;
            _control.SetLampUptimeValueStatus = _viewModel.SetLampUpTime.Status.ParameterStatusToBorderStatus();
            _control.SetLampUptimeValueStatusMessage = _viewModel.SetLampUpTime.StatusMessage;
            _control.SetLampUptimeValue = _viewModel.SetLampUpTime.Value;
            _control.ResetEnabled = _viewModel.ResetEnabled.Value;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikResetModulesValuesCommandControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ResetModulesValuesCommand, FeatureOperation.ConfigurationModify);

            _control.FeatureResetEnabledChanged += ControlResetEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void ControlResetEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.ResetEnabled.Value = _control.ResetEnabled;
        }

        private void ControlValuesChanged(object sender, EventArgs e)
        {
            _viewModel.SetLampUpTime.Value = _control.SetLampUptimeValue;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ResetModulesValuesCommandView";
            ResumeLayout(false);
        }
    }
}
