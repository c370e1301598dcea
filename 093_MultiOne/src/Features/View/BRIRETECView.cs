using System;
using System.Windows.Forms;
using FeatureBriretec;
using FeatureBriretecMin;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Panel for the BRIRETEC percentage: an enable checkbox and one slider bound to the view
    /// model's BriretecValue parameter. When the device also has a BriretecMin feature, the slider
    /// starts at that minimum, since a lower level is not written (see the Briretec master handler).
    /// </summary>
    internal class BRIRETECView : ViewBase
    {
        private readonly BriretecViewModel _viewModel;

        private readonly BriretecMinViewModel _briretecMinViewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikSingleSliderControl _control;

        internal BRIRETECView(BriretecViewModel viewModel, IPrivilegesAdapter privileges, BriretecMinViewModel briretecMinViewModel) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            _briretecMinViewModel = briretecMinViewModel;
            _privileges = privileges;

            _control = new ZentevikSingleSliderControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // The licence's feature list (PrivilegesWrapper.Feature) names no BRIRETEC entry, so
            // _privileges has no operation to check here and the control keeps its defaults.
            PutValuesInView();

            // Handlers are attached after the initial fill, so filling the control does not echo
            // values back into the view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValueChanged += ControlValueChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
            if (_briretecMinViewModel != null)
            {
                _briretecMinViewModel.ViewModelReplaced += OnViewModelReplaced;
            }
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            if (_briretecMinViewModel != null)
            {
                _briretecMinViewModel.ViewModelReplaced -= OnViewModelReplaced;
            }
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
            _control.MinValue = _briretecMinViewModel == null
                ? _viewModel.BriretecValue.Min
                : Math.Max(_viewModel.BriretecValue.Min, _briretecMinViewModel.BriretecMinValue.Value);
            _control.MaxValue = _viewModel.BriretecValue.Max;
            _control.Unit = _viewModel.BriretecValue.Unit;
            _control.ValueStatus = _viewModel.BriretecValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.BriretecValue.StatusMessage;
            _control.Value = _viewModel.BriretecValue.Value;
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlValueChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.BriretecValue.Value = _control.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "BRIRETECView";
            ResumeLayout(false);
        }
    }
}
