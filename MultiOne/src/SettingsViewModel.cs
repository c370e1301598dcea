using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CommLayerInterface;

namespace MultiOne
{
    /// <summary>
    /// State shared by SettingsController and SettingsForm: the mode in use, the mode being
    /// chosen, its communication settings, and connection errors for the form to show.
    /// </summary>
    internal class SettingsViewModel
    {
        internal event EventHandler<ConnectionSettingsEventArgs> ConnectionError;

        internal CommunicationMode SelectedMode { get; set; }

        internal CommunicationMode ModeBeingSelected { get; set; }

        internal CommunicationSetting CommunicationSettings { get; set; }

        /// <summary>
        /// The modes offered in the settings window, in the order the protocols are set up at start.
        /// </summary>
        internal List<CommunicationMode> AvailableProtocols { get; } = new List<CommunicationMode>
        {
            CommunicationMode.DALI,
            CommunicationMode.NFC,
            CommunicationMode.ZigBee,
            CommunicationMode.ArtNet
        };

        internal void InvokeConnectionError(string message, string title, bool closeConnectionSettings)
        {
            ConnectionError?.Invoke(this, new ConnectionSettingsEventArgs(message, title, MessageBoxButtons.OK, closeConnectionSettings));
        }
    }

    internal class ConnectionSettingsEventArgs : EventArgs
    {
        internal ConnectionSettingsEventArgs(string message, string title, MessageBoxButtons buttons, bool closeConnectionSettings)
        {
            Message = message;
            Title = title;
            Buttons = buttons;
            CloseConnectionSettings = closeConnectionSettings;
        }

        internal string Message { get; }

        internal string Title { get; }

        internal MessageBoxButtons Buttons { get; }

        internal bool CloseConnectionSettings { get; }
    }
}
