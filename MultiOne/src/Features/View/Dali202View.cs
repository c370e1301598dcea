using System;
using System.Windows.Forms;
using FeatureDali202;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the DALI 202 emergency settings: one ZentevikDali202Control with a slider per
    /// setting and the two lamp times shown as read.
    /// </summary>
    internal class Dali202View : ViewBase
    {
        private readonly Dali202ViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDali202Control _control;

        internal Dali202View(Dali202ViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDali202Control
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // The licence's feature list (PrivilegesWrapper.Feature) names no DALI 202 entry, so
            // _privileges has no operation to check here and the control keeps its defaults.
            PutValuesInView();

            _control.ChangedEmergencyLevel += ControlEmergencyLevelChanged;
            _control.ChangedProlongTime += ControlProlongTimeChanged;
            _control.ChangedFunctionTestInterval += ControlFunctionTestIntervalChanged;
            _control.ChangedDurationTestInterval += ControlDurationTestIntervalChanged;
            _control.ChangedTestExecutionTimeout += ControlTestExecutionTimeoutChanged;
        }

        protected override bool DisposeControls()
        {
            _control.ChangedEmergencyLevel -= ControlEmergencyLevelChanged;
            _control.ChangedProlongTime -= ControlProlongTimeChanged;
            _control.ChangedFunctionTestInterval -= ControlFunctionTestIntervalChanged;
            _control.ChangedDurationTestInterval -= ControlDurationTestIntervalChanged;
            _control.ChangedTestExecutionTimeout -= ControlTestExecutionTimeoutChanged;
            return true;
        }

        /// <summary>
        /// Events of the control are suspended while the values are written, so the refresh does
        /// not feed back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            _control.SuspendEvents();
            _control.EmergencyLevel = _viewModel.EmergencyLevel.Value;
            _control.EmergencyLevelStatus = _viewModel.EmergencyLevel.Status.ParameterStatusToBorderStatus();
            _control.EmergencyLevelStatusMessage = _viewModel.EmergencyLevel.StatusMessage;
            _control.ProlongTime = _viewModel.ProlongTime.Value;
            _control.ProlongTimeStatus = _viewModel.ProlongTime.Status.ParameterStatusToBorderStatus();
            _control.ProlongTimeStatusMessage = _viewModel.ProlongTime.StatusMessage;
            _control.FunctionTestInterval = _viewModel.FunctionTestInterval.Value;
            _control.FunctionTestIntervalStatus = _viewModel.FunctionTestInterval.Status.ParameterStatusToBorderStatus();
            _control.FunctionTestIntervalStatusMessage = _viewModel.FunctionTestInterval.StatusMessage;
            _control.DurationTestInterval = _viewModel.DurationTestInterval.Value;
            _control.DurationTestIntervalStatus = _viewModel.DurationTestInterval.Status.ParameterStatusToBorderStatus();
            _control.DurationTestIntervalStatusMessage = _viewModel.DurationTestInterval.StatusMessage;
            _control.TestExecutionTimeout = _viewModel.TestExecutionTimeout.Value;
            _control.TestExecutionTimeoutStatus = _viewModel.TestExecutionTimeout.Status.ParameterStatusToBorderStatus();
            _control.TestExecutionTimeoutStatusMessage = _viewModel.TestExecutionTimeout.StatusMessage;
            _control.LampEmergencyTime = _viewModel.LampEmergencyTime.Value;
            _control.LampTotalOperationTime = _viewModel.LampTotalOperationTime.Value;
            _control.ResumeEvents();
        }

        private void ControlEmergencyLevelChanged(object sender, EventArgs e)
        {
            _viewModel.EmergencyLevel.Value = Convert.ToByte(_control.EmergencyLevel);
        }

        private void ControlProlongTimeChanged(object sender, EventArgs e)
        {
            _viewModel.ProlongTime.Value = Convert.ToByte(_control.ProlongTime);
        }

        private void ControlFunctionTestIntervalChanged(object sender, EventArgs e)
        {
            _viewModel.FunctionTestInterval.Value = Convert.ToByte(_control.FunctionTestInterval);
        }

        private void ControlDurationTestIntervalChanged(object sender, EventArgs e)
        {
            _viewModel.DurationTestInterval.Value = Convert.ToByte(_control.DurationTestInterval);
        }

        private void ControlTestExecutionTimeoutChanged(object sender, EventArgs e)
        {
            _viewModel.TestExecutionTimeout.Value = Convert.ToByte(_control.TestExecutionTimeout);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "Dali202View";
            ResumeLayout(false);
        }
    }
}
