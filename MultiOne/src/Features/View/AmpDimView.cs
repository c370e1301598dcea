using System;
using System.Windows.Forms;
using FeatureAmpDim;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Panel for amplitude dimming: an enable checkbox and a table with the stop and start
    /// levels and voltages of the view model's Values parameter, beside the graph of the same
    /// values. Used for AmpDim and AmpDimLed.
    /// </summary>
    internal class AmpDimView : ViewBase
    {
        private readonly AmpDimViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikAmpDimTableControl _control;

        private readonly ZentevikAmpDimGraphControl _graph;

        internal AmpDimView(AmpDimViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            // The licence has no entry for amplitude dimming, so both rights keep the control's
            // defaults, as on the other screens without a licence entry.
            _privileges = privileges;

            _control = new ZentevikAmpDimTableControl
            {
                Dock = DockStyle.Left
            };
            // The graph spans the levels from the lowest stop level to the highest start level and
            // the voltages from the lowest stop voltage to the highest start voltage.
            _graph = new ZentevikAmpDimGraphControl(_viewModel.Values.StopLevel.Min, _viewModel.Values.StartLevel.Max,
                _viewModel.Values.StopVoltage.Min, _viewModel.Values.StartVoltage.Max, _viewModel.MinvaluesDistance)
            {
                Dock = DockStyle.Fill
            };
            // Docked in reverse order: the table at the left, the graph beside it.
            Controls.Add(_graph);
            Controls.Add(_control);

            PutValuesInView();

            // Handlers are attached after the initial fill, so filling the control does not echo
            // values back into the view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
            _graph.ValuesChanged += ControlValuesChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.ValuesChanged -= ControlValuesChanged;
            _graph.ValuesChanged -= ControlValuesChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.ValuesStatus = _viewModel.Values.Status.ParameterStatusToBorderStatus();
            _control.ValuesStatusMessage = _viewModel.Values.StatusMessage;
            var values = new AmpDimValues
            {
                StopLevel = _viewModel.Values.StopLevel.Value,
                StopVoltage = _viewModel.Values.StopVoltage.Value,
                StartLevel = _viewModel.Values.StartLevel.Value,
                StartVoltage = _viewModel.Values.StartVoltage.Value
            };
            _control.Values = values;
            _graph.ValuesStatus = _viewModel.Values.Status.ParameterStatusToBorderStatus();
            _graph.ValuesStatusMessage = _viewModel.Values.StatusMessage;
            _graph.Values = values;
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        /// <summary>
        /// Both the table and the graph raise this; the values come from the one that changed.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs eventArgs)
        {
            AmpDimValues values = sender == _graph ? _graph.Values : _control.Values;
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
