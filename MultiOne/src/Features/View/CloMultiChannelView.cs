/*
 * Edits a multi-channel CLO schedule with one of two controls, chosen by the view model's
 * FeatureVersion. Version 2 uses ZentevikCloMultiChannelControlV2 over two channel schedules, and
 * any other version uses ZentevikCloMultiChannelControl over six. PutValuesInView copies the view
 * model into the chosen control. The control's events copy the user's edits back (channel count,
 * enabled flag and the scene grid), and grid edits end with ValidateAndCorrect on the view model.
 * Each method repeats the same FeatureVersion test, so it reaches the control the constructor
 * created as long as that version does not change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FeatureClo;
using FeatureCloMultiChannel;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    internal class CloMultiChannelView : ViewBase
    {
        /// <summary>
        /// The view model is read when the control is filled and written by the control's change
        /// handlers.
        /// </summary>
        private readonly CloMultiChannelViewModel _viewModel;

        /// <summary>
        /// Queried only in InitializePrivileges, so the rights are read once when the view is
        /// built.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Control used for any FeatureVersion other than 2; it stays null when the version is 2.
        /// </summary>
        private readonly ZentevikCloMultiChannelControl _control;

        /// <summary>
        /// Control used for FeatureVersion 2; it stays null otherwise, which is why DisposeControls
        /// null-checks each control before detaching.
        /// </summary>
        private readonly ZentevikCloMultiChannelControlV2 _control2;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Order matters: the control is created and added, then filled by PutValuesInView and
        /// given its privilege flags, and only after that are the handlers attached, so the initial
        /// fill cannot call back into the view model through them.
        /// </summary>
        internal CloMultiChannelView(CloMultiChannelViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            if (_viewModel.FeatureVersion == 2)
            {
                _control2 = new ZentevikCloMultiChannelControlV2
                {
                    Dock = DockStyle.Fill
                };
                // The view takes its height from the freshly created control;
                // NumberOfActiveChannelsChangedEvent re-reads it later.
                Height = _control2.Height;
                Controls.Add(_control2);
            }
            else
            {
                _control = new ZentevikCloMultiChannelControl
                {
                    Dock = DockStyle.Fill
                };
                Height = _control.Height;
                Controls.Add(_control);
            }
            
            PutValuesInView();
            InitializePrivileges();
            _viewModel.FeatureEnabledChanged += ViewModelOnFeatureEnabledChanged;
            if (_viewModel.FeatureVersion == 2)
            {
                _control2.NumberOfActiveChannelsChangedEvent += NumberOfActiveChannelsChangedEvent;
                _control2.EnabledChangedEvent += EnabledChangedEvent;
                _control2.ValuesDataGridChangedEvent += ValuesDataGridChangedEvent;
            }
            else
            {
                _control.NumberOfActiveChannelsChangedEvent += NumberOfActiveChannelsChangedEvent;
                _control.EnabledChangedEvent += EnabledChangedEvent;
                _control.ValuesDataGridChangedEvent += ValuesDataGridChangedEvent;
            }
        }

        /// <summary>
        /// Detaches every handler the constructor attached, picking the control with the same
        /// FeatureVersion test; it returns true unconditionally.
        /// </summary>
        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= ViewModelOnFeatureEnabledChanged;
            if (_viewModel.FeatureVersion == 2)
            {
                if (_control2 != null)
                {
                    _control2.NumberOfActiveChannelsChangedEvent -= NumberOfActiveChannelsChangedEvent;
                    _control2.EnabledChangedEvent -= EnabledChangedEvent;
                    _control2.ValuesDataGridChangedEvent -= ValuesDataGridChangedEvent;
                }
            } else {
                if (_control != null)
                {
                    _control.NumberOfActiveChannelsChangedEvent -= NumberOfActiveChannelsChangedEvent;
                    _control.EnabledChangedEvent -= EnabledChangedEvent;
                    _control.ValuesDataGridChangedEvent -= ValuesDataGridChangedEvent;
                }
            }
            return true;
        }

        /// <summary>
        /// Refreshes only once the window handle exists (Created), because until then the
        /// constructor's own PutValuesInView has already filled the control; the refresh runs
        /// through Threading.ExecuteAction with this view.
        /// </summary>
        protected override void OnViewModelReplaced(object sender, EventArgs eventArgs)
        {
            if (Created)
            {
                Threading.ExecuteAction(UpdateOnViewModelReplaced, this);
            }
        }

        /// <summary>
        /// Builds three lists before touching the control. The status messages and border statuses
        /// start with the active-channel-count entry and then add one entry per channel. The grid
        /// container holds one list of (working hours, dim level) scenes per channel. Version 2
        /// therefore yields 3 statuses and 2 grids, and any other version yields 7 statuses and 6
        /// grids.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_viewModel.FeatureVersion == 2)
            {
                var valuesStatusMessage = new List<string>();
                var valuesStatus = new List<BorderStatus>();
                var container = new List<List<DataGridScene>>();
                // Channel order here must match ValuesDataGridChangedEvent, which writes grid i
                // back into the schedule at the same index.
                var channels = new List<ContainerParameter<CLOScene>>
                {
                    _viewModel.ChannelOneSchedule,
                    _viewModel.ChannelTwoSchedule
                };

                valuesStatusMessage.Add(_viewModel.NumberOfActiveChannels.StatusMessage);
                valuesStatus.Add(ViewUtility.ParameterStatusToBorderStatus(_viewModel.NumberOfActiveChannels.Status));

                channels.ForEach(x =>
                {
                    // Each scene becomes a new DataGridScene built from the parameter values, so
                    // the control holds its own scene objects rather than the view model's
                    // parameters.
                    container.Add(new List<DataGridScene>(x.Parameters.Select(y =>
                        new DataGridScene(y.WorkingHours.Value, y.DimLevel.Value))));
                    valuesStatusMessage.Add(x.StatusMessage);
                    valuesStatus.Add(ViewUtility.ParameterStatusToBorderStatus(x.Status));
                });

                // Every control write below sits between SuspendEvents and ResumeEvents, and new
                // writes belong inside that bracket; the min and max channel counts are set before
                // NumberOfActiveChannels.
                _control2.SuspendEvents();
                _control2.IsEnabled = _viewModel.FeatureEnabled;
                _control2.MaxNumberOfChannels = _viewModel.MaxNumberOfChannels;
                _control2.MinNumberOfChannels = _viewModel.MinNumberOfChannels;
                _control2.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
                _control2.CloChannelValues = container;
                _control2.SetStatusMessage(valuesStatusMessage);
                _control2.SetBorderStatus(valuesStatus);
                _control2.ResumeEvents();
            }
            else
            {
                // Same construction as the version 2 branch, but over six channel schedules.
                var valuesStatusMessage = new List<string>();
                var valuesStatus = new List<BorderStatus>();
                var container = new List<List<DataGridScene>>();
                var channels = new List<ContainerParameter<CLOScene>>
                {
                    _viewModel.ChannelOneSchedule,
                    _viewModel.ChannelTwoSchedule,
                    _viewModel.ChannelThreeSchedule,
                    _viewModel.ChannelFourSchedule,
                    _viewModel.ChannelFiveSchedule,
                    _viewModel.ChannelSixSchedule
                };

                valuesStatusMessage.Add(_viewModel.NumberOfActiveChannels.StatusMessage);
                valuesStatus.Add(ViewUtility.ParameterStatusToBorderStatus(_viewModel.NumberOfActiveChannels.Status));

                channels.ForEach(x =>
                {
                    container.Add(new List<DataGridScene>(x.Parameters.Select(y =>
                        new DataGridScene(y.WorkingHours.Value, y.DimLevel.Value))));
                    valuesStatusMessage.Add(x.StatusMessage);
                    valuesStatus.Add(ViewUtility.ParameterStatusToBorderStatus(x.Status));
                });

                // Same bracketed write sequence as the version 2 branch, fed with six grids and
                // seven statuses.
                _control.SuspendEvents();
                _control.IsEnabled = _viewModel.FeatureEnabled;
                _control.MaxNumberOfChannels = _viewModel.MaxNumberOfChannels;
                _control.MinNumberOfChannels = _viewModel.MinNumberOfChannels;
                _control.NumberOfActiveChannels = _viewModel.NumberOfActiveChannels.Value;
                _control.CloChannelValues = container;
                _control.SetStatusMessage(valuesStatusMessage);
                _control.SetBorderStatus(valuesStatus);
                _control.ResumeEvents();

            }            
        }

        /// <summary>
        /// The view is marked as updating and the view model's events are suspended while values
        /// are read into the control. Both are then restored, and InvokeViewUpdateCompleted is
        /// raised last, after the update state is cleared.
        /// </summary>
        private void UpdateOnViewModelReplaced()
        {
            SetUpdateState(true);
            _viewModel.SuspendEvents();
            PutValuesInView();
            _viewModel.ResumeEvents();
            SetUpdateState(false);
            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// Mirrors only the enabled flag into the control; other view model changes are not pushed
        /// from here.
        /// </summary>
        private void ViewModelOnFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 2)
            {
                _control2.IsEnabled = _viewModel.FeatureEnabled;
            }
            else
            {
                _control.IsEnabled = _viewModel.FeatureEnabled;
            }
        }

        /// <summary>
        /// Writes the control's channel count into the view model and re-reads the control's
        /// Height, so the view's height follows the control after the count changes.
        /// </summary>
        private void NumberOfActiveChannelsChangedEvent(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 2)
            {
                _viewModel.NumberOfActiveChannels.Value = _control2.NumberOfActiveChannels;
                Height = _control2.Height;
            }
            else
            {
                _viewModel.NumberOfActiveChannels.Value = _control.NumberOfActiveChannels;
                Height = _control.Height;
            }
        }

        /// <summary>
        /// Copies the control's enabled state into the view model's FeatureEnabled.
        /// </summary>
        private void EnabledChangedEvent(object sender, EventArgs e)
        {
            if (_viewModel.FeatureVersion == 2)
            {
                _viewModel.FeatureEnabled = _control2.IsEnabled;
            }
            else
            {
                _viewModel.FeatureEnabled = _control.IsEnabled;
            }
        }

        /// <summary>
        /// Copies the whole grid back index by index: for channel i below the control's
        /// MaxNumberOfChannels and each scene j in that channel's grid, cloChannels[i][j] is
        /// written to channels[i].Parameters[j]. For example, grid 1, row 3 lands in
        /// ChannelTwoSchedule.Parameters[3].
        /// </summary>
        private void ValuesDataGridChangedEvent(object sender, EventArgs eventArgs)
        {
            if (_viewModel.FeatureVersion == 2)
            {
                var channels = new List<ContainerParameter<CLOScene>>
                {
                    _viewModel.ChannelOneSchedule,
                    _viewModel.ChannelTwoSchedule
                };

                var cloChannels = _control2.CloChannelValues;
                for (var i = 0; i < _control2.MaxNumberOfChannels; i++)
                {
                    var cloScenes = cloChannels[i];

                    for (var j = 0; j < cloScenes.Count; j++)
                    {
                        channels[i].Parameters[j].WorkingHours.Value = cloScenes[j].WorkingHour;
                        channels[i].Parameters[j].DimLevel.Value = cloScenes[j].DimLevel;
                    }
                }

                // Validation runs once after every value has been written, not once per cell.
                _viewModel.ValidateAndCorrect();
            }
            else
            {
                var channels = new List<ContainerParameter<CLOScene>>
                {
                    _viewModel.ChannelOneSchedule,
                    _viewModel.ChannelTwoSchedule,
                    _viewModel.ChannelThreeSchedule,
                    _viewModel.ChannelFourSchedule,
                    _viewModel.ChannelFiveSchedule,
                    _viewModel.ChannelSixSchedule
                };

                var cloChannels = _control.CloChannelValues;
                for (var i = 0; i < _control.MaxNumberOfChannels; i++)
                {
                    var cloScenes = cloChannels[i];

                    for (var j = 0; j < cloScenes.Count; j++)
                    {
                        channels[i].Parameters[j].WorkingHours.Value = cloScenes[j].WorkingHour;
                        channels[i].Parameters[j].DimLevel.Value = cloScenes[j].DimLevel;
                    }
                }

                _viewModel.ValidateAndCorrect();
            }
        }

        /// <summary>
        /// Two separate checks: the EnabledModify right sets EnablingAllowed, and the
        /// ConfigurationModify right sets ConfiguringAllowed.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_viewModel.FeatureVersion == 2)
            {
                _control2.EnablingAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.CloMultiChannel,
                    FeatureOperation.EnabledModify);
                _control2.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.CloMultiChannel, FeatureOperation.ConfigurationModify);
            }
            else
            {
                _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.CloMultiChannel,
                    FeatureOperation.EnabledModify);
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(
                    Feature.CloMultiChannel, FeatureOperation.ConfigurationModify);
            }
        }

        /// <summary>
        /// Creates the component container and sets font-based scaling; the channel control itself
        /// is added in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }

    }
}
