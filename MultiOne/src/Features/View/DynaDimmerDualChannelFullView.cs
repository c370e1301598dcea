using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dual-channel Dynadimmer: the LordeMex dual-channel control shows the enable,
    /// time based and override switches, the midnight line and one scene table per channel, gated
    /// by the dual-channel Dynadimmer privileges.
    /// </summary>
    internal class DynaDimmerDualChannelFullView : ViewBase
    {
        private readonly DynadimmerDualChannelViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikDynadimmerDualChannelControl _control;

        /// <summary>
        /// True while the values are copied into the control, whose setters raise its change
        /// events; those are not written back.
        /// </summary>
        private bool _updating;

        internal DynaDimmerDualChannelFullView(DynadimmerDualChannelViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control == null)
            {
                return false;
            }

            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.TimeBasedChanged -= ControlTimeBasedChanged;
            _control.OverrideChanged -= ControlOverrideChanged;
            _control.MidnightLineChanged -= ControlMidnightLineChanged;
            _control.AddSceneEvent -= ControlAddScene;
            _control.AddSceneTwoEvent -= ControlAddSceneTwo;
            _control.NewScheduleEvent -= ControlNewSchedule;
            _control.NewScheduleTwoEvent -= ControlNewScheduleTwo;
            _control.ValuesChanged -= ControlValuesChanged;
            _control.ValuesChangedScheduleTwo -= ControlValuesChangedScheduleTwo;

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _updating = true;
            // The Show flags go in first: the values they show are ignored while hidden.
            _control.ShowEnabled = _viewModel.HasEnabled;
            _control.ShowTimeBased = _viewModel.TimeBasedType == DynadimTimeBased.DailyRhythm;
            _control.ShowDynadimOverride = _viewModel.HasOverride;
            _control.OverrideHandledByInterfaceSelection = _viewModel.OverrideHandledByInterfaceSelection;
            _control.ShowFadeTime = _viewModel.HasFadeTime;
            _control.MaxNumberOfScenes = _viewModel.MaxNumberOfScenes;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            _control.IsTimeBased = _viewModel.TimeBased.Value;
            _control.OverrideEnabled = _viewModel.OverrideEnabled.Value;
            // The range goes in before the midnight line, which is clipped to it.
            _control.SetMidnightLineMin(_viewModel.MidnightOffset.Min);
            _control.SetMidnightLineMax(_viewModel.MidnightOffset.Max);
            _control.MidnightLine = _viewModel.MidnightOffset.Value;
            _control.MidnightLineStatus = _viewModel.MidnightOffset.Status.ParameterStatusToBorderStatus();
            _control.MidnightLineStatusMessage = _viewModel.MidnightOffset.StatusMessage;
            _control.DynadimmerSchedule = TableSchedule(_viewModel.Schedule);
            _control.DynadimmerScheduleTwo = TableSchedule(_viewModel.ScheduleTwo);
            _control.DynadimmerScheduleStatus = _viewModel.Schedule.Status.ParameterStatusToBorderStatus();
            _control.DynadimmerScheduleStatusMessage = _viewModel.Schedule.StatusMessage;
            _control.DynadimmerScheduleStatusTwo = _viewModel.ScheduleTwo.Status.ParameterStatusToBorderStatus();
            _control.DynadimmerScheduleStatusMessageTwo = _viewModel.ScheduleTwo.StatusMessage;
            _updating = false;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikDynadimmerDualChannelControl { Dock = DockStyle.Top };
            Controls.Add(_control);

            _control.SetMidnightCountries(_viewModel.GetCountryList());
            PutValuesInView();

            // Both rights are asked once; the licence does not change while the screen is open.
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.DynadimmerDualChannel, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DynadimmerDualChannel, FeatureOperation.ConfigurationModify);

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.TimeBasedChanged += ControlTimeBasedChanged;
            _control.OverrideChanged += ControlOverrideChanged;
            _control.MidnightLineChanged += ControlMidnightLineChanged;
            _control.AddSceneEvent += ControlAddScene;
            _control.AddSceneTwoEvent += ControlAddSceneTwo;
            _control.NewScheduleEvent += ControlNewSchedule;
            _control.NewScheduleTwoEvent += ControlNewScheduleTwo;
            _control.ValuesChanged += ControlValuesChanged;
            _control.ValuesChangedScheduleTwo += ControlValuesChangedScheduleTwo;
        }

        /// <summary>
        /// A channel's scenes as its table shows them: time, fade time and output level.
        /// </summary>
        private static DataTable TableSchedule(ContainerParameter<DynadimmerDualChannelScene> schedule)
        {
            var table = ZentevikDynadimmerTableControl.GetDimmingScheduleTable();
            foreach (var scene in schedule.Parameters)
            {
                table.Rows.Add(scene.Time.Value, scene.FadeTime.Value, scene.DimLevel.Value);
            }
            return table;
        }

        /// <summary>
        /// The channel's schedule becomes the table's rows, in their order: each keeps the scene
        /// at its place (a row past the end is a new scene) with the row's time of day, fade time
        /// and level. The view model then puts each time on the day it belongs to.
        /// </summary>
        private void WriteSchedule(ContainerParameter<DynadimmerDualChannelScene> target, DataTable table)
        {
            var schedule = (ContainerParameter<DynadimmerDualChannelScene>)target.Clone();
            var scenes = schedule.Parameters.ToList();
            schedule.Parameters.Clear();
            for (int index = 0; index < table.Rows.Count; index++)
            {
                var row = table.Rows[index];
                var scene = index < scenes.Count ? scenes[index] : new DynadimmerDualChannelScene(_viewModel.HasExtendedFadeTime);
                var time = (DateTime)row[ZentevikDynadimmerTableControl.SCENE_TIME];
                scene.Time.Value = new DateTime(1, 1, 1, time.Hour, time.Minute, 0);
                scene.FadeTime.Value = Convert.ToInt32(row[ZentevikDynadimmerTableControl.SCENE_FADE_TIME]);
                scene.DimLevel.Value = Convert.ToInt32(row[ZentevikDynadimmerTableControl.SCENE_DIM_LEVEL]);
                schedule.Parameters.Add(scene);
            }

            target.Copy(schedule);
            _viewModel.InitTimeBasedValue();
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.FeatureEnabled = _control.FeatureEnabled;
            }
        }

        private void ControlTimeBasedChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.TimeBased.Value = _control.IsTimeBased;
                _viewModel.InitTimeBasedValue();
            }
        }

        private void ControlOverrideChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.OverrideEnabled.Value = _control.OverrideEnabled;
            }
        }

        private void ControlMidnightLineChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.MidnightOffset.Value = _control.MidnightLine;
            }
        }

        /// <summary>
        /// A scene is added to the schedule list itself, which raises no change of the view
        /// model, so the control is filled again here.
        /// </summary>
        private void ControlAddScene(object sender, EventArgs e)
        {
            _viewModel.AddScene();
            PutValuesInView();
        }

        private void ControlAddSceneTwo(object sender, EventArgs e)
        {
            _viewModel.AddSceneTwo();
            PutValuesInView();
        }

        private void ControlNewSchedule(object sender, EventArgs e)
        {
            _viewModel.NewSchedule();
            PutValuesInView();
        }

        private void ControlNewScheduleTwo(object sender, EventArgs e)
        {
            _viewModel.NewScheduleTwo();
            PutValuesInView();
        }

        private void ControlValuesChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                WriteSchedule(_viewModel.Schedule, _control.DynadimmerSchedule);
            }
        }

        private void ControlValuesChangedScheduleTwo(object sender, EventArgs e)
        {
            if (!_updating)
            {
                WriteSchedule(_viewModel.ScheduleTwo, _control.DynadimmerScheduleTwo);
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Name = "DynaDimmerDualChannelFullView";
            ResumeLayout(false);
        }
    }
}
