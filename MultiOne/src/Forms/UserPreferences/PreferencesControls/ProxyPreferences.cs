/*
 * Provides a proxy settings panel with an enable check box, address and port text boxes and a
 * connection-check button. Every text change re-validates its field, marks the border and
 * decorator message, then raises an internal event, so the owning form learns of each edit.
 * Disabling the proxy greys out the fields and clears their error marks. A connection check goes
 * through the shared _waitingForm field: ShowWaitingForm opens it modally, ShowMessageBox parents
 * message boxes to it while it is set, and CheckConnectionCompleted stops and clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace MultiOne.Forms.UserPreferences.PreferencesControls
{
    internal class ProxyPreferences : UserControl
    {
        #region Fields

        /// <summary>
        /// Show the validation messages next to the address and port boxes; they can only be built
        /// after InitializeComponent has created those boxes.
        /// </summary>
        private readonly ZentevikStatusDecorator _valueAddresStatusDecorator;
        private readonly ZentevikStatusDecorator _valuePortStatusDecorator;

        /// <summary>
        /// Non-null only from ShowWaitingForm until CheckConnectionCompleted; ShowMessageBox picks
        /// its parent window from it.
        /// </summary>
        private WaitingForm _waitingForm;

        private ZentevikCheckBox chkEnableProxy;
        private ZentevikLabel lblProxyAddress;
        private ZentevikLabel lblProxyPort;
        private ZentevikTextBox txtboxProxyPort;
        private ZentevikTextBox txtboxProxyAddress;
        private ZentevikButton btnCheckConnection;
        private ZentevikLabel lblProxyWarning;

        #endregion

        internal ProxyPreferences()
        {
            InitializeComponent();
            _valueAddresStatusDecorator = new ZentevikStatusDecorator(txtboxProxyAddress);
            _valuePortStatusDecorator = new ZentevikStatusDecorator(txtboxProxyPort);
        }

        #region Events

        internal event EventHandler ProxyEnabledChanged;
        internal event EventHandler ProxyAddressChanged;
        internal event EventHandler ProxyPortChanged;
        internal event EventHandler ProxyPortBecomeValid;
        internal event EventHandler ProxyPortBecomeInvalid;
        internal event EventHandler CheckConnection;

        #endregion

        #region Properties

        /// <summary>
        /// Each property checks disposal first and sends its writes through Threading.ExecuteAction
        /// with this control, while its reads use the control directly.
        /// </summary>
        internal bool ProxyEnabled
        {
            get
            {
                CheckDisposedStatus();
                return chkEnableProxy.Checked;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => chkEnableProxy.Checked = value, this);
            }
        }

        internal string ProxyAddress
        {
            get
            {
                CheckDisposedStatus();
                return txtboxProxyAddress.Text;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => txtboxProxyAddress.Text = value, this);
            }
        }

        internal string ProxyPort
        {
            get
            {
                CheckDisposedStatus();
                return txtboxProxyPort.Text;
            }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => txtboxProxyPort.Text = value, this);
            }
        }

        /// <summary>
        /// Write-only: true hides the restart notice and false shows it.
        /// </summary>
        internal bool HideProxyRestartWarning
        {
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => lblProxyWarning.Visible = !value, this);
            }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Only emptiness is checked, so any non-empty text, even spaces, gets a valid border.
        /// </summary>
        internal void ValidateProxyAddress()
        {
            CheckDisposedStatus();
            if (string.IsNullOrEmpty(txtboxProxyAddress.Text))
            {
                txtboxProxyAddress.WidgetStatus = BorderStatus.Invalid;
                _valueAddresStatusDecorator.StatusMessage = PreferencesFormStrings.ProxyAddressEmpty;
            }
            else
            {
                txtboxProxyAddress.WidgetStatus = BorderStatus.Valid;
                _valueAddresStatusDecorator.StatusMessage = string.Empty;
            }
        }

        /// <summary>
        /// Empty text gives the empty message, and text that does not parse or lies outside 0 to
        /// 65535 gives the out-of-range message. For example "70000" parses but is above 65535,
        /// while "8080" passes. MaxLength 5 allows up to 99999, so the range check is still needed.
        /// The valid or invalid event fires on every call, not only when the state changes.
        /// </summary>
        internal void ValidateProxyPort()
        {
            CheckDisposedStatus();
            var port = txtboxProxyPort.Text;
            if (string.IsNullOrEmpty(port))
            {
                txtboxProxyPort.WidgetStatus = BorderStatus.Invalid;
                _valuePortStatusDecorator.StatusMessage = PreferencesFormStrings.ProxyPortEmpty;
                InvokeProxyPortBecomeInvalid();
            }
            else if (!int.TryParse(port, out var portNumber) || portNumber < 0 || portNumber > 65535)
            {
                txtboxProxyPort.WidgetStatus = BorderStatus.Invalid;
                _valuePortStatusDecorator.StatusMessage = PreferencesFormStrings.ProxyPortOutOfRange;
                InvokeProxyPortBecomeInvalid();
            }
            else
            {
                txtboxProxyPort.WidgetStatus = BorderStatus.Valid;
                _valuePortStatusDecorator.StatusMessage = string.Empty;
                InvokeProxyPortBeocmeValid();
            }
        }

        /// <summary>
        /// Blocks in ShowDialog until the waiting form closes, and the using block then disposes
        /// it. The field is set before the dialog opens, so ShowMessageBox can use it as a parent
        /// while the action runs.
        /// </summary>
        internal void ShowWaitingForm(Action actionHandler, string header, string text)
        {
            CheckDisposedStatus();
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.HeaderText = header;
                _waitingForm.CustomTextLine1 = text;
                _waitingForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Must be called while a waiting form is set, because Stop is called on the field without
        /// a null check; clearing the field makes later message boxes use this control as their
        /// parent.
        /// </summary>
        internal void CheckConnectionCompleted()
        {
            CheckDisposedStatus();
            _waitingForm.Stop();
            _waitingForm = null;
        }

        /// <summary>
        /// While a connection check is running, the message box opens over the waiting dialog
        /// rather than behind it.
        /// </summary>
        internal void ShowMessageBox(string header, string message)
        {
            CheckDisposedStatus();
            if (_waitingForm == null)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(this, message, header), this);
            }
            else
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_waitingForm, message, header), this);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Both decorators are disposed before the base control, whichever way Dispose is called.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _valuePortStatusDecorator.Dispose();
            _valueAddresStatusDecorator.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Guards the properties and internal methods so they throw ObjectDisposedException, named
        /// after the runtime type, once the control is disposed.
        /// </summary>
        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Enter first runs Validate on the container, then falls into the else branch below and is
        /// swallowed, so no carriage return reaches the port box.
        /// </summary>
        private void ValidatePortInput(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') //Enter pressed
            {
                Validate();
            }

            // Only typed keys are filtered: text set through ProxyPort or pasted in can still hold
            // non-digits, which is why ValidateProxyPort uses TryParse.
            if (char.IsDigit(e.KeyChar) || e.KeyChar == 0x08) //Allow digits and backspace
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validation runs before ProxyPortChanged, so handlers already see the new border state
        /// and have already received the valid or invalid event.
        /// </summary>
        private void PortChanged(object sender, EventArgs e)
        {
            ValidateProxyPort();
            ProxyPortChanged?.Invoke(this, new EventArgs());
        }

        private void AddressChanged(object sender, EventArgs e)
        {
            ValidateProxyAddress();
            ProxyAddressChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// The else branch resets both borders and messages to valid, so errors from a disabled
        /// proxy do not stay on screen; ProxyEnabledChanged fires after the controls are updated.
        /// </summary>
        private void CheckStatusChanged(object sender, EventArgs e)
        {
            if (chkEnableProxy.Checked)
            {
                lblProxyAddress.Enabled = true;
                lblProxyPort.Enabled = true;
                txtboxProxyAddress.Enabled = true;
                txtboxProxyPort.Enabled = true;
            }
            else if (!chkEnableProxy.Checked)
            {
                lblProxyAddress.Enabled = false;
                lblProxyPort.Enabled = false;
                txtboxProxyAddress.Enabled = false;
                txtboxProxyPort.Enabled = false;

                txtboxProxyAddress.WidgetStatus = BorderStatus.Valid;
                txtboxProxyPort.WidgetStatus = BorderStatus.Valid;
                _valuePortStatusDecorator.StatusMessage = string.Empty;
                _valueAddresStatusDecorator.StatusMessage = string.Empty;
            }
            ProxyEnabledChanged?.Invoke(this, new EventArgs());
        }

        private void InvokeProxyPortBeocmeValid()
        {
            ProxyPortBecomeValid?.Invoke(this, new EventArgs());
        }

        private void InvokeProxyPortBecomeInvalid()
        {
            ProxyPortBecomeInvalid?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Fields are validated only when the proxy is enabled, and CheckConnection is raised
        /// either way, even when validation failed, so handlers must check the state themselves.
        /// </summary>
        private void CheckConnectionClick(object sender, EventArgs e)
        {
            if (ProxyEnabled)
            {
                ValidateProxyAddress();
                ValidateProxyPort();
            }
            CheckConnection?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Builds the layout; the labels and text boxes start disabled to match the unchecked check
        /// box, and the handlers are wired here, so validation starts with the first text change.
        /// </summary>
        private void InitializeComponent()
        {
            lblProxyWarning = new ZentevikLabel();
            txtboxProxyPort = new ZentevikTextBox();
            lblProxyPort = new ZentevikLabel();
            lblProxyAddress = new ZentevikLabel();
            chkEnableProxy = new ZentevikCheckBox();
            txtboxProxyAddress = new ZentevikTextBox();
            btnCheckConnection = new ZentevikButton();
            SuspendLayout();
            // 
            // lblProxyWarning
            // 
            lblProxyWarning.AutoSize = true;
            lblProxyWarning.BackColor = Color.FromArgb(255, 255, 255);
            lblProxyWarning.Font = new Font("Verdana", 8F);
            lblProxyWarning.ForeColor = Color.FromArgb(75, 75, 75);
            lblProxyWarning.Location = new Point(19, 119);
            lblProxyWarning.Name = "lblProxyWarning";
            lblProxyWarning.Size = new Size(306, 13);
            lblProxyWarning.TabIndex = 6;
            lblProxyWarning.Text = "Proxy settings take effect once MultiOne is restarted";
            lblProxyWarning.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtboxProxyPort
            // 
            txtboxProxyPort.BackColor = Color.FromArgb(255, 255, 255);
            txtboxProxyPort.BorderStyle = BorderStyle.FixedSingle;
            txtboxProxyPort.Enabled = false;
            txtboxProxyPort.Font = new Font("Verdana", 8F);
            txtboxProxyPort.ForeColor = Color.FromArgb(0, 0, 0);
            txtboxProxyPort.Location = new Point(120, 82);
            txtboxProxyPort.MaxLength = 5;
            txtboxProxyPort.Name = "txtboxProxyPort";
            txtboxProxyPort.Size = new Size(221, 20);
            txtboxProxyPort.TabIndex = 5;
            txtboxProxyPort.WidgetStatus = BorderStatus.Valid;
            txtboxProxyPort.TextChanged += PortChanged;
            txtboxProxyPort.KeyPress += ValidatePortInput;
            // 
            // lblProxyPort
            // 
            lblProxyPort.AutoSize = true;
            lblProxyPort.BackColor = Color.FromArgb(255, 255, 255);
            lblProxyPort.Enabled = false;
            lblProxyPort.Font = new Font("Verdana", 8F);
            lblProxyPort.ForeColor = Color.FromArgb(75, 75, 75);
            lblProxyPort.Location = new Point(19, 84);
            lblProxyPort.Name = "lblProxyPort";
            lblProxyPort.Size = new Size(72, 13);
            lblProxyPort.TabIndex = 2;
            lblProxyPort.Text = "Proxy Port:";
            lblProxyPort.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblProxyAddress
            // 
            lblProxyAddress.AutoSize = true;
            lblProxyAddress.BackColor = Color.FromArgb(255, 255, 255);
            lblProxyAddress.Enabled = false;
            lblProxyAddress.Font = new Font("Verdana", 8F);
            lblProxyAddress.ForeColor = Color.FromArgb(75, 75, 75);
            lblProxyAddress.Location = new Point(19, 52);
            lblProxyAddress.Name = "lblProxyAddress";
            lblProxyAddress.Size = new Size(95, 13);
            lblProxyAddress.TabIndex = 1;
            lblProxyAddress.Text = "Proxy Address:";
            lblProxyAddress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // chkEnableProxy
            // 
            chkEnableProxy.Checked = false;
            chkEnableProxy.ChildTag = null;
            chkEnableProxy.Font = new Font("Verdana", 8F);
            chkEnableProxy.LabelText = "Enable proxy";
            chkEnableProxy.Location = new Point(19, 14);
            chkEnableProxy.Name = "chkEnableProxy";
            chkEnableProxy.ParentTag = null;
            chkEnableProxy.Size = new Size(150, 20);
            chkEnableProxy.TabIndex = 0;
            chkEnableProxy.WidgetStatus = BorderStatus.Valid;
            chkEnableProxy.CheckChangedEvent += CheckStatusChanged;
            // 
            // txtboxProxyAddress
            // 
            txtboxProxyAddress.BackColor = Color.FromArgb(255, 255, 255);
            txtboxProxyAddress.BorderStyle = BorderStyle.FixedSingle;
            txtboxProxyAddress.Enabled = false;
            txtboxProxyAddress.Font = new Font("Verdana", 8F);
            txtboxProxyAddress.ForeColor = Color.FromArgb(0, 0, 0);
            txtboxProxyAddress.Location = new Point(120, 50);
            txtboxProxyAddress.Name = "txtboxProxyAddress";
            txtboxProxyAddress.Size = new Size(221, 20);
            txtboxProxyAddress.TabIndex = 4;
            txtboxProxyAddress.WidgetStatus = BorderStatus.Valid;
            txtboxProxyAddress.TextChanged += AddressChanged;
            // 
            // btnCheckConnection
            // 
            btnCheckConnection.BorderColor = Color.Transparent;
            btnCheckConnection.FocusRectangleEnabled = true;
            btnCheckConnection.Font = new Font("Verdana", 8F);
            btnCheckConnection.ImageBorderColor = Color.Chocolate;
            btnCheckConnection.ImageBorderEnabled = true;
            btnCheckConnection.ImageDropShadow = true;
            btnCheckConnection.ImageFocused = null;
            btnCheckConnection.ImageInactive = null;
            btnCheckConnection.ImageMouseOver = null;
            btnCheckConnection.ImageNormal = null;
            btnCheckConnection.ImagePressed = null;
            btnCheckConnection.InnerBorderColor = Color.LightGray;
            btnCheckConnection.InnerBorderColor_Focus = Color.LightBlue;
            btnCheckConnection.InnerBorderColor_MouseOver = Color.Gold;
            btnCheckConnection.Location = new Point(221, 145);
            btnCheckConnection.Name = "btnCheckConnection";
            btnCheckConnection.OffsetPressedContent = true;
            btnCheckConnection.Pressed = false;
            btnCheckConnection.Size = new Size(120, 23);
            btnCheckConnection.StretchImage = false;
            btnCheckConnection.TabIndex = 9;
            btnCheckConnection.Text = "Check connection";
            btnCheckConnection.TextDropShadow = false;
            btnCheckConnection.UseVisualStyleBackColor = true;
            btnCheckConnection.Click += CheckConnectionClick;
            // 
            // ProxyPreferences
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(btnCheckConnection);
            Controls.Add(lblProxyWarning);
            Controls.Add(txtboxProxyAddress);
            Controls.Add(txtboxProxyPort);
            Controls.Add(lblProxyPort);
            Controls.Add(lblProxyAddress);
            Controls.Add(chkEnableProxy);
            Name = "ProxyPreferences";
            Size = new Size(368, 205);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
