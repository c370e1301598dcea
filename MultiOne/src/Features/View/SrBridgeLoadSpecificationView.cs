using System;
using System.Windows.Forms;
using FeatureSrBridgeLoadSpecification;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the SR bridge load specification (LFIT): the enabled state, the lamp failure
    /// power level and the minimum driver dim level.
    /// </summary>
    internal class SrBridgeLoadSpecificationView : ViewBase
    {
        private readonly SrBridgeLoadSpecificationViewModel _viewModel;

        /// <summary>
        /// Kept like the other views; the licence has no SR bridge load specification entry to ask.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        private ZentevikSrBridgeLoadSpecificationControl _control;

        internal SrBridgeLoadSpecificationView(SrBridgeLoadSpecificationViewModel viewModel, IPrivilegesAdapter privileges)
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
                SubscribeControlEvents(false);
            }

            return true;
        }

        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            // The control raises its change events for its own setters too (a new range may move a
            // slider), so they are detached while the view model's values go in.
            SubscribeControlEvents(false);

            // The enabled check box and the dim level row show only where the view model has them,
            // as in the summary.
            _control.EnablingAllowed = _viewModel.LFITEnabled;
            _control.MinimumLampDetectionDimLevelEnabled = _viewModel.MinimumLampDetectionDimLevelEnabled;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;

            // Ranges are set before values, so a value is not clipped to the previous range.
            _control.MinimumPowerLimit = _viewModel.PowerLimit.Min;
            _control.MaximumPowerLimit = _viewModel.PowerLimit.Max;
            _control.PowerLimitStatus = _viewModel.PowerLimit.Status.ParameterStatusToBorderStatus();
            _control.PowerLimitStatusMessage = _viewModel.PowerLimit.StatusMessage;
            _control.PowerLimit = _viewModel.PowerLimit.Value;

            _control.MinimumMinimumLampDetectionDimLevel = _viewModel.MinimumLampDetectionDimLevel.Min;
            _control.MaximumMinimumLampDetectionDimLevel = _viewModel.MinimumLampDetectionDimLevel.Max;
            _control.MinimumLampDetectionDimLevelStatus = _viewModel.MinimumLampDetectionDimLevel.Status.ParameterStatusToBorderStatus();
            _control.MinimumLampDetectionDimLevelStatusMessage = _viewModel.MinimumLampDetectionDimLevel.StatusMessage;
            _control.MinimumLampDetectionDimLevel = _viewModel.MinimumLampDetectionDimLevel.Value;

            SubscribeControlEvents(true);
        }

        private void SubscribeControlEvents(bool subscribe)
        {
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.PowerLimitChanged -= ControlPowerLimitChanged;
            _control.MinimumLampDetectionDimLevelChanged -= ControlMinimumLampDetectionDimLevelChanged;
            if (subscribe)
            {
                _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
                _control.PowerLimitChanged += ControlPowerLimitChanged;
                _control.MinimumLampDetectionDimLevelChanged += ControlMinimumLampDetectionDimLevelChanged;
            }
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikSrBridgeLoadSpecificationControl { Dock = DockStyle.Fill };
            Controls.Add(_control);

            // PutValuesInView attaches the control's events once the control is filled.
            PutValuesInView();
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs e)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlPowerLimitChanged(object sender, EventArgs e)
        {
            _viewModel.PowerLimit.Value = _control.PowerLimit;
        }

        private void ControlMinimumLampDetectionDimLevelChanged(object sender, EventArgs e)
        {
            _viewModel.MinimumLampDetectionDimLevel.Value = _control.MinimumLampDetectionDimLevel;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "SrBridgeLoadSpecificationView";
            ResumeLayout(false);
        }
    }
}
