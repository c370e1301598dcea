using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary>
    /// Asks for an OEM password as bytes: for read out protection an access level and seven
    /// password bytes, for write protection the four bytes of the OWP password. The dialog closes
    /// with OK only when every field holds a byte value.
    /// </summary>
    internal class OemPasswordForm : Form
    {
        private readonly ZentevikTextBox _tbAccessLevel;
        private readonly ZentevikTextBox[] _passwordFields;

        internal OemPasswordForm(OemPasswordType type)
        {
            bool readOut = type == OemPasswordType.ReadOutProtection;
            Text = readOut ? "OEM read out protection" : "OEM write protection";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 110);

            if (readOut)
            {
                Controls.Add(new ZentevikLabel { Text = "Access level", Location = new System.Drawing.Point(12, 15), AutoSize = true });
                _tbAccessLevel = new ZentevikTextBox { Location = new System.Drawing.Point(100, 12), Size = new System.Drawing.Size(36, 20) };
                Controls.Add(_tbAccessLevel);
            }

            Controls.Add(new ZentevikLabel { Text = "Password", Location = new System.Drawing.Point(12, 44), AutoSize = true });
            _passwordFields = new ZentevikTextBox[readOut ? 7 : 4];
            for (int i = 0; i < _passwordFields.Length; i++)
            {
                _passwordFields[i] = new ZentevikTextBox { Location = new System.Drawing.Point(100 + i * 36, 41), Size = new System.Drawing.Size(32, 20) };
                Controls.Add(_passwordFields[i]);
            }

            var okButton = new ZentevikButton { Text = "OK", Location = new System.Drawing.Point(192, 78), Size = new System.Drawing.Size(75, 23) };
            okButton.Click += OkButtonClick;
            var cancelButton = new ZentevikButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(273, 78), Size = new System.Drawing.Size(75, 23) };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The password bytes entered; null until the dialog closed with OK.
        /// </summary>
        internal byte[] Password { get; private set; }

        /// <summary>
        /// The access level entered; 0 for write protection.
        /// </summary>
        internal byte AccessLevelId { get; private set; }

        private void OkButtonClick(object sender, EventArgs e)
        {
            List<byte> accessLevel = new List<byte>();
            if (_tbAccessLevel != null && !PasswordInputValidation.TryParseStringsAsBytes(new List<string> { _tbAccessLevel.Text }, accessLevel))
            {
                ZentevikMessageBox.Show(this, Strings.CustomAccessLevelIncorrectAccessLevel);
                return;
            }

            List<byte> password = new List<byte>();
            if (!PasswordInputValidation.TryParseStringsAsBytes(_passwordFields.Select(field => field.Text).ToList(), password))
            {
                ZentevikMessageBox.Show(this, Strings.CustomAccessLevelIncorrectPassword);
                return;
            }

            AccessLevelId = accessLevel.FirstOrDefault();
            Password = password.ToArray();
            DialogResult = DialogResult.OK;
        }
    }
}
