using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FeatureActiLume.ViewModel;
using FeatureActiLume.ViewModelDefaults;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the general settings of the ActiLume controller, shown in one
    /// <see cref="ZentevikActiLumeGeneralControl"/>. Its combo boxes list the names of the view
    /// model's default tables; the control counts their entries by position, the view model by
    /// their keys.
    /// </summary>
    internal class ActiLumeGeneralView : ViewBase
    {
        private readonly ActiLumeGeneralViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private ZentevikActiLumeGeneralControl _control;

        internal ActiLumeGeneralView(ActiLumeGeneralViewModel viewModel, IPrivilegesAdapter privileges)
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

            _control.DeploymentRegionStatus = _viewModel.Region.Status.ParameterStatusToBorderStatus();
            _control.DeploymentRegionStatusMessage = _viewModel.Region.StatusMessage;
            _control.DeploymentRegion = IndexOf(ActiLumeGeneralViewModelDefaults.Regions, _viewModel.Region.Value);

            _control.ModeStatus = _viewModel.Mode.Status.ParameterStatusToBorderStatus();
            _control.ModeStatusMessage = _viewModel.Mode.StatusMessage;
            _control.Mode = IndexOf(ActiLumeGeneralViewModelDefaults.Modes, _viewModel.Mode.Value);

            _control.ConfigurationStatus = _viewModel.Configuration.Status.ParameterStatusToBorderStatus();
            _control.ConfigurationStatusMessage = _viewModel.Configuration.StatusMessage;
            _control.Configuration = IndexOf(ActiLumeGeneralViewModelDefaults.Configurations, _viewModel.Configuration.Value);

            _control.CalibratedSetpointStatus = _viewModel.CalibratedSetpoint.Status.ParameterStatusToBorderStatus();
            _control.CalibratedSetpointStatusMessage = _viewModel.CalibratedSetpoint.StatusMessage;
            _control.CalibratedSetpoint = _viewModel.CalibratedSetpoint.Value;

            _control.SendHvacMessagesStatus = _viewModel.SendHvacMessages.Status.ParameterStatusToBorderStatus();
            _control.SendHvacMessagesStatusMessage = _viewModel.SendHvacMessages.StatusMessage;
            _control.SendHvacMessages = _viewModel.SendHvacMessages.Value;

            _control.OccupancySharingStatus = _viewModel.OccupancySharing.Status.ParameterStatusToBorderStatus();
            _control.OccupancySharingStatusMessage = _viewModel.OccupancySharing.StatusMessage;
            _control.OccupancySharing = _viewModel.OccupancySharing.Value;

            // The control counts IR channels and fade times from 1.
            _control.IrChannelStatus = _viewModel.IrChannel.Status.ParameterStatusToBorderStatus();
            _control.IrChannelStatusMessage = _viewModel.IrChannel.StatusMessage;
            _control.IrChannel = IndexOf(ActiLumeGeneralViewModelDefaults.IrChannels, _viewModel.IrChannel.Value) + 1;

            _control.FadeTimeStatus = _viewModel.FadeTime.Status.ParameterStatusToBorderStatus();
            _control.FadeTimeStatusMessage = _viewModel.FadeTime.StatusMessage;
            _control.FadeTime = IndexOf(ActiLumeGeneralViewModelDefaults.FadeTimes, _viewModel.FadeTime.Value) + 1;

            _control.BurnInStatus = _viewModel.BurnIn.Status.ParameterStatusToBorderStatus();
            _control.BurnInStatusMessage = _viewModel.BurnIn.StatusMessage;
            _control.BurnIn = _viewModel.BurnIn.Value;

            _control.WalkTestStatus = _viewModel.WalkTest.Status.ParameterStatusToBorderStatus();
            _control.WalkTestStatusMessage = _viewModel.WalkTest.StatusMessage;
            _control.WalkTest = _viewModel.WalkTest.Value;

            _control.ValuesChanged += ControlValuesChanged;
        }

        private void AddControls()
        {
            if (Controls.Contains(_control))
            {
                return;
            }

            _control = new ZentevikActiLumeGeneralControl(_viewModel.FullFunctionality) { Dock = DockStyle.Fill };
            _control.SetRegions(ActiLumeGeneralViewModelDefaults.Regions);
            _control.SetModes(ActiLumeGeneralViewModelDefaults.Modes);
            _control.SetConfigurations(ActiLumeGeneralViewModelDefaults.Configurations);
            _control.SetOccupancyModes(ActiLumeGeneralViewModelDefaults.OccupancyModes);
            _control.SetIrChannels(ActiLumeGeneralViewModelDefaults.IrChannels);
            _control.SetFadeTimes(ActiLumeGeneralViewModelDefaults.FadeTimes);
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
            var region = KeyAt(ActiLumeGeneralViewModelDefaults.Regions, _control.DeploymentRegion, _viewModel.Region.Value);
            var mode = KeyAt(ActiLumeGeneralViewModelDefaults.Modes, _control.Mode, _viewModel.Mode.Value);
            var configuration = KeyAt(ActiLumeGeneralViewModelDefaults.Configurations, _control.Configuration, _viewModel.Configuration.Value);
            var calibratedSetpoint = _control.CalibratedSetpoint;
            var sendHvacMessages = _control.SendHvacMessages;
            var occupancySharing = _control.OccupancySharing;
            var irChannel = KeyAt(ActiLumeGeneralViewModelDefaults.IrChannels, _control.IrChannel - 1, _viewModel.IrChannel.Value);
            var fadeTime = KeyAt(ActiLumeGeneralViewModelDefaults.FadeTimes, _control.FadeTime - 1, _viewModel.FadeTime.Value);
            var burnIn = _control.BurnIn;
            var walkTest = _control.WalkTest;

            _viewModel.Region.Value = region;
            _viewModel.Mode.Value = mode;
            _viewModel.Configuration.Value = configuration;
            _viewModel.CalibratedSetpoint.Value = calibratedSetpoint;
            _viewModel.SendHvacMessages.Value = sendHvacMessages;
            _viewModel.OccupancySharing.Value = occupancySharing;
            _viewModel.IrChannel.Value = irChannel;
            _viewModel.FadeTime.Value = fadeTime;
            _viewModel.BurnIn.Value = burnIn;
            _viewModel.WalkTest.Value = walkTest;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ActiLumeGeneralView";
            ResumeLayout(false);
        }
    }
}
