namespace LordeMex.Features
{
    using System;

    using Utility;

    /// <summary>
    /// User control for displaying the device information.
    /// </summary>
    public partial class ZentevikDeviceInfoControl
    {
        /// <summary>
        /// Sets the String value for Device Model editor
        /// </summary>
        /// <value>Device Model string</value>
        public string DeviceModel
        {
            // Each getter reads its text box directly, and only the setters go through
            // Threading.ExecuteAction. Every accessor first throws ObjectDisposedException once
            // the control is disposed.
            get
            {
                this.ThrowWhenDisposed();
                return txtDeviceModel.Text;
            }
            set
            {
                this.ThrowWhenDisposed();
                // Setting Text here does not raise DeviceModelChanged. That event is raised only
                // from the box's Validating handler.
                Threading.ExecuteAction(() => txtDeviceModel.Text = value, this);
            }
        }

        /// <summary>
        /// Sets the maximum character limit of DeviceModel textBox.
        /// </summary>
        public int DeviceModelMaxLen
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtDeviceModel.MaxLength;
            }
            set
            {
                this.ThrowWhenDisposed();

                // Each of the six boxes has its own limit property, and setting one leaves the
                // others unchanged.
                Threading.ExecuteAction(() => this.txtDeviceModel.MaxLength = value, this);
            }
        }

        /// <summary>
        /// Sets the String value for Device Label editor
        /// </summary>
        /// <value>Device label string</value>
        public string DeviceLabel
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtDeviceLabel.Text;
            }
            set
            {
                this.ThrowWhenDisposed();
                Threading.ExecuteAction(() => txtDeviceLabel.Text = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the maximum character limit of DeviceLabel textBox.
        /// </summary>
        public int DeviceLabelMaxLen
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtDeviceLabel.MaxLength;
            }
            set
            {
                this.ThrowWhenDisposed();

                Threading.ExecuteAction(() => this.txtDeviceLabel.MaxLength = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the device order code.
        /// </summary>
        public string OrderCode
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtOrderCode.Text;
            }
            set
            {
                this.ThrowWhenDisposed();
                // A value of any length is stored here as given. Only the order code box's
                // Validating handler pads or cuts it to 16 characters.
                Threading.ExecuteAction(() => txtOrderCode.Text = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the maximum character limit of OrderCode textBox.
        /// </summary>
        public int OrderCodeMaxLen
        {
            get
            {
                this.ThrowWhenDisposed();
                return txtOrderCode.MaxLength;
            }
            set
            {
                this.ThrowWhenDisposed();
                // This limit does not change the result of validation: the order code is still
                // forced to exactly 16 characters.
                Threading.ExecuteAction(() => this.txtOrderCode.MaxLength = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the LED Reference bin code
        /// </summary>
        public string LedRefBinCode
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtLedRefBinCode.Text;
            }
            set
            {
                this.ThrowWhenDisposed();

                // This writes the reference bin code box. It is separate from LedBinCode, which
                // has its own box and event.
                Threading.ExecuteAction(() => this.txtLedRefBinCode.Text = value, this);
            }
        }

        /// <summary>
        /// Gets or Sets the maximum character limit of LedRefBinCode textBox.
        /// </summary>
        public int LedRefBinCodeMaxLen
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtLedRefBinCode.MaxLength;
            }
            set
            {
                this.ThrowWhenDisposed();

                Threading.ExecuteAction(() => this.txtLedRefBinCode.MaxLength = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the device color code
        /// </summary>
        public string ColorCode
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtColorCode.Text;
            }
            set
            {
                this.ThrowWhenDisposed();

                // This writes the colour code box, whose validation raises LedColorCodeChanged
                // rather than an event named after ColorCode.
                Threading.ExecuteAction(() => this.txtColorCode.Text = value, this);
            }
        }

        /// <summary>
        /// Sets the maximum character limit of ColorCode textBox.
        /// </summary>
        public int ColorCodeMaxLen
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtColorCode.MaxLength;
            }
            set
            {
                this.ThrowWhenDisposed();

                Threading.ExecuteAction(() => this.txtColorCode.MaxLength = value, this);
            }
        }

        /// <summary>
        /// Gets or sets the LED bin code.
        /// </summary>
        public string LedBinCode
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtLedBinCode.Text;
            }
            set
            {
                this.ThrowWhenDisposed();

                Threading.ExecuteAction(() => this.txtLedBinCode.Text = value, this);
            }
        }

        /// <summary>
        /// Sets the maximum character limit of LedBinCode textBox.
        /// </summary>
        public int LedBinCodeMaxLen
        {
            get
            {
                this.ThrowWhenDisposed();

                return txtLedBinCode.MaxLength;
            }
            set
            {
                this.ThrowWhenDisposed();

                Threading.ExecuteAction(() => this.txtLedBinCode.MaxLength = value, this);
            }
        }
    }
}
