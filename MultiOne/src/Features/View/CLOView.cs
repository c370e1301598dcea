using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FeatureClo;
using FeatureGenerics.ViewModel;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the constant light output schedule: the enabled switch and the schedule graph of
    /// dim level against working hours, bound to the view model's schedule.
    /// </summary>
    internal class CLOView : ViewBase
    {
        private readonly CLOViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCheckBox _enable;

        private ZentevikCloGraphControl _graph;

        internal CLOView(CLOViewModel viewModel, IPrivilegesAdapter privileges)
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

            var values = new List<PointF>();
            foreach (CLOScene scene in _viewModel.Schedule.Parameters)
            {
                values.Add(new PointF(scene.WorkingHours.Value, scene.DimLevel.Value));
            }

            _enable.Visible = _viewModel.HasEnabled;
            _enable.Checked = _viewModel.FeatureEnabled;
            _graph.CloValues = values;
            _graph.CloValuesStatus = _viewModel.Schedule.Status.ParameterStatusToBorderStatus();
            _graph.CloValuesStatusMessage = _viewModel.Schedule.StatusMessage;
        }

        private void AddControls()
        {
            if (Controls.Contains(_graph))
            {
                return;
            }

            // The graph's axes and snapping come from the view model's limits and step.
            _graph = new ZentevikCloGraphControl(_viewModel.MaxDimLevel, _viewModel.MaxBurningHours, _viewModel.StepValue, false)
            {
                Dock = DockStyle.Fill
            };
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

            _enable.Enabled = _privileges.OperationAllowedOnFeature(Feature.Clo, FeatureOperation.EnabledModify);
            _graph.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Clo, FeatureOperation.ConfigurationModify);
        }

        private void EnableChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _enable.Checked;
        }

        /// <summary>
        /// The schedule is replaced as a whole with the graph's points, each a scene under the
        /// view model's current limits.
        /// </summary>
        private void GraphValuesChanged(object sender, EventArgs e)
        {
            var parameterList = new ParameterList<CLOScene>();
            foreach (PointF point in _graph.CloValues)
            {
                var scene = new CLOScene(_viewModel.StepValue, _viewModel.MaxBurningHours, _viewModel.MaxDimLevel);
                scene.WorkingHours.Value = (int)point.X;
                scene.DimLevel.Value = (int)point.Y;
                parameterList.Add(scene);
            }
            _viewModel.Schedule.Parameters = parameterList;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "CLOView";
            ResumeLayout(false);
        }
    }
}
