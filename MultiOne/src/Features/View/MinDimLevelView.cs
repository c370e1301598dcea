using System;
using System.Windows.Forms;
using FeatureMinDimLevel;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Panel for the minimum dim level: an enable checkbox and one slider bound to the view
    /// model's MinDimLevelValue parameter.
    /// </summary>
    internal class MinDimLevelView : ViewBase
    {
        private readonly MinDimLevelViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikSingleSliderControl _control;

        internal MinDimLevelView(MinDimLevelViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikSingleSliderControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            // Handlers are attached after the initial fill, so filling the control does not echo
            // values back into the view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValueChanged += ControlValueChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.ValueChanged -= ControlValueChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.HasEnabled = _viewModel.HasEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            // The range is set before the value, so the slider does not clip the value against
            // an old range.
            _control.MinValue = _viewModel.MinDimLevelValue.Min;
            _control.MaxValue = _viewModel.MinDimLevelValue.Max;
            _control.Unit = _viewModel.MinDimLevelValue.Unit;
            _control.ValueStatus = _viewModel.MinDimLevelValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.MinDimLevelValue.StatusMessage;
            _control.Value = _viewModel.MinDimLevelValue.Value;
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.MinDimLevel,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.MinDimLevel,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlValueChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.MinDimLevelValue.Value = _control.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "MinDimLevelView";
            ResumeLayout(false);
        }
    }
}
