using System;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the settings of one wireless ActiLume mode, shown in one
    /// <see cref="ZentevikActiLumeWirelessModeControl"/>. Its combo boxes list the view model's
    /// default tables and select by key; the control shows the first (the mode's only) group's
    /// occupancy mode, and the retention time only where the view model has one.
    /// </summary>
    internal class ActiLumeWirelessModeView : ViewBase
    {
        private readonly ActiLumeWirelessModeViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeWirelessModeControl _control;

        internal ActiLumeWirelessModeView(ActiLumeWirelessModeViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();
            AddControls();
        }

        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.ValuesChanged -= ControlValuesChanged;
            }

            return true;
        }

        /// <summary>
        /// The control's event is detached while the values are written, so the refresh does not
        /// feed back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
            {
                return;
            }

            _control.ValuesChanged -= ControlValuesChanged;
            var model = _viewModel;
            var occupancyMode = model.GroupData.Parameters[0].OccupancyMode;
            _control.HoldTimerStatus = model.HoldTimer.Status.ParameterStatusToBorderStatus();
            _control.HoldTimerStatusMessage = model.HoldTimer.StatusMessage;
            _control.HoldTimer = model.HoldTimer.Value;
            _control.ProlongTimerStatus = model.ProlongTimer.Status.ParameterStatusToBorderStatus();
            _control.ProlongTimerStatusMessage = model.ProlongTimer.StatusMessage;
            _control.ProlongTimer = model.ProlongTimer.Value;
            _control.ProlongTimerInfiniteChecked = model.ProlongTimeInfinite.Value;
            _control.LightStatusStatus = model.LightStatus.Status.ParameterStatusToBorderStatus();
            _control.LightStatusStatusMessage = model.LightStatus.StatusMessage;
            _control.LightStatus = model.LightStatus.Value;
            _control.BackgroundLevelStatus = model.ProlongTimeBackgroundLevel.Status.ParameterStatusToBorderStatus();
            _control.BackgroundLevelStatusMessage = model.ProlongTimeBackgroundLevel.StatusMessage;
            _control.BackgroundLevel = model.ProlongTimeBackgroundLevel.Value;
            _control.Group1OccupancyModeStatus = occupancyMode.Status.ParameterStatusToBorderStatus();
            _control.Group1OccupancyModeStatusMessage = occupancyMode.StatusMessage;
            _control.Group1OccupancyMode = occupancyMode.Value;
            _control.CalibratedSetpointStatus = model.CalibratedSetpoint.Status.ParameterStatusToBorderStatus();
            _control.CalibratedSetpointStatusMessage = model.CalibratedSetpoint.StatusMessage;
            _control.CalibratedSetpoint = model.CalibratedSetpoint.Value;
            _control.RetentionTimeStatus = model.RetentionTime.Status.ParameterStatusToBorderStatus();
            _control.RetentionTimeStatusMessage = model.RetentionTime.StatusMessage;
            _control.RetentionTime = model.RetentionTime.Value;
            _control.ValuesChanged += ControlValuesChanged;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikActiLumeWirelessModeControl(_viewModel.HasRetentionTime) { Dock = DockStyle.Fill };
            _control.SetLightStatusValues(ActiLumeWirelessModeViewModelDefaults.LightStatusValues);
            _control.SetOccupancyModes(ActiLumeWirelessModeViewModelDefaults.OccupancyModes);
            _control.SetRetentionTimes(ActiLumeWirelessModeViewModelDefaults.RetentionTime);
            Controls.Add(_control);

            // PutValuesInView attaches ValuesChanged once the control is filled.
            PutValuesInView();
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.ActiLume, FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// All values are read before any is written: each write makes the view model refresh the
        /// control.
        /// </summary>
        private void ControlValuesChanged(object sender, EventArgs e)
        {
            var model = _viewModel;
            var holdTimer = _control.HoldTimer;
            var prolongTimer = _control.ProlongTimer;
            var prolongTimeInfinite = _control.ProlongTimerInfiniteChecked;
            var lightStatus = _control.LightStatus;
            var backgroundLevel = _control.BackgroundLevel;
            var occupancyMode = _control.Group1OccupancyMode;
            var calibratedSetpoint = _control.CalibratedSetpoint;
            var retentionTime = model.HasRetentionTime ? _control.RetentionTime : model.RetentionTime.Value;

            model.HoldTimer.Value = holdTimer;
            model.ProlongTimer.Value = prolongTimer;
            model.ProlongTimeInfinite.Value = prolongTimeInfinite;
            model.LightStatus.Value = lightStatus;
            model.ProlongTimeBackgroundLevel.Value = backgroundLevel;
            model.GroupData.Parameters[0].OccupancyMode.Value = occupancyMode;
            model.CalibratedSetpoint.Value = calibratedSetpoint;
            model.RetentionTime.Value = retentionTime;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeWirelessModeView";
            ResumeLayout(false);
        }
    }
}
