using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DeviceLayerInterface;
using FeatureDynadimmer;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the Dynadimmer (and its LED variant): the LordeMex Dynadimmer table control
    /// (enable, time based, override, midnight line and the scene table) over the Dynadimmer graph
    /// of the same schedule, gated by the Dynadimmer privileges.
    /// </summary>
    internal class DynaDimmerFullView : ViewBase
    {
        private const string GRAPH_TIME = "Time";
        private const string GRAPH_LIGHT_LEVEL = "LightLevel";

        private readonly DynadimmerViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikDynadimmerTableControl _table;
        private ZentevikDynadimmerGraphControl _graph;

        /// <summary>
        /// True while the values are copied into the controls, whose setters raise their change
        /// events; those are not written back.
        /// </summary>
        private bool _updating;

        internal DynaDimmerFullView(DynadimmerViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_table == null)
            {
                return false;
            }

            _table.FeatureEnabledChanged -= TableFeatureEnabledChanged;
            _table.TimeBasedChanged -= TableTimeBasedChanged;
            _table.OverrideChanged -= TableOverrideChanged;
            _table.MidnightLineChanged -= TableMidnightLineChanged;
            _table.AddSceneEvent -= TableAddScene;
            _table.NewScheduleEvent -= TableNewSchedule;
            _table.ValuesChanged -= TableValuesChanged;
            _graph.ValuesChanged -= GraphValuesChanged;
            _graph.DemoPowerLevelChanged -= GraphDemoPowerLevelChanged;

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_table == null)
            {
                return;
            }

            _updating = true;
            // The Show flags go in first: the values they show are ignored while hidden.
            _table.ShowEnabled = _viewModel.HasEnabled;
            _table.ShowTimeBased = _viewModel.TimeBasedType == DynadimTimeBased.DailyRhythm;
            _table.ShowDynadimOverride = _viewModel.HasOverride;
            _table.OverrideHandledByInterfaceSelection = _viewModel.OverrideHandledByInterfaceSelection;
            _table.ShowFadeTime = _viewModel.HasFadeTime;
            _table.MaxNumberOfScenes = _viewModel.MaxNumberOfScenes;
            _table.FeatureEnabled = _viewModel.FeatureEnabled;
            _table.IsTimeBased = _viewModel.TimeBased.Value;
            _table.OverrideEnabled = _viewModel.OverrideEnabled.Value;
            // The range goes in before the midnight line, which is clipped to it.
            _table.SetMidnightLineMin(_viewModel.MidnightOffset.Min);
            _table.SetMidnightLineMax(_viewModel.MidnightOffset.Max);
            _table.MidnightLine = _viewModel.MidnightOffset.Value;
            _table.MidnightLineStatus = _viewModel.MidnightOffset.Status.ParameterStatusToBorderStatus();
            _table.MidnightLineStatusMessage = _viewModel.MidnightOffset.StatusMessage;
            _table.DynadimmerSchedule = TableSchedule();
            _table.DynadimmerScheduleStatus = _viewModel.Schedule.Status.ParameterStatusToBorderStatus();
            _table.DynadimmerScheduleStatusMessage = _viewModel.Schedule.StatusMessage;

            _graph.FillStartOfGraph = _viewModel.FillStartOfGraph;
            _graph.StartHour = _viewModel.StartHour;
            _graph.EndHour = _viewModel.EndHour;
            _graph.MinDimLevel = _viewModel.MinDimLevel.Value;
            _graph.MidnightLine = _viewModel.MidnightOffset.Value;
            _graph.MidnightLineEnabled = !_viewModel.TimeBased.Value;
            _graph.DynadimmerSchedule = GraphSchedule();
            _graph.DynadimmerScheduleStatus = _viewModel.Schedule.Status.ParameterStatusToBorderStatus();
            _graph.DynadimmerScheduleStatusMessage = _viewModel.Schedule.StatusMessage;
            _updating = false;
        }

        private void AddControls()
        {
            if (Controls.Contains(_table))
            {
                return;
            }

            _table = new ZentevikDynadimmerTableControl { Dock = DockStyle.Top };
            _graph = new ZentevikDynadimmerGraphControl(_viewModel.ClipToMinDimLevel) { Dock = DockStyle.Top, ShowDemo = true };
            // Docked top in reverse order: the table ends up above the graph.
            Controls.Add(_graph);
            Controls.Add(_table);

            _table.SetMidnightCountries(_viewModel.GetCountryList());
            PutValuesInView();

            // Both rights are asked once; the licence does not change while the screen is open.
            _table.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Dynadim, FeatureOperation.EnabledModify);
            var configuringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dynadim, FeatureOperation.ConfigurationModify);
            _table.ConfiguringAllowed = configuringAllowed;
            _graph.ConfiguringAllowed = configuringAllowed;

            _table.FeatureEnabledChanged += TableFeatureEnabledChanged;
            _table.TimeBasedChanged += TableTimeBasedChanged;
            _table.OverrideChanged += TableOverrideChanged;
            _table.MidnightLineChanged += TableMidnightLineChanged;
            _table.AddSceneEvent += TableAddScene;
            _table.NewScheduleEvent += TableNewSchedule;
            _table.ValuesChanged += TableValuesChanged;
            _graph.ValuesChanged += GraphValuesChanged;
            _graph.DemoPowerLevelChanged += GraphDemoPowerLevelChanged;
        }

        /// <summary>
        /// The scenes as the table shows them: time, fade time and output level.
        /// </summary>
        private DataTable TableSchedule()
        {
            var table = ZentevikDynadimmerTableControl.GetDimmingScheduleTable();
            foreach (var scene in _viewModel.Schedule.Parameters)
            {
                table.Rows.Add(scene.Time.Value, scene.FadeTime.Value, scene.DimLevel.Value);
            }
            return table;
        }

        /// <summary>
        /// The scenes as the graph shows them: time and light level.
        /// </summary>
        private DataTable GraphSchedule()
        {
            var table = new DataTable();
            table.Columns.Add(GRAPH_TIME, typeof(DateTime));
            table.Columns.Add(GRAPH_LIGHT_LEVEL, typeof(int));
            foreach (var scene in _viewModel.Schedule.Parameters)
            {
                table.Rows.Add(scene.Time.Value, scene.DimLevel.Value);
            }
            return table;
        }

        /// <summary>
        /// The schedule becomes the given rows, in their order: each keeps the scene at its place
        /// (a row past the end is a new scene), with the time of day, level and, when given, fade
        /// time of the row. The view model then puts each time on the day it belongs to.
        /// </summary>
        private void WriteSchedule(DataRowCollection rows, string timeColumn, string levelColumn, string fadeColumn)
        {
            var schedule = (ContainerParameter<DynadimScene>)_viewModel.Schedule.Clone();
            var scenes = schedule.Parameters.ToList();
            schedule.Parameters.Clear();
            for (int index = 0; index < rows.Count; index++)
            {
                var scene = index < scenes.Count ? scenes[index] : new DynadimScene(_viewModel.TwBasedType, _viewModel.HasExtendedFadeTime);
                var time = (DateTime)rows[index][timeColumn];
                scene.Time.Value = new DateTime(1, 1, 1, time.Hour, time.Minute, 0);
                scene.DimLevel.Value = (int)rows[index][levelColumn];
                if (fadeColumn != null)
                {
                    scene.FadeTime.Value = (int)rows[index][fadeColumn];
                }
                schedule.Parameters.Add(scene);
            }

            _viewModel.Schedule.Copy(schedule);
            _viewModel.InitTimeBasedValue();
        }

        private void TableFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.FeatureEnabled = _table.FeatureEnabled;
            }
        }

        private void TableTimeBasedChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.TimeBased.Value = _table.IsTimeBased;
                _viewModel.InitTimeBasedValue();
            }
        }

        private void TableOverrideChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.OverrideEnabled.Value = _table.OverrideEnabled;
            }
        }

        private void TableMidnightLineChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.MidnightOffset.Value = _table.MidnightLine;
            }
        }

        /// <summary>
        /// A scene is added to the schedule list itself, which raises no change of the view
        /// model, so the controls are filled again here.
        /// </summary>
        private void TableAddScene(object sender, EventArgs e)
        {
            _viewModel.AddScene();
            PutValuesInView();
        }

        private void TableNewSchedule(object sender, EventArgs e)
        {
            _viewModel.NewSchedule();
            PutValuesInView();
        }

        private void TableValuesChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                WriteSchedule(_table.DynadimmerSchedule.Rows, ZentevikDynadimmerTableControl.SCENE_TIME,
                    ZentevikDynadimmerTableControl.SCENE_DIM_LEVEL, ZentevikDynadimmerTableControl.SCENE_FADE_TIME);
            }
        }

        private void GraphValuesChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                WriteSchedule(_graph.DynadimmerSchedule.Rows, GRAPH_TIME, GRAPH_LIGHT_LEVEL, null);
            }
        }

        private void GraphDemoPowerLevelChanged(object sender, LordeMex.Features.DemoEventArgs e)
        {
            _viewModel.DemoLightLevel = e.LightLevel;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "DynaDimmerFullView";
            ResumeLayout(false);
        }
    }
}
