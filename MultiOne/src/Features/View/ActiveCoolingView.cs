using System;
using System.Data;
using System.Windows.Forms;
using FeatureActiveCooling;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for active cooling: the enabled switch, and the fan level table beside the fan curve
    /// graph (minimum, start and maximum fan level against the fan start and full-speed
    /// temperatures), both bound to the view model's schedule.
    /// </summary>
    internal class ActiveCoolingView : ViewBase
    {
        private readonly ActiveCoolingViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _enable;

        private ZentevikActiveCoolingGraphControl _graph;

        private ZentevikActiveCoolingTableControl _table;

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
                _table.ValuesChanged -= TableValuesChanged;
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
            _table.Values = LevelTable();
            _table.ValuesStatus = _viewModel.Schedule.Status.ParameterStatusToBorderStatus();
            _table.ValuesStatusMessage = _viewModel.Schedule.StatusMessage;
        }

        /// <summary>
        /// The fan levels the table lists, highest first (the table keeps its first row at or above
        /// the second): maximum, start and minimum.
        /// </summary>
        private Parameter<int>[] Levels => new[] { _viewModel.Schedule.FanMaxLevel, _viewModel.Schedule.FanStartLevel, _viewModel.Schedule.FanMinLevel };

        /// <summary>
        /// The table's rows: each level's name and value.
        /// </summary>
        private DataTable LevelTable()
        {
            var table = new DataTable();
            table.Columns.Add("PWM", typeof(string));
            table.Columns.Add("RPM", typeof(int));
            foreach (Parameter<int> level in Levels)
            {
                table.Rows.Add(level.Name, level.Value);
            }
            return table;
        }

        private void AddControls()
        {
            if (Controls.Contains(_graph))
            {
                return;
            }

            _graph = new ZentevikActiveCoolingGraphControl { Dock = DockStyle.Fill };
            _table = new ZentevikActiveCoolingTableControl { Dock = DockStyle.Left };
            _enable = new ZentevikCheckBox { Dock = DockStyle.Top, Text = _viewModel.ReadableName };
            // Docked in reverse order: the switch on top, the table at the left, the graph beside it.
            Controls.Add(_graph);
            Controls.Add(_table);
            Controls.Add(_enable);

            // Values are put in before the handlers are attached, so filling the controls does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _enable.CheckChangedEvent += EnableChanged;
            _graph.ValuesChanged += GraphValuesChanged;
            _table.ValuesChanged += TableValuesChanged;
        }

        private void InitializePrivileges()
        {
            if (_graph == null)
            {
                return;
            }

            _enable.Enabled = _privileges.OperationAllowedOnFeature(Feature.ActiveCooling, FeatureOperation.EnabledModify);
            _graph.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ActiveCooling, FeatureOperation.ConfigurationModify);
            _table.ConfiguringAllowed = _graph.ConfiguringAllowed;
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

        /// <summary>
        /// The table's rows go to the levels in their order. The table is taken once: each level
        /// set refills the controls with a new table.
        /// </summary>
        private void TableValuesChanged(object sender, EventArgs e)
        {
            DataTable values = _table.Values;
            Parameter<int>[] levels = Levels;
            for (int row = 0; row < levels.Length; row++)
            {
                levels[row].Value = (int)values.Rows[row][1];
            }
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
