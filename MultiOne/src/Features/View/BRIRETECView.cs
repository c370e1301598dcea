using System;
using System.Windows.Forms;
using FeatureBriretec;
using FeatureBriretecMin;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Panel for the BRIRETEC percentage: ZentevikBriretecControl's enable checkbox and slider bound
    /// to the view model's BriretecValue parameter. When the device also has a BriretecMin feature,
    /// the control shows its minimum too, and the level slider does not go below it.
    /// </summary>
    internal class BRIRETECView : ViewBase
    {
        private readonly BriretecViewModel _viewModel;

        private readonly BriretecMinViewModel _briretecMinViewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikBriretecControl _control;

        internal BRIRETECView(BriretecViewModel viewModel, IPrivilegesAdapter privileges, BriretecMinViewModel briretecMinViewModel) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            _briretecMinViewModel = briretecMinViewModel;
            _privileges = privileges;

            _control = new ZentevikBriretecControl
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
                _control.BriretecMinValueChanged += ControlBriretecMinValueChanged;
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
            _control.BriretecMinValueChanged -= ControlBriretecMinValueChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.IsEnabled = _viewModel.FeatureEnabled;
            // The range is set before the values, so the sliders do not clip them against an old
            // range.
            _control.Minimum = _viewModel.BriretecValue.Min;
            _control.Maximum = _viewModel.BriretecValue.Max;
            _control.Unit = _viewModel.BriretecValue.Unit;
            _control.HasBriretecMin = _briretecMinViewModel != null;
            if (_briretecMinViewModel != null)
            {
                _control.BriretecMinValue = _briretecMinViewModel.BriretecMinValue.Value;
            }
            _control.ValueStatus = _viewModel.BriretecValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.BriretecValue.StatusMessage;
            _control.Value = _viewModel.BriretecValue.Value;
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.IsEnabled;
        }

        private void ControlBriretecMinValueChanged(object sender, EventArgs eventArgs)
        {
            _briretecMinViewModel.BriretecMinValue.Value = _control.BriretecMinValue;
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
