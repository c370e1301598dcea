using System;
using System.Linq;
using System.Windows.Forms;
using FeatureDynadimmer;
using LordeMex;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the Dynadimmer (and its LED variant): the enable switch, the settings and the
    /// schedule table with a button that adds a scene. The LordeMex Dynadimmer table and graph
    /// controls do not build, so the view holds the widgets itself.
    /// </summary>
    internal class DynaDimmerFullView : ViewBase
    {
        private readonly DynadimmerViewModel _viewModel;
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _enable;
        private ActiLumeParameterTable _settings;
        private DynadimScheduleGrid _schedule;
        private Button _addScene;

        /// <summary>
        /// True while the values are copied into the widgets, so those changes are not written back.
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
            if (_settings == null)
            {
                return false;
            }

            _enable.CheckChangedEvent -= EnableChanged;
            _settings.DetachWidgets();
            _addScene.Click -= AddSceneClicked;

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
            _schedule.ShowScenes(_viewModel.Schedule.Parameters.Select(s => new DynadimScheduleGrid.SceneRow { Time = s.Time, DimLevel = s.DimLevel, FadeTime = s.FadeTime }));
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

            _schedule = new DynadimScheduleGrid("Time", "Dim level (%)", "Fade time");
            _addScene = new Button { Dock = DockStyle.Top, Text = "Add scene" };

            // Docked top in reverse order: the enable switch ends up first, the schedule last.
            Controls.Add(_addScene);
            Controls.Add(_schedule);
            Controls.Add(new ZentevikLabel { Dock = DockStyle.Top, Text = "Schedule" });
            Controls.Add(_settings);
            Controls.Add(_enable);

            PutValuesInView();

            // Both rights are asked once; the licence does not change while the screen is open.
            _enable.Enabled = _privileges.OperationAllowedOnFeature(Feature.Dynadim, FeatureOperation.EnabledModify);
            var configuringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dynadim, FeatureOperation.ConfigurationModify);
            _settings.SetConfiguringAllowed(configuringAllowed);
            _schedule.ReadOnly = !configuringAllowed;
            _addScene.Enabled = configuringAllowed;

            _enable.CheckChangedEvent += EnableChanged;
            _addScene.Click += AddSceneClicked;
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
        /// model, so the table is filled again here.
        /// </summary>
        private void AddSceneClicked(object sender, EventArgs e)
        {
            _viewModel.AddScene();
            PutValuesInView();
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
