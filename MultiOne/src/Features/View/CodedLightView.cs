using System;
using System.Windows.Forms;
using FeatureCodedLight;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Coded light page: one check box bound to the view model's enabled state.
    /// </summary>
    internal class CodedLightView : ViewBase
    {
        private readonly CodedLightViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikCodedLightControl _control;

        internal CodedLightView(CodedLightViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikCodedLightControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            // Handlers are attached after the initial fill, so filling the control does not echo
            // the value back into the view model.
            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CodedLight,
                FeatureOperation.EnabledModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "CodedLightView";
            ResumeLayout(false);
        }
    }
}
