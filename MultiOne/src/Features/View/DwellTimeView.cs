/*
 * Binds two dwell-time values, Active and Enabled, between DwellTimeViewModel and a
 * ZentevikDwellTimeControl. PutValuesInView fills the control, and each control change event
 * writes its own value back to the view model.
 */
using System;
using System.Windows.Forms;
using FeatureDwellTime;
using LordeMex;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    internal class DwellTimeView : ViewBase
    {
        private readonly DwellTimeViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDwellTimeControl _control;

        internal DwellTimeView(DwellTimeViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDwellTimeControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            // The handlers are attached before PutValuesInView, so any change event raised while
            // the control is first filled already writes back into the view model.
            _control.ActiveValueChanged += ControlActiveValueChanged;
            _control.EnabledValueChanged += ControlEnabledValueChanged;

            PutValuesInView();
            InitializePrivileges();
        }

        protected override bool DisposeControls()
        {
            // Detaches exactly the two handlers attached in the constructor.
            _control.ActiveValueChanged -= ControlActiveValueChanged;
            _control.EnabledValueChanged -= ControlEnabledValueChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.ActiveValue = _viewModel.Active.Value;
            _control.EnabledValue = _viewModel.Enabled.Value;
        }

        private void InitializePrivileges()
        {
            if (_control != null)
            {
                // Only the ConfigurationModify right is read, and it sets the control's
                // ConfiguringAllowed.
                _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DwellTime,
                    FeatureOperation.ConfigurationModify);
            }
        }

        private void ControlActiveValueChanged(object sender, EventArgs eventArgs)
        {
            // Each handler copies only its own value, so a change to Active leaves Enabled
            // untouched.
            _viewModel.Active.Value = _control.ActiveValue;
        }

        private void ControlEnabledValueChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.Enabled.Value = _control.EnabledValue;
        }

        /// <summary>
        /// Sets font scaling and a zero margin inside a suspended layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "SrBridgeRelaySwitchedOutputView";
            ResumeLayout(false);
        }
    }
}
