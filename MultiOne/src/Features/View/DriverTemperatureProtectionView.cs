using System;
using System.Windows.Forms;
using FeatureDriverTemperatureProtection;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the driver temperature protection: the start dim, stop dim and shut-down
    /// temperatures and the dim level.
    /// </summary>
    internal class DriverTemperatureProtectionView : ViewBase
    {
        private readonly DriverTemperatureProtectionViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDriverTemperatureProtectionControl _control;

        internal DriverTemperatureProtectionView(DriverTemperatureProtectionViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDriverTemperatureProtectionControl
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(_control);

            _control.FeatureEnabledChanged += ControlFeatureEnabledChanged;
            _control.StartDimChanged += ControlStartDimChanged;
            _control.StopDimChanged += ControlStopDimChanged;
            _control.ShutDownChanged += ControlShutDownChanged;
            _control.DimLevelChanged += ControlDimLevelChanged;
            _viewModel.FeatureEnabledChanged += OnViewModelReplaced;

            InitializeView();
            PutValuesInView();
            InitializePrivileges();
        }

        protected override bool DisposeControls()
        {
            _viewModel.FeatureEnabledChanged -= OnViewModelReplaced;
            _control.FeatureEnabledChanged -= ControlFeatureEnabledChanged;
            _control.StartDimChanged -= ControlStartDimChanged;
            _control.StopDimChanged -= ControlStopDimChanged;
            _control.ShutDownChanged -= ControlShutDownChanged;
            _control.DimLevelChanged -= ControlDimLevelChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            // Control events are suspended while filling, so the fill is not echoed back into the
            // view model.
            _control.SuspendEvents();
            _control.StartDimStatus = _viewModel.StartDim.Status.ParameterStatusToBorderStatus();
            _control.StartDimStatusMessage = _viewModel.StartDim.StatusMessage;
            _control.StopDimStatus = _viewModel.StopDim.Status.ParameterStatusToBorderStatus();
            _control.StopDimStatusMessage = _viewModel.StopDim.StatusMessage;
            _control.ShutDownStatus = _viewModel.ShutDown.Status.ParameterStatusToBorderStatus();
            _control.ShutDownStatusMessage = _viewModel.ShutDown.StatusMessage;
            _control.DimLevelStatus = _viewModel.DimLevel.Status.ParameterStatusToBorderStatus();
            _control.DimLevelStatusMessage = _viewModel.DimLevel.StatusMessage;
            _control.FeatureEnabled = _viewModel.FeatureEnabled;
            // A shut-down of ShutDownDisabledValue shows as shut-down disabled.
            _control.SetValues(_viewModel.StartDim.Value, _viewModel.StopDim.Value, _viewModel.ShutDown.Value,
                _viewModel.DimLevel.Value);
            _control.ResumeEvents();
        }

        /// <summary>
        /// Every minimum is set before its maximum, as the control applies the minimums only when
        /// a maximum is set.
        /// </summary>
        private void InitializeView()
        {
            _control.EnabledVisible = _viewModel.HasEnabled;
            _control.StopDimVisible = _viewModel.HasStopDim;
            _control.ShutdownVisible = _viewModel.HasShutdown;
            _control.DimValuesDelta = _viewModel.DimDistance;
            _control.StopDimShutdownMinimumMargin = _viewModel.StopDimShutdownMinimumMargin;
            _control.MinStartDim = _viewModel.StartDim.Min;
            _control.MinStopDim = _viewModel.StopDim.Min;
            _control.MinShutdown = _viewModel.ShutDown.Min;
            _control.MaxStartDim = _viewModel.StartDim.Max;
            _control.MaxStopDim = _viewModel.StopDimMaxValue;
            _control.MaxShutDown = _viewModel.ShutDownMaxValue;
            _control.MinDimLevel = _viewModel.DimLevel.Min;
        }

        private void InitializePrivileges()
        {
            _control.EnablingAllowed = _privileges.OperationAllowedOnFeature(Feature.DriverTemperatureProtection,
                FeatureOperation.EnabledModify);
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DriverTemperatureProtection,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlFeatureEnabledChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.FeatureEnabled = _control.FeatureEnabled;
        }

        private void ControlStartDimChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.StartDim.Value = (byte)_control.StartDim;
        }

        private void ControlStopDimChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.StopDim.Value = (byte)_control.StopDim;
        }

        private void ControlShutDownChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.ShutDown.Value = (byte)_control.ShutDown;
        }

        private void ControlDimLevelChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.DimLevel.Value = (byte)_control.DimLevel;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "DriverTemperatureProtectionView";
            ResumeLayout(false);
        }
    }
}
