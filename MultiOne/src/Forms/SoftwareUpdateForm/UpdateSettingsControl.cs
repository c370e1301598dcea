/*
 * Collects the settings for a software update: a retry count and, when some device needs it, a
 * password typed as seven decimal fields plus an access level. The three public methods share one
 * flag, `_passwordShouldBeEnabled`. `CheckIfPasswordShouldBeEnabled` sets it from the connected
 * devices, `UpdatePasswordEnabledState` turns it into enabled or disabled inputs, and
 * `CheckTextFieldsValid` uses it to decide whether to parse the password and store it on devices.
 * The flag starts false, so the scan must run before the other two methods, or the password inputs
 * stay disabled and are ignored. The key handler lets only digits and backspace into the inputs,
 * and each text field passes its text through a 0–255 check when it loses focus.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LordeMex;
using CapabilitiesModule;
using DeviceLayerInterface;
using SoftwareUpdateInterface;

namespace MultiOne.Forms.SoftwareUpdateForm
{
    internal class UpdateSettingsControl : UserControl
    {
        private readonly ISoftwareUpdateExecutor _executor;
        private readonly IDeviceLayer _devLayer;
        /// <summary>
        /// The array order sets the byte order: `tbPassword0` gives the first string passed to the
        /// parser, `tbPassword6` the last.
        /// </summary>
        private readonly ZentevikTextBox[] _passwordFields;
        /// <summary>
        /// Stays false until `CheckIfPasswordShouldBeEnabled` runs; both of the other public
        /// methods read it.
        /// </summary>
        private bool _passwordShouldBeEnabled;

        public UpdateSettingsControl(IDeviceLayer devLayer, ISoftwareUpdateExecutor executor)
        {
            InitializeComponent();

            _executor = executor;
            _devLayer = devLayer;
            _passwordFields = new[] { tbPassword0, tbPassword1, tbPassword2, tbPassword3, tbPassword4, tbPassword5, tbPassword6 };
        }

        /// <summary>
        /// Shows a message and returns false at the first check that fails. The retry count is
        /// written to the executor's view model before the password checks, so it is kept even if a
        /// later check fails.
        /// </summary>
        public bool CheckTextFieldsValid()
        {
            int numberOfAttemptsValue;
            // Reads the text rather than `Value`, so text that is not an integer, such as an empty
            // box, leads to the invalid-retry message.
            if (int.TryParse(nudNumberOfAttempts.Text, out numberOfAttemptsValue))
            {
                _executor.ViewModel.NumberOfAttempts = numberOfAttemptsValue;
            }
            else
            {
                ZentevikMessageBox.Show(Strings.UpdateRetryValueInvalid);
                return false;
            }

            // With the flag false, the password and access-level fields are neither parsed nor
            // stored on any device.
            if (!_passwordShouldBeEnabled)
            {
                return true;
            }

            List<string> passwordStrings = _passwordFields.Select(zentevikTextBox => zentevikTextBox.Text).ToList();
            List<byte> password = new List<byte>();
            if (!PasswordInputValidation.TryParseStringsAsBytes(passwordStrings, password))
            {
                ZentevikMessageBox.Show(Strings.CustomAccessLevelIncorrectPassword);
                return false;
            }

            List<string> accessLevelString = new List<string> { tbAccessLevel.Text };
            List<byte> accessLevel = new List<byte>();
            if (!PasswordInputValidation.TryParseStringsAsBytes(accessLevelString, accessLevel))
            {
                ZentevikMessageBox.Show(Strings.CustomAccessLevelIncorrectAccessLevel);
                return false;
            }

            // The access level comes from a single text box, so only the first parsed byte is
            // used.
            byte accessLevelByteValue = accessLevel.First();
            byte[] passwordByteArray = password.ToArray();
            // A device that already has a firmware-update access level keeps it. Each other device
            // gets its own new `AccessLevel` object built from the same level and password bytes.
            foreach (IDevice physicalDevice in _devLayer.GetPhysicalDevices())
            {
                if (physicalDevice.FirmwareUpdateAccessLevel == null)
                {
                    physicalDevice.CustomAccessLevel = new AccessLevel(accessLevelByteValue, new SimpleAccessLevelPassword(passwordByteArray));
                }
            }
            return true;
        }

        /// <summary>
        /// Resets the flag first so each call reflects only the current devices; with no devices,
        /// or only null or false file-update properties, the flag ends false.
        /// </summary>
        public void CheckIfPasswordShouldBeEnabled()
        {
            _passwordShouldBeEnabled = false;
            foreach (IDevice physicalDevice in _devLayer.GetPhysicalDevices())
            {
                if (physicalDevice.DeviceProperties.FirmwareUpdateUsingUuFileEnabled != null &&
                    (bool)physicalDevice.DeviceProperties.FirmwareUpdateUsingUuFileEnabled)
                {
                    // The flag becomes true if this device has no firmware-update access level of
                    // its own. Once set, a later device does not clear it, so any device with the
                    // file-update property enabled and no own access level decides the result.
                    _passwordShouldBeEnabled |= physicalDevice.FirmwareUpdateAccessLevel == null;
                }
            }
        }

        /// <summary>
        /// The disabled branch matches the initial state set in `InitializeComponent`, where all of
        /// these controls start with `Enabled` false.
        /// </summary>
        public void UpdatePasswordEnabledState()
        {
            if (_passwordShouldBeEnabled)
            {
                lblPassword.Enabled = true;
                tbPassword0.Enabled = true;
                tbPassword1.Enabled = true;
                tbPassword2.Enabled = true;
                tbPassword3.Enabled = true;
                tbPassword4.Enabled = true;
                tbPassword5.Enabled = true;
                tbPassword6.Enabled = true;
                lblAccessLevel.Enabled = true;
                tbAccessLevel.Enabled = true;
            }
            else
            {
                lblPassword.Enabled = false;
                tbPassword0.Enabled = false;
                tbPassword1.Enabled = false;
                tbPassword2.Enabled = false;
                tbPassword3.Enabled = false;
                tbPassword4.Enabled = false;
                tbPassword5.Enabled = false;
                tbPassword6.Enabled = false;
                lblAccessLevel.Enabled = false;
                tbAccessLevel.Enabled = false;
            }
        }

        /// <summary>
        /// 0x08 is backspace. Setting `Handled` drops any other key. This handler is also attached
        /// to the retry-count box.
        /// </summary>
        private void TextBoxKeyPress(object sender, KeyPressEventArgs keyPressEventArguments)
        {
            if (!(char.IsNumber(keyPressEventArguments.KeyChar) || keyPressEventArguments.KeyChar == 0x08))
            {
                keyPressEventArguments.Handled = true;
            }
        }

        /// <summary>
        /// Runs when a text field loses focus and replaces its text with the result of
        /// `ValidateInput` for the range 0 to 255. The event is never cancelled, so focus always
        /// moves on.
        /// </summary>
        private void InputValueValidating(object sender, System.ComponentModel.CancelEventArgs cancelEventArguments)
        {
            if (sender == null)
            {
                return;
            }

            TextBox tbx = (TextBox)sender;
            string currentText = tbx.Text;
            tbx.Text = PasswordInputValidation.ValidateInput(currentText, 0, 255);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // `components` stays null unless something assigns it, so the check avoids a null
            // dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpUpdateSettings = new LordeMex.ZentevikGroupBox();
            this.tlpBaseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.tbAccessLevel = new LordeMex.ZentevikTextBox();
            this.tlpPassword = new System.Windows.Forms.TableLayoutPanel();
            this.tbPassword6 = new LordeMex.ZentevikTextBox();
            this.tbPassword0 = new LordeMex.ZentevikTextBox();
            this.tbPassword5 = new LordeMex.ZentevikTextBox();
            this.tbPassword1 = new LordeMex.ZentevikTextBox();
            this.tbPassword4 = new LordeMex.ZentevikTextBox();
            this.tbPassword2 = new LordeMex.ZentevikTextBox();
            this.tbPassword3 = new LordeMex.ZentevikTextBox();
            this.lblAccessLevel = new LordeMex.ZentevikLabel();
            this.lblPassword = new LordeMex.ZentevikLabel();
            this.lblNumberOfAttempts = new LordeMex.ZentevikLabel();
            this.nudNumberOfAttempts = new LordeMex.ZentevikNumericUpDown();
            this.grpUpdateSettings.SuspendLayout();
            this.tlpBaseLayout.SuspendLayout();
            this.tlpPassword.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfAttempts)).BeginInit();
            this.SuspendLayout();
            // 
            // grpUpdateSettings
            // 
            this.grpUpdateSettings.Controls.Add(this.tlpBaseLayout);
            this.grpUpdateSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpUpdateSettings.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.grpUpdateSettings.Location = new System.Drawing.Point(0, 0);
            this.grpUpdateSettings.Name = "grpUpdateSettings";
            this.grpUpdateSettings.Size = new System.Drawing.Size(888, 616);
            this.grpUpdateSettings.TabIndex = 1;
            this.grpUpdateSettings.TabStop = false;
            this.grpUpdateSettings.Text = "Update settings";
            this.grpUpdateSettings.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            // 
            // tlpBaseLayout
            // 
            this.tlpBaseLayout.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tlpBaseLayout.ColumnCount = 4;
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 135F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 288F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBaseLayout.Controls.Add(this.tbAccessLevel, 2, 3);
            this.tlpBaseLayout.Controls.Add(this.tlpPassword, 2, 2);
            this.tlpBaseLayout.Controls.Add(this.lblAccessLevel, 1, 3);
            this.tlpBaseLayout.Controls.Add(this.lblPassword, 1, 2);
            this.tlpBaseLayout.Controls.Add(this.lblNumberOfAttempts, 1, 6);
            this.tlpBaseLayout.Controls.Add(this.nudNumberOfAttempts, 2, 6);
            this.tlpBaseLayout.Location = new System.Drawing.Point(150, 158);
            this.tlpBaseLayout.Name = "tlpBaseLayout";
            this.tlpBaseLayout.RowCount = 8;
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.Size = new System.Drawing.Size(506, 224);
            this.tlpBaseLayout.TabIndex = 0;
            // 
            // tbAccessLevel
            // 
            this.tbAccessLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbAccessLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbAccessLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAccessLevel.Enabled = false;
            this.tbAccessLevel.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbAccessLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbAccessLevel.Location = new System.Drawing.Point(182, 97);
            this.tbAccessLevel.Margin = new System.Windows.Forms.Padding(6);
            this.tbAccessLevel.MaxLength = 3;
            this.tbAccessLevel.Name = "tbAccessLevel";
            this.tbAccessLevel.PasswordChar = '*';
            this.tbAccessLevel.Size = new System.Drawing.Size(30, 20);
            this.tbAccessLevel.TabIndex = 9;
            this.tbAccessLevel.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbAccessLevel.KeyPress += this.TextBoxKeyPress;
            this.tbAccessLevel.Validating += this.InputValueValidating;
            // 
            // tlpPassword
            // 
            this.tlpPassword.ColumnCount = 7;
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
            this.tlpPassword.Controls.Add(this.tbPassword6, 6, 0);
            this.tlpPassword.Controls.Add(this.tbPassword0, 0, 0);
            this.tlpPassword.Controls.Add(this.tbPassword5, 5, 0);
            this.tlpPassword.Controls.Add(this.tbPassword1, 1, 0);
            this.tlpPassword.Controls.Add(this.tbPassword4, 4, 0);
            this.tlpPassword.Controls.Add(this.tbPassword2, 2, 0);
            this.tlpPassword.Controls.Add(this.tbPassword3, 3, 0);
            this.tlpPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpPassword.Location = new System.Drawing.Point(179, 53);
            this.tlpPassword.Name = "tlpPassword";
            this.tlpPassword.RowCount = 1;
            this.tlpPassword.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpPassword.Size = new System.Drawing.Size(282, 32);
            this.tlpPassword.TabIndex = 1;
            // 
            // tbPassword6
            // 
            this.tbPassword6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword6.Enabled = false;
            this.tbPassword6.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword6.Location = new System.Drawing.Point(243, 6);
            this.tbPassword6.MaxLength = 3;
            this.tbPassword6.Name = "tbPassword6";
            this.tbPassword6.PasswordChar = '*';
            this.tbPassword6.Size = new System.Drawing.Size(30, 20);
            this.tbPassword6.TabIndex = 14;
            this.tbPassword6.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword6.KeyPress += this.TextBoxKeyPress;
            this.tbPassword6.Validating += this.InputValueValidating;
            // 
            // tbPassword0
            // 
            this.tbPassword0.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword0.Enabled = false;
            this.tbPassword0.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword0.Location = new System.Drawing.Point(3, 6);
            this.tbPassword0.MaxLength = 3;
            this.tbPassword0.Name = "tbPassword0";
            this.tbPassword0.PasswordChar = '*';
            this.tbPassword0.Size = new System.Drawing.Size(30, 20);
            this.tbPassword0.TabIndex = 8;
            this.tbPassword0.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword0.KeyPress += this.TextBoxKeyPress;
            this.tbPassword0.Validating += this.InputValueValidating;
            // 
            // tbPassword5
            // 
            this.tbPassword5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword5.Enabled = false;
            this.tbPassword5.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword5.Location = new System.Drawing.Point(203, 6);
            this.tbPassword5.MaxLength = 3;
            this.tbPassword5.Name = "tbPassword5";
            this.tbPassword5.PasswordChar = '*';
            this.tbPassword5.Size = new System.Drawing.Size(30, 20);
            this.tbPassword5.TabIndex = 13;
            this.tbPassword5.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword5.KeyPress += this.TextBoxKeyPress;
            this.tbPassword5.Validating += this.InputValueValidating;
            // 
            // tbPassword1
            // 
            this.tbPassword1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword1.Enabled = false;
            this.tbPassword1.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword1.Location = new System.Drawing.Point(43, 6);
            this.tbPassword1.MaxLength = 3;
            this.tbPassword1.Name = "tbPassword1";
            this.tbPassword1.PasswordChar = '*';
            this.tbPassword1.Size = new System.Drawing.Size(30, 20);
            this.tbPassword1.TabIndex = 9;
            this.tbPassword1.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword1.KeyPress += this.TextBoxKeyPress;
            this.tbPassword1.Validating += this.InputValueValidating;
            // 
            // tbPassword4
            // 
            this.tbPassword4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword4.Enabled = false;
            this.tbPassword4.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword4.Location = new System.Drawing.Point(163, 6);
            this.tbPassword4.MaxLength = 3;
            this.tbPassword4.Name = "tbPassword4";
            this.tbPassword4.PasswordChar = '*';
            this.tbPassword4.Size = new System.Drawing.Size(30, 20);
            this.tbPassword4.TabIndex = 12;
            this.tbPassword4.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword4.KeyPress += this.TextBoxKeyPress;
            this.tbPassword4.Validating += this.InputValueValidating;
            // 
            // tbPassword2
            // 
            this.tbPassword2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword2.Enabled = false;
            this.tbPassword2.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword2.Location = new System.Drawing.Point(83, 6);
            this.tbPassword2.MaxLength = 3;
            this.tbPassword2.Name = "tbPassword2";
            this.tbPassword2.PasswordChar = '*';
            this.tbPassword2.Size = new System.Drawing.Size(30, 20);
            this.tbPassword2.TabIndex = 10;
            this.tbPassword2.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword2.KeyPress += this.TextBoxKeyPress;
            this.tbPassword2.Validating += this.InputValueValidating;
            // 
            // tbPassword3
            // 
            this.tbPassword3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbPassword3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tbPassword3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbPassword3.Enabled = false;
            this.tbPassword3.Font = new System.Drawing.Font("Verdana", 8F);
            this.tbPassword3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.tbPassword3.Location = new System.Drawing.Point(123, 6);
            this.tbPassword3.MaxLength = 3;
            this.tbPassword3.Name = "tbPassword3";
            this.tbPassword3.PasswordChar = '*';
            this.tbPassword3.Size = new System.Drawing.Size(30, 20);
            this.tbPassword3.TabIndex = 11;
            this.tbPassword3.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.tbPassword3.KeyPress += this.TextBoxKeyPress;
            this.tbPassword3.Validating += this.InputValueValidating;
            // 
            // lblAccessLevel
            // 
            this.lblAccessLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblAccessLevel.AutoSize = true;
            this.lblAccessLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblAccessLevel.Enabled = false;
            this.lblAccessLevel.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblAccessLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblAccessLevel.Location = new System.Drawing.Point(44, 100);
            this.lblAccessLevel.Name = "lblAccessLevel";
            this.lblAccessLevel.Size = new System.Drawing.Size(129, 13);
            this.lblAccessLevel.TabIndex = 4;
            this.lblAccessLevel.Text = "Access level:";
            this.lblAccessLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPassword
            // 
            this.lblPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPassword.AutoSize = true;
            this.lblPassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblPassword.Enabled = false;
            this.lblPassword.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblPassword.Location = new System.Drawing.Point(44, 62);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(129, 13);
            this.lblPassword.TabIndex = 3;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNumberOfAttempts
            // 
            this.lblNumberOfAttempts.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNumberOfAttempts.AutoSize = true;
            this.lblNumberOfAttempts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblNumberOfAttempts.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblNumberOfAttempts.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblNumberOfAttempts.Location = new System.Drawing.Point(44, 178);
            this.lblNumberOfAttempts.Name = "lblNumberOfAttempts";
            this.lblNumberOfAttempts.Size = new System.Drawing.Size(126, 13);
            this.lblNumberOfAttempts.TabIndex = 11;
            this.lblNumberOfAttempts.Text = "Number of attempts:";
            this.lblNumberOfAttempts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudNumberOfAttempts
            // 
            this.nudNumberOfAttempts.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.nudNumberOfAttempts.BackColor = System.Drawing.Color.White;
            this.nudNumberOfAttempts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.nudNumberOfAttempts.Location = new System.Drawing.Point(179, 174);
            this.nudNumberOfAttempts.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
            this.nudNumberOfAttempts.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudNumberOfAttempts.Name = "nudNumberOfAttempts";
            this.nudNumberOfAttempts.Size = new System.Drawing.Size(120, 20);
            this.nudNumberOfAttempts.TabIndex = 12;
            this.nudNumberOfAttempts.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudNumberOfAttempts.WidgetStatus = LordeMex.BorderStatus.Mandatory;
            this.nudNumberOfAttempts.KeyPress += this.TextBoxKeyPress;
            // 
            // UpdateSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grpUpdateSettings);
            this.Name = "UpdateSettingsControl";
            this.Size = new System.Drawing.Size(888, 616);
            this.grpUpdateSettings.ResumeLayout(false);
            this.tlpBaseLayout.ResumeLayout(false);
            this.tlpBaseLayout.PerformLayout();
            this.tlpPassword.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumberOfAttempts)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpBaseLayout;
        private LordeMex.ZentevikGroupBox grpUpdateSettings;
        private LordeMex.ZentevikLabel lblPassword;
        private LordeMex.ZentevikLabel lblAccessLevel;
        private LordeMex.ZentevikTextBox tbPassword6;
        private LordeMex.ZentevikTextBox tbPassword5;
        private LordeMex.ZentevikTextBox tbPassword4;
        private LordeMex.ZentevikTextBox tbPassword3;
        private LordeMex.ZentevikTextBox tbPassword2;
        private LordeMex.ZentevikTextBox tbPassword1;
        private LordeMex.ZentevikTextBox tbPassword0;
        private System.Windows.Forms.TableLayoutPanel tlpPassword;
        private LordeMex.ZentevikTextBox tbAccessLevel;
        private LordeMex.ZentevikLabel lblNumberOfAttempts;
        private LordeMex.ZentevikNumericUpDown nudNumberOfAttempts;
        private System.ComponentModel.IContainer components = null;
    }
}
