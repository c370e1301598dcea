using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CapabilitiesModule;
using DeviceLayerInterface;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary>
    /// Asks for an access level number and its seven password bytes and adds the level to
    /// <see cref="AccessControl.Levels"/>; the dialog closes with OK only after the level was added.
    /// </summary>
    internal class CustomAccessLevelForm : Form
    {
        private readonly ZentevikTextBox _tbAccessLevel;
        private readonly ZentevikTextBox[] _passwordFields;

        internal CustomAccessLevelForm()
        {
            Text = "Custom access level";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(360, 110);

            Controls.Add(new ZentevikLabel { Text = "Access level", Location = new System.Drawing.Point(12, 15), AutoSize = true });
            _tbAccessLevel = new ZentevikTextBox { Location = new System.Drawing.Point(100, 12), Size = new System.Drawing.Size(36, 20) };
            Controls.Add(_tbAccessLevel);

            Controls.Add(new ZentevikLabel { Text = "Password", Location = new System.Drawing.Point(12, 44), AutoSize = true });
            _passwordFields = new ZentevikTextBox[7];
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

        private void OkButtonClick(object sender, EventArgs e)
        {
            List<byte> accessLevel = new List<byte>();
            if (!PasswordInputValidation.TryParseStringsAsBytes(new List<string> { _tbAccessLevel.Text }, accessLevel))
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

            // A level number already known cannot be added a second time.
            byte levelId = accessLevel.First();
            if (AccessControl.Levels.Any(level => level.Id == levelId))
            {
                ZentevikMessageBox.Show(this, Strings.CustomAccessLevelUsageOfBlockedAccessLevel);
                return;
            }

            AccessControl.Levels.Add(new AccessLevel(levelId, new SimpleAccessLevelPassword(password.ToArray())));
            DialogResult = DialogResult.OK;
        }
    }
}
