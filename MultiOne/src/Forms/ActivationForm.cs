using System;
using System.Windows.Forms;
using Logging;
using LordeMex;
using MultiOne.Privileges;

namespace MultiOne.Forms
{
    /// <summary>
    /// Shows the licence state as the licence library reports it and lets the user set the proxy
    /// the library uses or ask it to check the licence again. It grants nothing: the callers read
    /// <see cref="PrivilegesController.Privileges"/> after the dialog closes.
    /// </summary>
    internal class ActivationForm : Form
    {
        private readonly PrivilegesController _privilegesController;
        private readonly Preferences _preferences;
        private readonly ILogging _logger;
        private readonly TextBox _tbDetails;

        internal ActivationForm(PrivilegesController privilegesController, bool atStartup, Preferences preferences, ILogging logger)
        {
            _privilegesController = privilegesController;
            _preferences = preferences;
            _logger = logger;

            Text = "Activation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = atStartup ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 240);

            _tbDetails = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(376, 180) };
            Controls.Add(_tbDetails);

            var proxyButton = new ZentevikButton { Text = "Proxy...", Location = new System.Drawing.Point(12, 205), Size = new System.Drawing.Size(75, 23) };
            proxyButton.Click += ProxyButtonClick;
            var checkButton = new ZentevikButton { Text = "Check", Location = new System.Drawing.Point(232, 205), Size = new System.Drawing.Size(75, 23) };
            checkButton.Click += CheckButtonClick;
            var closeButton = new ZentevikButton { Text = atStartup ? "Exit" : "Close", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(313, 205), Size = new System.Drawing.Size(75, 23) };
            Controls.Add(proxyButton);
            Controls.Add(checkButton);
            Controls.Add(closeButton);
            CancelButton = closeButton;

            ShowLicenceState();
        }

        private void ShowLicenceState()
        {
            var privileges = _privilegesController.Privileges;
            _tbDetails.Clear();
            _tbDetails.AppendText((privileges.IsActivated ? "Activated" : "Not activated") + Environment.NewLine);
            foreach (var detail in privileges.GetDisplayableLicenseDetails())
            {
                _tbDetails.AppendText($"{detail.Key}: {detail.Value}{Environment.NewLine}");
            }
        }

        private void CheckButtonClick(object sender, EventArgs e)
        {
            var result = _privilegesController.Privileges.IsLicenseGenuine(true);
            _logger.Info($"Licence check: {result}");
            ShowLicenceState();
        }

        private void ProxyButtonClick(object sender, EventArgs e)
        {
            using (var proxySettings = new ActivationFormProxySettings(_preferences, _logger))
            {
                proxySettings.ShowDialog(this);
            }

            // The licence library reaches its server through the proxy kept in the preferences.
            _privilegesController.UpdateProxy(_preferences.ProxyEnabled ? $"{_preferences.ProxyAddress}:{_preferences.ProxyPort}" : string.Empty);
        }
    }
}
