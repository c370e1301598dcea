using System;
using System.Windows.Forms;
using ComponentCloud;
using Logging;
using LordeMex;
using MultiOne.Forms.UserPreferences.PreferencesViewModels;
using MultiOne.Forms.UserPreferences.PreferencesViews;
using MultiOne.Privileges;

namespace MultiOne.Forms.UserPreferences
{
    /// <summary>
    /// Hosts the preference views in tabs. OK copies every view model back to the preferences and
    /// saves them; a changed proxy is also handed to the licence library. Cancel keeps the stored values.
    /// </summary>
    internal class PreferencesForm : Form
    {
        private readonly PreferencesManager _preferences;
        private readonly PrivilegesController _privilegesController;
        private readonly GeneralPreferencesViewModel _general;
        private readonly DaliPreferencesViewModel _dali;
        private readonly UpdatesPreferencesViewModel _updates;
        private readonly ProxyPreferencesViewModel _proxy;
        private readonly ZentevikCheckBox _cbShowModeSelector, _cbScanAutomatically, _cbWriteAndVerify,
            _cbSoundRead, _cbSoundWrite, _cbPreventSleep, _cbStartMaximized, _cbSaveDaliConfiguration;
        private readonly ZentevikComboBox _cbScanMethod;

        internal PreferencesForm(PreferencesManager preferences, Cpp.Cpp cpp, IComponentCloud componentCloud, ILogging logger, PrivilegesController privilegesController)
        {
            _preferences = preferences;
            _privilegesController = privilegesController;
            _general = new GeneralPreferencesViewModel(preferences.Preferences);
            _dali = new DaliPreferencesViewModel(preferences.Preferences);
            _updates = new UpdatesPreferencesViewModel(preferences.Preferences);
            _proxy = new ProxyPreferencesViewModel(preferences.Preferences, cpp, componentCloud, logger);

            Text = "Preferences";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(420, 300);

            var tabs = new ZentevikTabControl { Location = new System.Drawing.Point(6, 6), Size = new System.Drawing.Size(408, 250) };
            var general = new TabPage("General");
            _cbShowModeSelector = AddCheckBox(general, 0, "Show mode selector at startup", _general.ShowModeSelector);
            _cbScanAutomatically = AddCheckBox(general, 1, "Scan automatically", _general.ScanAutomatically);
            _cbWriteAndVerify = AddCheckBox(general, 2, "Write and verify", _general.WriteAndVerify);
            _cbSoundRead = AddCheckBox(general, 3, "Play sound after features are read", _general.PlaySoundAfterFeatureRead);
            _cbSoundWrite = AddCheckBox(general, 4, "Play sound after features are written", _general.PlaySoundAfterFeatureWritten);
            _cbPreventSleep = AddCheckBox(general, 5, "Prevent sleep mode", _general.PreventSleepMode);
            _cbStartMaximized = AddCheckBox(general, 6, "Start maximized", _general.StartMaximized);
            var reEnable = new ZentevikButton { Text = "Re-enable warnings", Location = new System.Drawing.Point(10, 190), Size = new System.Drawing.Size(140, 23) };
            reEnable.Click += (sender, e) => _general.ReEnableWarnings();
            general.Controls.Add(reEnable);
            tabs.TabPages.Add(general);

            var dali = new TabPage("DALI");
            dali.Controls.Add(new ZentevikLabel { Text = "Scan method", Location = new System.Drawing.Point(10, 13), AutoSize = true });
            _cbScanMethod = new ZentevikComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(120, 10), Size = new System.Drawing.Size(200, 21) };
            _cbScanMethod.DataSource = Enum.GetValues(typeof(ScanMethod));
            dali.Controls.Add(_cbScanMethod);
            _cbSaveDaliConfiguration = AddCheckBox(dali, 1, "Save DALI configuration", _dali.SaveDaliConfiguration);
            tabs.TabPages.Add(dali);

            tabs.TabPages.Add(HostView("Updates", new UpdatesPreferencesView(_updates)));
            tabs.TabPages.Add(HostView("Proxy", new ProxyPreferencesView(_proxy)));
            tabs.TabPages.Add(HostView("EcoFactoryLink", new EcoFactoryLinkPreferencesView(new EcoFactorylinkPreferencesViewModel(preferences, componentCloud))));
            Controls.Add(tabs);

            var okButton = new ZentevikButton { Text = "OK", Location = new System.Drawing.Point(258, 266), Size = new System.Drawing.Size(75, 23) };
            okButton.Click += OkButtonClick;
            var cancelButton = new ZentevikButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(339, 266), Size = new System.Drawing.Size(75, 23) };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            CancelButton = cancelButton;

            // The combo box takes its selection only once its items are bound.
            Load += (sender, e) => _cbScanMethod.SelectedItem = _dali.ScanMethod;
        }

        private static ZentevikCheckBox AddCheckBox(TabPage page, int row, string text, bool value)
        {
            var checkBox = new ZentevikCheckBox { LabelText = text, Checked = value, Location = new System.Drawing.Point(10, 10 + row * 25), Size = new System.Drawing.Size(380, 20) };
            page.Controls.Add(checkBox);
            return checkBox;
        }

        private static TabPage HostView(string title, Control view)
        {
            var page = new TabPage(title);
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            return page;
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // Invalid proxy input keeps the dialog open, and nothing is saved.
            if (!_proxy.ProxyTabValid() && _proxy.ProxyControlVisited)
            {
                ZentevikMessageBox.Show(this, PreferencesFormStrings.ProxyTabInvalidInput, Text, MessageBoxButtons.OK);
                return;
            }

            _general.ShowModeSelector = _cbShowModeSelector.Checked;
            _general.ScanAutomatically = _cbScanAutomatically.Checked;
            _general.WriteAndVerify = _cbWriteAndVerify.Checked;
            _general.PlaySoundAfterFeatureRead = _cbSoundRead.Checked;
            _general.PlaySoundAfterFeatureWritten = _cbSoundWrite.Checked;
            _general.PreventSleepMode = _cbPreventSleep.Checked;
            _general.StartMaximized = _cbStartMaximized.Checked;
            _dali.ScanMethod = (ScanMethod)_cbScanMethod.SelectedItem;
            _dali.SaveDaliConfiguration = _cbSaveDaliConfiguration.Checked;

            _general.SaveValueToPreferences();
            _dali.SaveValueToPreferences();
            _updates.SaveValueToPreferences();
            _proxy.SaveValueToPreferences();

            Preferences preferences = _preferences.Preferences;
            if (preferences.ProxyChanged)
            {
                _privilegesController.UpdateProxy(preferences.ProxyEnabled ? $"{preferences.ProxyAddress}:{preferences.ProxyPort}" : string.Empty);
            }

            _preferences.SavePreferences();
            DialogResult = DialogResult.OK;
        }
    }
}
