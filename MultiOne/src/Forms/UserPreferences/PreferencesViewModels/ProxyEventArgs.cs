/*
 * Carries a header, a body text and an optional callback (null when omitted) from the proxy view
 * model to the view for message and waiting dialogs.
 */
using System;

namespace MultiOne.Forms.UserPreferences.PreferencesViewModels
{
    internal class ProxyEventArgs : EventArgs
    {
        internal ProxyEventArgs(string header, string text, Action action = null)
        {
            Header = header;
            Text = text;
            Action = action;
        }

        internal string Header { get; }

        internal string Text { get; }

        internal Action Action { get; }
    }
}
