/*
 * Binds a two-channel CLO schedule editor control to its view model in both directions. The
 * constructor builds the control, subscribes to its events, copies both channel schedules into it
 * and applies edit privileges. After that, control events write edits back into the view model's
 * channel one or channel two schedule through paired handlers that mirror each other. View model
 * events push the enabled flag back into the control. DisposeControls detaches the handlers, and
 * OnViewModelReplaced reloads the control once the window exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FeatureCloDualChannel;
using FeatureClo;
using LordeMex;
using PrivilegesWrapper;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using Utility;

namespace MultiOne.Features.View
{
    internal class CloDualChannelView : ViewBase
    {
        /// <summary>
        /// Source of both channel schedules, the feature flag, scene limits and the schedule
        /// builders used by the handlers below.
        /// </summary>
        private readonly CloDualChannelViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;
        /// <summary>
        /// The embedded editor, created once in the constructor and docked to fill the whole view.
        /// </summary>
        private readonly ZentevikCloDualChannelControl _control;

        /// <summary>
        /// Order matters here: _control must exist before AddControls and PutValuesInView, because
        /// both dereference it, and privileges are applied only once the control already holds its
        /// values.
        /// </summary>
        internal CloDualChannelView(CloDualChannelViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            _privileges = privileges;
            _control = new ZentevikCloDualChannelControl();
            _control.Dock = DockStyle.Fill;
            AddControls();
            PutValuesInView();
            InitializePrivileges();
            _viewModel.FeatureEnabledChanged += ViewModelOnFeatureEnabledChanged;
            _control.EnabledChangedEvent += EnabledChangedEvent;
        }

        private void AddControls()
        {
            // The view takes its height from the editor so the surrounding layout reserves room
            // for the whole control.
            Height = _control.Height;
            _control.EnabledChangedEvent += EnabledChangedEvent;
            _control.FeatureEnabledChanged += TableFeatureEnabledChanged;
            _control.IsEnabled = _viewModel.FeatureEnabled;
            _control.ValuesChanged += TableValuesChanged;
            _control.NewScheduleEvent += TableOnNewScheduleEvent;
            _control.AddSceneEvent += TableOnAddSceneEvent;
            _control.RemoveSceneEvent += TableOnRemoveSceneEvent;
            _control.Values2Changed += TableValues2Changed;
            _control.NewScheduleChannel2Event += TableOnNewSchedule2Event;
            _control.AddSceneChannel2Event += TableOnAddScene2Event;
            _control.RemoveSceneChannel2Event += TableOnRemoveScene2Event;
            _control.ValuesDataGridChangedEvent += ValuesDataGridChangedEvent;

            Controls.Add(_control);
        }

        /// <summary>
        /// Detaches every handler from the view model and the control so that neither keeps calling
        /// into this view after it is torn down; always reports success.
        /// </summary>
        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= ViewModelOnFeatureEnabledChanged;
            
            if (_control != null)
            {
                _control.EnabledChangedEvent -= EnabledChangedEvent;
                _control.FeatureEnabledChanged -= TableFeatureEnabledChanged;
                _control.ValuesChanged -= TableValuesChanged;
                _control.AddSceneEvent -= TableOnAddSceneEvent;
                _control.RemoveSceneEvent -= TableOnRemoveSceneEvent;
                _control.NewScheduleEvent -= TableOnNewScheduleEvent;
                _control.Values2Changed -= TableValues2Changed;
                _control.NewScheduleChannel2Event -= TableOnNewSchedule2Event;
                _control.AddSceneChannel2Event -= TableOnAddScene2Event;
                _control.RemoveSceneChannel2Event -= TableOnRemoveScene2Event;
                _control.ValuesDataGridChangedEvent -= ValuesDataGridChangedEvent;
            }
            return true;
        }

        protected override void OnViewModelReplaced(object sender, EventArgs eventArgs)
        {
            // Before the window handle exists there is nothing on screen to refresh, and the
            // constructor has already loaded the control.
            if (Created)
            {
                Threading.ExecuteAction(UpdateOnViewModelReplaced, this);
            }
        }

        /// <summary>
        /// Converts each scene into a point with X as working hours and Y as dim level, so a scene
        /// at 1000 hours and level 80 becomes (1000, 80), in the same order as the schedule's
        /// Parameters.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            List<PointF> CLOvalues = new List<PointF>();
            List<PointF> CLOvalues2 = new List<PointF>();
            
            foreach (CLOScene scene in _viewModel.ChannelOneSchedule.Parameters)
            {
                CLOvalues.Add(new PointF(scene.WorkingHours.Value, scene.DimLevel.Value));
            }

            foreach (CLOScene scene in _viewModel.ChannelTwoSchedule.Parameters)
            {
                CLOvalues2.Add(new PointF(scene.WorkingHours.Value, scene.DimLevel.Value));
            }

            // Control events are suspended while the model's data is pushed in, so that these
            // assignments are not taken for user edits and sent back through TableValuesChanged or
            // TableValues2Changed.
            _control.SuspendEvents();
            _control.IsEnabled = _viewModel.FeatureEnabled;
            _control.CLOvalues = CLOvalues;
            _control.CLOvalues2 = CLOvalues2;
            _control.CloValuesStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ChannelOneSchedule.Status);
            _control.CloValuesStatusMessage = _viewModel.ChannelOneSchedule.StatusMessage;
            _control.CloValues2Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ChannelTwoSchedule.Status);
            _control.CloValues2StatusMessage = _viewModel.ChannelTwoSchedule.StatusMessage;
            _control.ResumeEvents();
        }

        /// <summary>
        /// Refresh after the view model is replaced; the update state brackets the whole step, and
        /// InvokeViewUpdateCompleted signals its end.
        /// </summary>
        private void UpdateOnViewModelReplaced()
        {
            SetUpdateState(true);
            _control.FeatureEnabled = _viewModel.FeatureEnabled;

            // View model events are held back while the control is reloaded, so reading the new
            // model does not set off handlers such as ViewModelOnFeatureEnabledChanged halfway
            // through.
            _viewModel.SuspendEvents();
            PutValuesInView();
            _viewModel.ResumeEvents();

            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        private void ViewModelOnFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _control.IsEnabled = _viewModel.FeatureEnabled;

        }

        private void EnabledChangedEvent(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.IsEnabled;
        }

        /// <summary>
        /// A direct grid edit is not copied here; it only asks the view model to validate and
        /// correct its current schedules.
        /// </summary>
        private void ValuesDataGridChangedEvent(object sender, EventArgs eventArgs)
        {
            _viewModel.ValidateAndCorrect();
        }

        private void TableFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        /// <summary>
        /// The control's full point list for channel one replaces the schedule, so each change
        /// rebuilds every scene rather than patching one.
        /// </summary>
        private void TableValuesChanged(object sender, EventArgs e)
        {
            List<PointF> values = _control.CLOvalues;
            CopyValuesToViewModel(values);
        }

        private void TableValues2Changed(object sender, EventArgs e)
        {
            List<PointF> values = _control.CLOvalues2;
            CopyValuesToViewModel2(values);
        }

        private void TableOnAddSceneEvent(object sender, ZentevikCloDualChannelControl.SceneEventArgs e)
        {
            _viewModel.AddScene(e.SceneNumber);
        }

        /// <summary>
        /// SceneNumber is used as a zero-based index into channel one's Parameters; the control is
        /// then reloaded because the list was changed in place, outside the control.
        /// </summary>
        private void TableOnRemoveSceneEvent(object sender, ZentevikCloDualChannelControl.SceneEventArgs e)
        {
            _viewModel.ChannelOneSchedule.Parameters.Remove(_viewModel.ChannelOneSchedule.Parameters[e.SceneNumber]);
            PutValuesInView();
        }

        /// <summary>
        /// Cancelling the dialog leaves the schedule untouched; on OK, Empty clears channel one,
        /// Default and Custom rebuild it through the view model, and the using block disposes the
        /// dialog either way.
        /// </summary>
        private void TableOnNewScheduleEvent(object sender, EventArgs e)
        {
            using (ZentevikCloDualChannelSelectSchedule selectSchedule = new ZentevikCloDualChannelSelectSchedule(_viewModel))
            {
                if (selectSchedule.ShowDialog() == DialogResult.OK)
                {
                    if (selectSchedule.ScheduleType == ZentevikCloDualChannelSelectSchedule.CloScheduleType.Empty)
                    {
                        _viewModel.ChannelOneSchedule.Parameters.Clear();
                    }
                    else if (selectSchedule.ScheduleType == ZentevikCloDualChannelSelectSchedule.CloScheduleType.Default)
                    {
                        _viewModel.DefaultSchedule();
                    }
                    else if (selectSchedule.ScheduleType == ZentevikCloDualChannelSelectSchedule.CloScheduleType.Custom)
                    {
                        _viewModel.NewSchedule(selectSchedule.CustomNumberOfScenes, selectSchedule.CustomInitialLevel, selectSchedule.CustomEndLevel, selectSchedule.CustomMaxBurningHours);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a fresh ParameterList with one scene per point, each bounded from 0 up to the
        /// view model's current maximum burning hours and dim level.
        /// </summary>
        private void CopyValuesToViewModel(List<PointF> values)
        {
            ParameterList<CLOScene> parameterList = new ParameterList<CLOScene>();
            foreach (PointF point in values)
            {
                CLOScene param = new CLOScene(_viewModel.StepValue, _viewModel.MaxBurningHours, _viewModel.MaxDimLevel);
                param.WorkingHours.Max = _viewModel.MaxBurningHours;
                param.WorkingHours.Min = 0; //minimum burning hours is always 0
                param.DimLevel.Max = _viewModel.MaxDimLevel;
                param.DimLevel.Min = 0; //minimum dim level is always 0

                // The casts truncate toward zero, so a point dragged to (1234.7, 55.9) is stored
                // as 1234 hours at level 55; the bounds are set before the values are assigned.
                param.WorkingHours.Value = (int)point.X;
                param.DimLevel.Value = (int)point.Y;
                parameterList.Add(param);
            }
            // Assigning a new list, instead of editing the old one, replaces channel one's scenes
            // in a single step.
            _viewModel.ChannelOneSchedule.Parameters = parameterList;
        }

        /// <summary>
        /// Same conversion as CopyValuesToViewModel, but the result replaces channel two's
        /// schedule.
        /// </summary>
        private void CopyValuesToViewModel2(List<PointF> values)
        {
            ParameterList<CLOScene> parameterList = new ParameterList<CLOScene>();
            foreach (PointF point in values)
            {
                CLOScene param = new CLOScene(_viewModel.StepValue, _viewModel.MaxBurningHours, _viewModel.MaxDimLevel);
                param.WorkingHours.Max = _viewModel.MaxBurningHours;
                param.WorkingHours.Min = 0; //minimum burning hours is always 0
                param.DimLevel.Max = _viewModel.MaxDimLevel;
                param.DimLevel.Min = 0; //minimum dim level is always 0

                param.WorkingHours.Value = (int)point.X;
                param.DimLevel.Value = (int)point.Y;
                parameterList.Add(param);
            }
            _viewModel.ChannelTwoSchedule.Parameters = parameterList;
        }

        private void TableOnAddScene2Event(object sender, ZentevikCloDualChannelControl.SceneEventArgs e)
        {
            _viewModel.Add2Scene(e.SceneNumber);
        }

        /// <summary>
        /// Channel two counterpart of TableOnRemoveSceneEvent: removes the scene at the given
        /// index, then reloads the control.
        /// </summary>
        private void TableOnRemoveScene2Event(object sender, ZentevikCloDualChannelControl.SceneEventArgs e)
        {
            _viewModel.ChannelTwoSchedule.Parameters.Remove(_viewModel.ChannelTwoSchedule.Parameters[e.SceneNumber]);
            PutValuesInView();
        }

        /// <summary>
        /// Channel two counterpart of TableOnNewScheduleEvent, using DefaultSchedule2 and
        /// NewSchedule2 and clearing only channel two on Empty.
        /// </summary>
        private void TableOnNewSchedule2Event(object sender, EventArgs e)
        {
            using (ZentevikCloDualChannelSelectSchedule selectSchedule = new ZentevikCloDualChannelSelectSchedule(_viewModel))
            {
                if (selectSchedule.ShowDialog() == DialogResult.OK)
                {
                    if (selectSchedule.ScheduleType == ZentevikCloDualChannelSelectSchedule.CloScheduleType.Empty)
                    {
                        _viewModel.ChannelTwoSchedule.Parameters.Clear();
                    }
                    else if (selectSchedule.ScheduleType == ZentevikCloDualChannelSelectSchedule.CloScheduleType.Default)
                    {
                        _viewModel.DefaultSchedule2();
                    }
                    else if (selectSchedule.ScheduleType == ZentevikCloDualChannelSelectSchedule.CloScheduleType.Custom)
                    {
                        _viewModel.NewSchedule2(selectSchedule.CustomNumberOfScenes, selectSchedule.CustomInitialLevel, selectSchedule.CustomEndLevel, selectSchedule.CustomMaxBurningHours);
                    }
                }
            }
        }

        /// <summary>
        /// Switching the feature on or off and editing its configuration are separate privileges,
        /// so a user may be allowed one without the other.
        /// </summary>
        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CloDualChannel, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CloDualChannel, FeatureOperation.ConfigurationModify);
        }


        #region Initialize Component
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Designer setup: creates the component container and makes the view scale with font size.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
