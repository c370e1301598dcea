using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the wired ActiLume controller, shown in one
    /// <see cref="ZentevikActiLumeWiredGeneralControl"/>. Its combo boxes list the names of the
    /// view model's default tables (the modes are the view model's available modes); IR channel,
    /// region and occupancy sharing are counted by position in the control, by key in the view
    /// model. The control shows the calibrated setpoint without editing it.
    /// </summary>
    internal class ActiLumeWiredGeneralView : ViewBase
    {
        private readonly ActiLumeWiredGeneralViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeWiredGeneralControl _control;

        internal ActiLumeWiredGeneralView(ActiLumeWiredGeneralViewModel viewModel, IPrivilegesAdapter privileges)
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

            _control.ConfigurationStatus = model.Configuration.Status.ParameterStatusToBorderStatus();
            _control.ConfigurationStatusMessage = model.Configuration.StatusMessage;
            _control.Configuration = model.Configuration.Value;

            _control.ModeStatus = model.Mode.Status.ParameterStatusToBorderStatus();
            _control.ModeStatusMessage = model.Mode.StatusMessage;
            _control.Mode = model.Mode.Value;

            _control.IrChannelStatus = model.IrChannel.Status.ParameterStatusToBorderStatus();
            _control.IrChannelStatusMessage = model.IrChannel.StatusMessage;
            _control.IrChannel = IndexOf(ActiLumeWiredGeneralViewModelDefaults.IrChannels, model.IrChannel.Value);

            _control.DeploymentRegionStatus = model.Region.Status.ParameterStatusToBorderStatus();
            _control.DeploymentRegionStatusMessage = model.Region.StatusMessage;
            _control.DeploymentRegion = IndexOf(ActiLumeWiredGeneralViewModelDefaults.Regions, model.Region.Value);

            _control.OccupancySharingStatus = model.OccupancySharing.Status.ParameterStatusToBorderStatus();
            _control.OccupancySharingStatusMessage = model.OccupancySharing.StatusMessage;
            _control.OccupancySharing = IndexOf(ActiLumeWiredGeneralViewModelDefaults.OccupancyModes, model.OccupancySharing.Value);

            _control.LocalDaylightSensingStatus = model.LocalDaylightSensing.Status.ParameterStatusToBorderStatus();
            _control.LocalDaylightSensingStatusMessage = model.LocalDaylightSensing.StatusMessage;
            _control.LocalDaylightSensing = model.LocalDaylightSensing.Value;

            _control.LocalPresenceSensingStatus = model.LocalPresenceSensing.Status.ParameterStatusToBorderStatus();
            _control.LocalPresenceSensingStatusMessage = model.LocalPresenceSensing.StatusMessage;
            _control.LocalPresenceSensing = model.LocalPresenceSensing.Value;

            _control.PresenceSensorSensitivityStatus = model.PresenceSensorSensitivity.Status.ParameterStatusToBorderStatus();
            _control.PresenceSensorSensitivityStatusMessage = model.PresenceSensorSensitivity.StatusMessage;
            _control.PresenceSensorSensitivity = model.PresenceSensorSensitivity.Value;

            _control.SetCalibratedSetpoint(model.CalibratedSetpoint.Value);

            _control.NightModeHoldTimeStatus = model.NightModeHoldTime.Status.ParameterStatusToBorderStatus();
            _control.NightModeHoldTimeStatusMessage = model.NightModeHoldTime.StatusMessage;
            _control.NightModeHoldTime = model.NightModeHoldTime.Value;

            _control.NightModeBackgroundLevelStatus = model.NightModeBackgroundLevel.Status.ParameterStatusToBorderStatus();
            _control.NightModeBackgroundLevelStatusMessage = model.NightModeBackgroundLevel.StatusMessage;
            _control.NightModeBackgroundLevel = model.NightModeBackgroundLevel.Value;

            _control.NightModeProlongTimeStatus = model.NightModeProlongTime.Status.ParameterStatusToBorderStatus();
            _control.NightModeProlongTimeStatusMessage = model.NightModeProlongTime.StatusMessage;
            _control.NightModeProlongTime = model.NightModeProlongTime.Value;

            _control.SendHvacMessagesStatus = model.SendHvacMessages.Status.ParameterStatusToBorderStatus();
            _control.SendHvacMessagesStatusMessage = model.SendHvacMessages.StatusMessage;
            _control.SendHvacMessages = model.SendHvacMessages.Value;

            _control.DaliOccupancyReportingStatus = model.DaliOccupancyReporting.Status.ParameterStatusToBorderStatus();
            _control.DaliOccupancyReportingStatusMessage = model.DaliOccupancyReporting.StatusMessage;
            _control.DaliOccupancyReporting = model.DaliOccupancyReporting.Value;

            _control.ValuesChanged += ControlValuesChanged;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikActiLumeWiredGeneralControl { Dock = DockStyle.Fill };
            _control.SetConfigurations(ActiLumeWiredGeneralViewModelDefaults.Configurations);
            _control.SetModes(_viewModel.AvailableModes.ToDictionary(mode => mode, mode => mode.ToString(CultureInfo.InvariantCulture)));
            _control.SetIrChannels(ActiLumeWiredGeneralViewModelDefaults.IrChannels);
            _control.SetRegions(ActiLumeWiredGeneralViewModelDefaults.Regions);
            _control.SetOccupancySharingValues(ActiLumeWiredGeneralViewModelDefaults.OccupancyModes);
            _control.SetPresenceSensorSensitivityValues(ActiLumeWiredGeneralViewModelDefaults.PresenceSensorSensitivityValues);
            _control.SetNightModeHoldTimes(ActiLumeWiredGeneralViewModelDefaults.NightModeHoldTimes);
            _control.SetNightModeBackgroundLevels(ActiLumeWiredGeneralViewModelDefaults.NightModeBackgroundLevels);
            _control.SetNightModeProlongTimes(ActiLumeWiredGeneralViewModelDefaults.NightModeProlongTimes);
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
            var configuration = _control.Configuration;
            var mode = _control.Mode;
            var irChannel = KeyAt(ActiLumeWiredGeneralViewModelDefaults.IrChannels, _control.IrChannel, model.IrChannel.Value);
            var region = KeyAt(ActiLumeWiredGeneralViewModelDefaults.Regions, _control.DeploymentRegion, model.Region.Value);
            var occupancySharing = KeyAt(ActiLumeWiredGeneralViewModelDefaults.OccupancyModes, _control.OccupancySharing, model.OccupancySharing.Value);
            var localDaylightSensing = _control.LocalDaylightSensing;
            var localPresenceSensing = _control.LocalPresenceSensing;
            var presenceSensorSensitivity = _control.PresenceSensorSensitivity;
            var nightModeHoldTime = _control.NightModeHoldTime;
            var nightModeBackgroundLevel = _control.NightModeBackgroundLevel;
            var nightModeProlongTime = _control.NightModeProlongTime;
            var sendHvacMessages = _control.SendHvacMessages;
            var daliOccupancyReporting = _control.DaliOccupancyReporting;

            model.Configuration.Value = configuration;
            model.Mode.Value = mode;
            model.IrChannel.Value = irChannel;
            model.Region.Value = region;
            model.OccupancySharing.Value = occupancySharing;
            model.LocalDaylightSensing.Value = localDaylightSensing;
            model.LocalPresenceSensing.Value = localPresenceSensing;
            model.PresenceSensorSensitivity.Value = presenceSensorSensitivity;
            model.NightModeHoldTime.Value = nightModeHoldTime;
            model.NightModeBackgroundLevel.Value = nightModeBackgroundLevel;
            model.NightModeProlongTime.Value = nightModeProlongTime;
            model.SendHvacMessages.Value = sendHvacMessages;
            model.DaliOccupancyReporting.Value = daliOccupancyReporting;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeWiredGeneralView";
            ResumeLayout(false);
        }
    }
}
