using System;
using System.Windows.Forms;
using LordeMex;

namespace MultiOne.Forms
{
    /// <summary>
    /// Lets the user pick the application mode; OK stores the mode and the "show at startup"
    /// choice in the preferences and saves them. At startup, Cancel reads "Exit" because the
    /// caller then quits.
    /// </summary>
    internal class ModeSelector : Form
    {
        private readonly PreferencesManager _preferencesManager;
        private readonly ZentevikComboBox _cbMode;
        private readonly ZentevikCheckBox _cbShowAtStartup;

        internal ModeSelector(PreferencesManager preferencesManager, string title, bool atStartup)
        {
            _preferencesManager = preferencesManager;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 110);

            Controls.Add(new ZentevikLabel { Text = "Mode", Location = new System.Drawing.Point(12, 15), AutoSize = true });
            _cbMode = new ZentevikComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(80, 12), Size = new System.Drawing.Size(208, 21) };
            _cbMode.DataSource = Enum.GetValues(typeof(MainForm.ApplicationMode));
            Controls.Add(_cbMode);

            _cbShowAtStartup = new ZentevikCheckBox { LabelText = "Show this window at startup", Location = new System.Drawing.Point(12, 45), Size = new System.Drawing.Size(276, 20) };
            Controls.Add(_cbShowAtStartup);

            var okButton = new ZentevikButton { Text = "OK", Location = new System.Drawing.Point(132, 78), Size = new System.Drawing.Size(75, 23) };
            okButton.Click += OkButtonClick;
            var cancelButton = new ZentevikButton { Text = atStartup ? "Exit" : "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(213, 78), Size = new System.Drawing.Size(75, 23) };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            Load += (sender, e) =>
            {
                _cbMode.SelectedItem = _preferencesManager.Preferences.ApplicationMode;
                _cbShowAtStartup.Checked = _preferencesManager.Preferences.ShowModeSelectorWindow;
            };
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            _preferencesManager.Preferences.ApplicationMode = (MainForm.ApplicationMode)_cbMode.SelectedItem;
            _preferencesManager.Preferences.ShowModeSelectorWindow = _cbShowAtStartup.Checked;
            _preferencesManager.SavePreferences();
            DialogResult = DialogResult.OK;
        }
    }
}
