using System;
using System.Linq;
using System.Windows.Forms;
using FeatureDynadimmerDualChannel;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the dual-channel Dynadimmer: the enable switch, the shared settings and one
    /// schedule table per channel, each with a button that adds a scene. The LordeMex control
    /// ZentevikDynadimmerDualChannelControl does not build, so the view holds the widgets itself.
    /// </summary>
    internal class DynaDimmerDualChannelFullView : ViewBase
    {
        private readonly DynadimmerDualChannelViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _enable;
        private ActiLumeParameterTable _settings;
        private DynadimScheduleGrid _scheduleOne;
        private DynadimScheduleGrid _scheduleTwo;
        private Button _addSceneOne;
        private Button _addSceneTwo;

        /// <summary>
        /// True while the values are copied into the widgets, so those changes are not written back.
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
            if (_settings == null)
            {
                return false;
            }

            _enable.CheckChangedEvent -= EnableChanged;
            _settings.DetachWidgets();
            _addSceneOne.Click -= AddSceneOneClicked;
            _addSceneTwo.Click -= AddSceneTwoClicked;

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_settings == null)
            {
                return;
            }

            _updating = true;
            _enable.Checked = _viewModel.FeatureEnabled;
            _updating = false;
            _settings.PutValues();
            _scheduleOne.ShowScenes(_viewModel.Schedule.Parameters.Select(s => new DynadimScheduleGrid.SceneRow { Time = s.Time, DimLevel = s.DimLevel, FadeTime = s.FadeTime }));
            _scheduleTwo.ShowScenes(_viewModel.ScheduleTwo.Parameters.Select(s => new DynadimScheduleGrid.SceneRow { Time = s.Time, DimLevel = s.DimLevel, FadeTime = s.FadeTime }));
        }

        private void AddControls()
        {
            if (Controls.Contains(_settings))
            {
                return;
            }

            _enable = new ZentevikCheckBox { Dock = DockStyle.Top, LabelText = _viewModel.ReadableName };
            _settings = new ActiLumeParameterTable();
            _settings.AddRow(_viewModel.TimeBased.ReadableName, _viewModel.TimeBased);
            _settings.AddRow(_viewModel.MidnightOffset.ReadableName, _viewModel.MidnightOffset);
            _settings.AddRow(_viewModel.MinDimLevel.ReadableName, _viewModel.MinDimLevel);
            // The override switch is shown only for devices that have it and do not leave it to
            // the interface selection.
            if (_viewModel.HasOverride && !_viewModel.OverrideHandledByInterfaceSelection)
            {
                _settings.AddRow(_viewModel.OverrideEnabled.ReadableName, _viewModel.OverrideEnabled);
            }

            _scheduleOne = new DynadimScheduleGrid("Time", "Dim level (%)", "Fade time");
            _scheduleTwo = new DynadimScheduleGrid("Time", "Dim level (%)", "Fade time");
            _addSceneOne = new Button { Dock = DockStyle.Top, Text = "Add scene (channel 1)" };
            _addSceneTwo = new Button { Dock = DockStyle.Top, Text = "Add scene (channel 2)" };

            // Docked top in reverse order: the enable switch ends up first, channel two last.
            Controls.Add(_addSceneTwo);
            Controls.Add(_scheduleTwo);
            Controls.Add(new ZentevikLabel { Dock = DockStyle.Top, Text = "Channel 2" });
            Controls.Add(_addSceneOne);
            Controls.Add(_scheduleOne);
            Controls.Add(new ZentevikLabel { Dock = DockStyle.Top, Text = "Channel 1" });
            Controls.Add(_settings);
            Controls.Add(_enable);

            PutValuesInView();

            // Both rights are asked once; the licence does not change while the screen is open.
            _enable.Enabled = _privileges.OperationAllowedOnFeature(Feature.DynadimmerDualChannel, FeatureOperation.EnabledModify);
            var configuringAllowed = _privileges.OperationAllowedOnFeature(Feature.DynadimmerDualChannel, FeatureOperation.ConfigurationModify);
            _settings.SetConfiguringAllowed(configuringAllowed);
            _scheduleOne.ReadOnly = !configuringAllowed;
            _scheduleTwo.ReadOnly = !configuringAllowed;
            _addSceneOne.Enabled = configuringAllowed;
            _addSceneTwo.Enabled = configuringAllowed;

            _enable.CheckChangedEvent += EnableChanged;
            _addSceneOne.Click += AddSceneOneClicked;
            _addSceneTwo.Click += AddSceneTwoClicked;
        }

        private void EnableChanged(object sender, EventArgs e)
        {
            if (!_updating)
            {
                _viewModel.FeatureEnabled = _enable.Checked;
            }
        }

        /// <summary>
        /// A scene is added to the schedule list itself, which raises no change of the view
        /// model, so the tables are filled again here.
        /// </summary>
        private void AddSceneOneClicked(object sender, EventArgs e)
        {
            _viewModel.AddScene();
            PutValuesInView();
        }

        private void AddSceneTwoClicked(object sender, EventArgs e)
        {
            _viewModel.AddSceneTwo();
            PutValuesInView();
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
