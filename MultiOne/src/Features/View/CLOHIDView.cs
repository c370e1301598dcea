using System;
using System.Windows.Forms;
using FeatureClo;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the CLO HID feature: the enabled switch and the reset of the CLO working hours,
    /// bound to the view model.
    /// </summary>
    internal class CLOHIDView : ViewBase
    {
        private readonly CloHidViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikCloHidControl _control;

        internal CLOHIDView(CloHidViewModel viewModel, IPrivilegesAdapter privileges)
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
            if (_control != null)
            {
                _control.EnabledChangedEvent -= ControlEnabledChanged;
                _control.ResetChangedEvent -= ControlResetChanged;
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.IsEnabled = _viewModel.FeatureEnabled;
            _control.Reset = _viewModel.Reset.Value;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikCloHidControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // Values are put in before the handlers are attached, so filling the control does not
            // echo them back into the view model.
            PutValuesInView();
            InitializePrivileges();

            _control.EnabledChangedEvent += ControlEnabledChanged;
            _control.ResetChangedEvent += ControlResetChanged;
        }

        private void InitializePrivileges()
        {
            if (_control == null)
            {
                return;
            }

            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.CloHid, FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.CloHid, FeatureOperation.ConfigurationModify);
        }

        private void ControlEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.IsEnabled;
        }

        private void ControlResetChanged(object sender, EventArgs e)
        {
            _viewModel.Reset.Value = _control.Reset;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "CLOHIDView";
            ResumeLayout(false);
        }
    }
}
