using System;
using System.Windows.Forms;
using FeatureEol;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the end-of-life indication: the enable switch and the hours value, in steps of
    /// the view model's step size.
    /// </summary>
    internal class EOLView : ViewBase
    {
        private readonly EOLViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikEOLControl _control;

        internal EOLView(EOLViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikEOLControl
            {
                Dock = DockStyle.Top
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            // Attached after the initial fill, so filling the control does not echo the values back
            // into the view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.ValuesChanged += ControlValuesChanged;
        }

        protected override bool DisposeControls()
        {
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.ValuesChanged -= ControlValuesChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // The control divides hours by the step size, so the step comes before the limits and
            // the limits before the value.
            _control.StepSize = _viewModel.StepSize;
            _control.MaxEOLHours = _viewModel.EOLValue.Max;
            _control.MinEOLHours = _viewModel.EOLValue.Min;
            _control.Value = _viewModel.EOLValue.Value;
            _control.ValueStatus = _viewModel.EOLValue.Status.ParameterStatusToBorderStatus();
            _control.ValueStatusMessage = _viewModel.EOLValue.StatusMessage;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.Eol,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Eol,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlValuesChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.EOLValue.Value = _control.Value;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "EOLView";
            ResumeLayout(false);
        }
    }
}
