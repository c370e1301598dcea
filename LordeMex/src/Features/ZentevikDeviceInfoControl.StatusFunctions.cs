namespace LordeMex.Features
{
    using System.Windows.Forms;

    using Utility;

    /// <summary>
    /// Device information control mapping borderStatus and
    /// validationStatus to textBox(border and tooltip values).
    /// </summary>
    public partial class ZentevikDeviceInfoControl
    {
        /// <summary>
        /// Gets or sets the border color of DeviceModel editor: e.g. Red if the edit field is blank.
        /// The tooltip is shown according to the border color.
        /// </summary>
        /// <remarks>Set together with DeviceModelStatusMessage</remarks>
        public BorderStatus DeviceModelStatus
        {
            get
            {
                this.ThrowWhenDisposed();
                return this.txtDeviceModel.WidgetStatus;
            }
            set
            {
                this.ThrowWhenDisposed();

                // The border status is kept on the text box itself, but the tooltip text is kept
                // in a separate decorator. Callers keep the two in step by setting this together
                // with DeviceModelStatusMessage.
                Threading.ExecuteAction(() => this.txtDeviceModel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Sets the tool tip text for DeviceModel textBox
        /// </summary>
        /// <remarks>Set together with the DeviceModelStatus</remarks>
        public string DeviceModelStatusMessage
        {
            get
            {
                this.ThrowWhenDisposed();
                // This is read from the decorator, not from the text box, so changing the border
                // status alone leaves this text as it was.
                return _txtDeviceModelDecorator.StatusMessage;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => _txtDeviceModelDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the border color of DeviceLabel editor: e.g. Red if the edit field is blank.
        /// The tooltip is shown according to the border color.
        /// </summary>
        /// <remarks>Set together with DeviceLabelStatusMessage</remarks>
        public BorderStatus DeviceLabelStatus
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtDeviceLabel.WidgetStatus;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => txtDeviceLabel.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the tool tip text for DeviceLabel textBox
        /// </summary>
        /// <remarks>Set together with the DeviceLabelStatus</remarks>
        public string DeviceLabelStatusMessage
        {
            get
            {
                this.ThrowWhenDisposed();
                return _txtDeviceLabelDecorator.StatusMessage;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => _txtDeviceLabelDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the border color of OrderCode editor: e.g. Red if the edit field is blank.
        /// The tooltip is shown according to the border color.
        /// </summary>
        /// <remarks>Set together with OrderCodeStatusMessage</remarks>
        public BorderStatus OrderCodeStatus
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtOrderCode.WidgetStatus;
            }
            set
            {
                this.ThrowWhenDisposed();
                // The order code box is padded or cut to 16 characters on validation, but this
                // status is left unchanged by that.
                Threading.ExecuteAction(() => txtOrderCode.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the ToolTip text of OrderCode textBox
        /// </summary>
        /// <remarks>Set together with the OrderCodeStatus</remarks>
        public string OrderCodeStatusMessage
        {
            get
            {
                this.ThrowWhenDisposed();
                return _txtOrderCodeDecorator.StatusMessage;
            }
            set
            {
                this.ThrowWhenDisposed();
                // The message is stored in the order code's own decorator. Each field has one
                // decorator, and all six are disposed with the control.
                Threading.ExecuteAction(() => _txtOrderCodeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the border color of LedRefBinCodeBox: e.g. Red if the edit field is blank.
        /// The tooltip is shown according to the border color.
        /// </summary>
        /// <remarks>Set together with LedRefBinCodeStatusMessage</remarks>
        public BorderStatus LedRefBinCodeStatus
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtLedRefBinCode.WidgetStatus;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => txtLedRefBinCode.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets and Sets the ToolTip text of LedRefBinCodeBox textBox
        /// </summary>
        /// <remarks>Set together with the LedRefBinCodeStatus</remarks>
        public string LedRefBinCodeStatusMessage
        {
            get
            {
                this.ThrowWhenDisposed();
                return _txtLedRefBinCodeDecorator.StatusMessage;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => _txtLedRefBinCodeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the border color of color code editor: e.g. Red if the edit field is blank.
        /// The tooltip is shown according to the border color.
        /// </summary>
        /// <remarks>Set together with ColorCodeStatusMessage</remarks>
        public BorderStatus ColorCodeStatus
        {
            get
            {
                this.ThrowWhenDisposed();
                return this.txtColorCode.WidgetStatus;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => this.txtColorCode.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the ToolTip text of ColorCode textBox
        /// </summary>
        /// <remarks>Set together with the ColorCodeStatus</remarks>
        public string ColorCodeStatusMessage
        {
            get
            {
                this.ThrowWhenDisposed();
                return _txtColorCodeDecorator.StatusMessage;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => _txtColorCodeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the border color of LedBinCode editor: e.g. Red if the edit field is blank.
        /// The tooltip is shown according to the border color.
        /// </summary>
        /// <remarks>Set together with LedBinCodeStatusMessage</remarks>
        public BorderStatus LedBinCodeStatus
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtLedBinCode.WidgetStatus;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => txtLedBinCode.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the ToolTip text of LedBinCode textBox
        /// </summary>
        /// <remarks>Set together with the LedBinCodeStatus</remarks>
        public string LedBinCodeStatusMessage
        {
            get
            {
                this.ThrowWhenDisposed();
                return _txtLedBinCodeDecorator.StatusMessage;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => _txtLedBinCodeDecorator.StatusMessage = value, this);
            }
        }

        /// <summary>
        /// Container of device Information widget, can be disabled
        /// if user is not allowed to edit it.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                this.ThrowWhenDisposed();
                // This returns the stored flag rather than reading the panel's Enabled property.
                return _configuringAllowed;
            }
            set
            {
                this.ThrowWhenDisposed();
                // Only a change of the flag is written to the panel. Setting the value it already
                // holds does nothing.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    // Disabling tableLayoutPanel1 disables every label and text box inside it at
                    // once. txtDeviceModel_Validating writes this same flag to the panel again on
                    // each validation of the device model box.
                    Threading.ExecuteAction(() => this.tableLayoutPanel1.Enabled = _configuringAllowed, this);
                }
            }
        }
    }
}
