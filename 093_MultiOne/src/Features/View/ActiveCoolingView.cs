using System;
using System.Windows.Forms;
using FeatureActiveCooling;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for active cooling: the enabled switch and the fan curve graph (minimum, start and
    /// maximum fan level against the fan start and full-speed temperatures), bound to the view
    /// model's schedule.
    /// </summary>
    internal class ActiveCoolingView : ViewBase
    {
        private readonly ActiveCoolingViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _enable;

        private ZentevikActiveCoolingGraphControl _graph;

        internal ActiveCoolingView(ActiveCoolingViewModel viewModel, IPrivilegesAdapter privileges)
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
            if (_graph != null)
            {
                _enable.CheckChangedEvent -= EnableChanged;
                _graph.ValuesChanged -= GraphValuesChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_graph == null)
            {
                return;
            }

            _enable.Visible = _viewModel.HasEnabled;
            _enable.Checked = _viewModel.FeatureEnabled;
            _graph.FanMinDimLevel = _viewModel.Schedule.FanMinLevel.Value;
            _graph.FanStartLevel = _viewModel.Schedule.FanStartLevel.Value;
            _graph.FanMaxLevel = _viewModel.Schedule.FanMaxLevel.Value;
            // The graph shows temperatures; the view model derives them from the stored sensor
            // resistances.
            _graph.FanStartTemp = _viewModel.TempSchedule.FanStart;
            _graph.FanMaxTemp = _viewModel.TempSchedule.FanMax;
            _graph.GraphStatus = _viewModel.Schedule.Status.ParameterStatusToBorderStatus();
            _graph.GraphStatusMessage = _viewModel.Schedule.StatusMessage;
        }

        private void AddControls()
        {
            if (Controls.Contains(_graph))
            {
                return;
            }

            _graph = new ZentevikActiveCoolingGraphControl { Dock = DockStyle.Fill };
            _enable = new ZentevikCheckBox { Dock = DockStyle.Top, Text = _viewModel.ReadableName };
            Controls.Add(_graph);
            Controls.Add(_enable);

            // Values are put in before the handlers are attached, so filling the controls does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _enable.CheckChangedEvent += EnableChanged;
            _graph.ValuesChanged += GraphValuesChanged;
        }

        private void InitializePrivileges()
        {
            if (_graph == null)
            {
                return;
            }

            _enable.Enabled = _privileges.OperationAllowedOnFeature(Feature.ActiveCooling, FeatureOperation.EnabledModify);
            _graph.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ActiveCooling, FeatureOperation.ConfigurationModify);
        }

        private void EnableChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _enable.Checked;
        }

        /// <summary>
        /// The levels go to the schedule; the temperatures go to the temperature schedule, from
        /// which the view model computes the sensor resistances it stores.
        /// </summary>
        private void GraphValuesChanged(object sender, EventArgs e)
        {
            _viewModel.Schedule.FanMinLevel.Value = _graph.FanMinDimLevel;
            _viewModel.Schedule.FanStartLevel.Value = _graph.FanStartLevel;
            _viewModel.Schedule.FanMaxLevel.Value = _graph.FanMaxLevel;
            _viewModel.TempSchedule.FanStart = _graph.FanStartTemp;
            _viewModel.TempSchedule.FanMax = _graph.FanMaxTemp;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiveCoolingView";
            ResumeLayout(false);
        }
    }
}
