using System;
using System.Windows.Forms;
using FeatureAmpDim;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Panel for amplitude dimming: an enable checkbox and a table with the stop and start
    /// levels and voltages of the view model's Values parameter. Used for AmpDim and AmpDimLed.
    /// </summary>
    internal class AmpDimView : ViewBase
    {
        private readonly AmpDimViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikAmpDimTableControl _control;

        internal AmpDimView(AmpDimViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            // The licence has no entry for amplitude dimming, so both rights keep the control's
            // defaults, as on the other screens without a licence entry.
            _privileges = privileges;

            _control = new ZentevikAmpDimTableControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();

            // Handlers are attached after the initial fill, so filling the control does not echo
            // values back into the view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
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
            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.ValuesStatus = _viewModel.Values.Status.ParameterStatusToBorderStatus();
            _control.ValuesStatusMessage = _viewModel.Values.StatusMessage;
            _control.Values = new AmpDimValues
            {
                StopLevel = _viewModel.Values.StopLevel.Value,
                StopVoltage = _viewModel.Values.StopVoltage.Value,
                StartLevel = _viewModel.Values.StartLevel.Value,
                StartVoltage = _viewModel.Values.StartVoltage.Value
            };
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlValuesChanged(object sender, EventArgs eventArgs)
        {
            AmpDimValues values = _control.Values;
            _viewModel.Values.StopLevel.Value = values.StopLevel;
            _viewModel.Values.StopVoltage.Value = values.StopVoltage;
            _viewModel.Values.StartLevel.Value = values.StartLevel;
            _viewModel.Values.StartVoltage.Value = values.StartVoltage;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "AmpDimView";
            ResumeLayout(false);
        }
    }
}
