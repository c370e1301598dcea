using System;
using System.Windows.Forms;
using CommLayer;
using CommLayerInterface;

namespace MultiOne.Forms
{
    /// <summary>
    /// Detailed logging panel: every raw message the current communication layer sends or
    /// receives, newest first, whatever the application profile.
    /// </summary>
    internal class DetailedLoggingForm : ParentUserForm
    {
        private const int MAX_LOGGING_MESSAGES = 5000;
        private readonly ListView _messagesView = new ListView();
        private ICommunicationLayer _loggedLayer;

        internal DetailedLoggingForm(FormData formData)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Detailed logging";
            _messagesView.View = View.Details;
            _messagesView.Dock = DockStyle.Fill;
            _messagesView.Columns.Add("Timestamp", 140);
            _messagesView.Columns.Add("Address", 80);
            _messagesView.Columns.Add("Type", 120);
            _messagesView.Columns.Add("Command", 80);
            _messagesView.Columns.Add("Result", 100);
            _messagesView.Columns.Add("Data", 200);
            _messagesView.ContextMenuStrip = new ContextMenuStrip();
            _messagesView.ContextMenuStrip.Items.Add(Strings.SnifferClearLogging, null, (s, e) => _messagesView.Items.Clear());
            Controls.Add(_messagesView);
            SubscribeCurrentLayer();
            _preferences.CommunicationModeChanged += PreferencesOnCommunicationModeChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (_loggedLayer != null)
                _loggedLayer.Collector.Logging -= MessageReceived;
            _preferences.CommunicationModeChanged -= PreferencesOnCommunicationModeChanged;
            base.Dispose(disposing);
        }

        private void PreferencesOnCommunicationModeChanged(object sender, EventArgs e)
        {
            SubscribeCurrentLayer();
            Utility.Threading.ExecuteAction(_messagesView.Items.Clear, this);
        }

        private void SubscribeCurrentLayer()
        {
            if (_loggedLayer != null)
                _loggedLayer.Collector.Logging -= MessageReceived;
            _loggedLayer = _commManager.GetCurrentCommunicationLayer;
            if (_loggedLayer != null)
                _loggedLayer.Collector.Logging += MessageReceived;
        }

        private void MessageReceived(CommunicationMessage message)
        {
            if (IsDisposed)
                return;
            Utility.Threading.ExecuteAction(() => AddMessage(message), this);
        }

        private void AddMessage(CommunicationMessage message)
        {
            string command = message.Cmd != null ? string.Join(",", message.Cmd) : string.Empty;
            string data = message.Data != null ? BitConverter.ToString(message.Data) : string.Empty;
            _messagesView.Items.Insert(0, new ListViewItem(new[]
            {
                message.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss.fff"), message.Node?.Address?.ToString(),
                message.Type.ToString(), command, message.Result.ToString(), data
            }));
            if (_messagesView.Items.Count > MAX_LOGGING_MESSAGES)
                _messagesView.Items.RemoveAt(_messagesView.Items.Count - 1);
        }
    }
}
