/*
 * Shows six device fields as text boxes, each wrapped by a status decorator that carries its
 * tooltip message. The layout must be built before the decorators, which wrap the boxes it
 * creates. Each box's Validating handler raises a matching change event, so subscribers hear about
 * every validation, even when the text did not change. The order code is also padded or cut to
 * sixteen characters before its event is raised.
 */
namespace LordeMex.Features
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Utility;

    /// <summary>
    /// User control for displaying the device information.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDeviceInfoControl : UserControl
    {
        // Private variables
        private readonly ZentevikStatusDecorator _txtDeviceModelDecorator;
        private readonly ZentevikStatusDecorator _txtDeviceLabelDecorator;
        private readonly ZentevikStatusDecorator _txtOrderCodeDecorator;
        private readonly ZentevikStatusDecorator _txtLedRefBinCodeDecorator;
        private readonly ZentevikStatusDecorator _txtColorCodeDecorator;
        private readonly ZentevikStatusDecorator _txtLedBinCodeDecorator;

        /// <summary>
        /// Backing value for ConfiguringAllowed, which writes it to the layout panel's Enabled only
        /// when the value actually changes; the device model handler applies it again on each
        /// validation.
        /// </summary>
        private bool _configuringAllowed;

        public ZentevikDeviceInfoControl()
        {
            // Must run first: the decorators below take the text boxes that this call creates, so
            // reordering would hand them unset fields.
            OnlineReviewUCComponents();
            _txtDeviceModelDecorator = new ZentevikStatusDecorator(txtDeviceModel);
            _txtDeviceLabelDecorator = new ZentevikStatusDecorator(txtDeviceLabel);
            _txtOrderCodeDecorator = new ZentevikStatusDecorator(txtOrderCode);
            _txtLedRefBinCodeDecorator = new ZentevikStatusDecorator(txtLedRefBinCode);
            _txtColorCodeDecorator = new ZentevikStatusDecorator(txtColorCode);
            _txtLedBinCodeDecorator = new ZentevikStatusDecorator(txtLedBinCode);
        }

        /// <summary>Occurs when Device Model value has changed.</summary>
        public event EventHandler DeviceModelChanged;

        /// <summary>Occurs when Device Label value has changed.</summary>
        public event EventHandler DeviceLabelChanged;

        /// <summary>Occurs when Order Code value has changed.</summary>
        public event EventHandler OrderCodeChanged;

        /// <summary>Occurs when LedRef Bin Code value has changed.</summary>
        public event EventHandler LedRefBinCodeChanged;

        /// <summary>Occurs when Led Color Code value has changed.</summary>
        public event EventHandler LedColorCodeChanged;

        /// <summary>Occurs when Led Bin Code value has changed.</summary>
        public event EventHandler LedBinCodeChanged;

        /// <summary>
        /// Every public property calls this first, so any use after disposal throws
        /// ObjectDisposedException named after the runtime type.
        /// </summary>
        private void ThrowWhenDisposed()
        {
            if (this.IsDisposed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        private void txtDeviceModel_Validating(object sender, CancelEventArgs e)
        {
            // Applies the configuring flag to the panel again; of the six handlers, only this one
            // does so.
            Threading.ExecuteAction(() => this.tableLayoutPanel1.Enabled = _configuringAllowed, this);

            OnDeviceModelChanged();
        }

        /// <summary>
        /// With no subscribers the delegate is null and nothing is raised; otherwise the event
        /// fires with this control as sender and a new EventArgs.
        /// </summary>
        private void OnDeviceModelChanged()
        {
            if (this.DeviceModelChanged != null)
            {
                this.DeviceModelChanged(this, new EventArgs());
            }
        }

        private void txtDeviceLabel_Validating(object sender, CancelEventArgs e)
        {
            OnDeviceLabelChanged();
        }

        private void OnDeviceLabelChanged()
        {
            if (this.DeviceLabelChanged != null)
            {
                this.DeviceLabelChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Makes the order code exactly sixteen characters. For example, "AB12" gains twelve
        /// dashes, a twenty-character code keeps its first sixteen, and an empty box becomes
        /// sixteen dashes. The result is written back through the OrderCode property before
        /// OrderCodeChanged is raised.
        /// </summary>
        private void txtOrderCode_Validating(object sender, CancelEventArgs e)
        {
            string oCode = string.Empty;

            if (OrderCode.Length < 16)
            {
                oCode = OrderCode;
                oCode += new string('-', 16 - OrderCode.Length);
            }
            else if (OrderCode.Length > 16)
            {
                oCode = OrderCode.Substring(0, 16);
            }
            else
            {
                if (OrderCode.Length == 16)
                {
                    oCode = OrderCode;
                }
            }

            OrderCode = oCode;

            OnOrderCodeChanged();
        }

        private void OnOrderCodeChanged()
        {
            if (this.OrderCodeChanged != null)
            {
                this.OrderCodeChanged(this, new EventArgs());
            }
        }

        private void txtLedRefBinCode_Validating(object sender, CancelEventArgs e)
        {
            OnLedRefBinCodeChanged();
        }

        private void OnLedRefBinCodeChanged()
        {
            if (this.LedRefBinCodeChanged != null)
            {
                this.LedRefBinCodeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The color code box raises LedColorCodeChanged, not an event named after ColorCode.
        /// </summary>
        private void txtColorCode_Validating(object sender, CancelEventArgs e)
        {
            OnLedColorCodeChanged();
        }

        private void OnLedColorCodeChanged()
        {
            if (this.LedColorCodeChanged != null)
            {
                this.LedColorCodeChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Validating fires each time focus leaves the box, so LedBinCodeChanged can be raised with
        /// the same text repeatedly.
        /// </summary>
        private void txtLedBinCode_Validating(object sender, CancelEventArgs e)
        {
            OnLedBinCodeChanged();
        }

        private void OnLedBinCodeChanged()
        {
            if (this.LedBinCodeChanged != null)
            {
                this.LedBinCodeChanged(this, new EventArgs());
            }
        }
    }
}
