using System;
using System.Windows.Forms;
using FeatureDeviceInfo;
using LordeMex.Features;
using PrivilegesWrapper;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Screen for the device information texts: device model, label, order code and the LED
    /// reference bin, colour and bin codes.
    /// </summary>
    internal class DeviceInfoView : ViewBase
    {
        private readonly DeviceInfoViewModel _viewModel;

        private readonly IPrivilegesAdapter _privileges;

        private readonly ZentevikDeviceInfoControl _control;

        internal DeviceInfoView(DeviceInfoViewModel viewModel, IPrivilegesAdapter privileges) : base(viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;

            _privileges = privileges;

            _control = new ZentevikDeviceInfoControl
            {
                Dock = DockStyle.Top
            };
            Controls.Add(_control);

            PutValuesInView();
            InitializePrivileges();

            // Attached after the initial fill, so filling the control does not echo the values back
            // into the view model.
            _control.DeviceModelChanged += ControlDeviceModelChanged;
            _control.DeviceLabelChanged += ControlDeviceLabelChanged;
            _control.OrderCodeChanged += ControlOrderCodeChanged;
            _control.LedRefBinCodeChanged += ControlLedRefBinCodeChanged;
            _control.LedColorCodeChanged += ControlLedColorCodeChanged;
            _control.LedBinCodeChanged += ControlLedBinCodeChanged;
        }

        protected override bool DisposeControls()
        {
            _control.DeviceModelChanged -= ControlDeviceModelChanged;
            _control.DeviceLabelChanged -= ControlDeviceLabelChanged;
            _control.OrderCodeChanged -= ControlOrderCodeChanged;
            _control.LedRefBinCodeChanged -= ControlLedRefBinCodeChanged;
            _control.LedColorCodeChanged -= ControlLedColorCodeChanged;
            _control.LedBinCodeChanged -= ControlLedBinCodeChanged;
            return true;
        }

        protected sealed override void PutValuesInView()
        {
            _control.DeviceModel = _viewModel.DeviceModel.Value;
            _control.DeviceModelStatus = _viewModel.DeviceModel.Status.ParameterStatusToBorderStatus();
            _control.DeviceModelStatusMessage = _viewModel.DeviceModel.StatusMessage;

            _control.DeviceLabel = _viewModel.DeviceLabel.Value;
            _control.DeviceLabelStatus = _viewModel.DeviceLabel.Status.ParameterStatusToBorderStatus();
            _control.DeviceLabelStatusMessage = _viewModel.DeviceLabel.StatusMessage;

            _control.OrderCode = _viewModel.OrderCode.Value;
            _control.OrderCodeStatus = _viewModel.OrderCode.Status.ParameterStatusToBorderStatus();
            _control.OrderCodeStatusMessage = _viewModel.OrderCode.StatusMessage;

            _control.LedRefBinCode = _viewModel.LedRefBinCode.Value;
            _control.LedRefBinCodeStatus = _viewModel.LedRefBinCode.Status.ParameterStatusToBorderStatus();
            _control.LedRefBinCodeStatusMessage = _viewModel.LedRefBinCode.StatusMessage;

            _control.ColorCode = _viewModel.LedColorCode.Value;
            _control.ColorCodeStatus = _viewModel.LedColorCode.Status.ParameterStatusToBorderStatus();
            _control.ColorCodeStatusMessage = _viewModel.LedColorCode.StatusMessage;

            _control.LedBinCode = _viewModel.LedBinCode.Value;
            _control.LedBinCodeStatus = _viewModel.LedBinCode.Status.ParameterStatusToBorderStatus();
            _control.LedBinCodeStatusMessage = _viewModel.LedBinCode.StatusMessage;
        }

        private void InitializePrivileges()
        {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.DeviceInfo,
                FeatureOperation.ConfigurationModify);
        }

        private void ControlDeviceModelChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.DeviceModel.Value = _control.DeviceModel;
        }

        private void ControlDeviceLabelChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.DeviceLabel.Value = _control.DeviceLabel;
        }

        private void ControlOrderCodeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.OrderCode.Value = _control.OrderCode;
        }

        private void ControlLedRefBinCodeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.LedRefBinCode.Value = _control.LedRefBinCode;
        }

        private void ControlLedColorCodeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.LedColorCode.Value = _control.ColorCode;
        }

        private void ControlLedBinCodeChanged(object sender, EventArgs eventArgs)
        {
            _viewModel.LedBinCode.Value = _control.LedBinCode;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Font;
            Margin = new Padding(0);
            Name = "DeviceInfoView";
            ResumeLayout(false);
        }
    }
}
