using System;
using System.Windows.Forms;
using FeatureDloDls;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the DLO/DLS override and switching settings, both bound straight to view model
    /// parameters.
    /// </summary>
    internal class DloDlsView : ViewBase
    {
        private readonly DloDlsViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDloDlsControl _control;

        internal DloDlsView(DloDlsViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDloDlsControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            _control.ChangedOverride += ControlChangedOverride;
            _control.ChangedSwitching += ControlChangedSwitching;

            PutValuesInView();
            InitializePrivileges();
        }

        protected override bool DisposeControls()
        {
            _control.ChangedOverride -= ControlChangedOverride;
            _control.ChangedSwitching -= ControlChangedSwitching;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // Control events are suspended while filling, so the fill is not echoed back into the
            // view model.
            _control.SuspentEvents();
            _control.OverrideStatus = _viewModel.Override.Status.ParameterStatusToBorderStatus();
            _control.OverrideStatusMessage = _viewModel.Override.StatusMessage;
            _control.Override = _viewModel.Override.Value;
            _control.SwitchingStatus = _viewModel.Switching.Status.ParameterStatusToBorderStatus();
            _control.SwitchingStatusMessage = _viewModel.Switching.StatusMessage;
            _control.Switching = _viewModel.Switching.Value;
            _control.ResumeEvents();
        }

        private void InitializePrivileges()
        {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DloDls,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlChangedOverride(object sender, EventArgs eventArgs)
        {
            _viewModel.Override.Value = _control.Override;
        }

        private void ControlChangedSwitching(object sender, EventArgs eventArgs)
        {
            _viewModel.Switching.Value = _control.Switching;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "DloDlsView";
            ResumeLayout(false);
        }
    }
}
