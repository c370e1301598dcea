using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CommLayerInterface;

namespace MultiOne.Forms
{
    /// <summary>
    /// Query panel: lists the query commands of the selected protocol's command table, sends the
    /// chosen query to the selected node and lists each answer, newest first.
    /// </summary>
    internal class QueryForm : ParentUserForm
    {
        private readonly ComboBox _queryComboBox = new ComboBox();
        private readonly ListView _answersView = new ListView();

        internal QueryForm(FormData formData)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Query";
            _queryComboBox.Dock = DockStyle.Top;
            _queryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _queryComboBox.DisplayMember = "Value";
            _queryComboBox.ValueMember = "Key";
            _answersView.View = View.Details;
            _answersView.Dock = DockStyle.Fill;
            _answersView.Columns.Add("Query", 220);
            _answersView.Columns.Add("Result", 100);
            _answersView.Columns.Add("Answer", 100);
            Controls.Add(_answersView);
            Controls.Add(_queryComboBox);
            LoadQueries();
            _preferences.CommunicationModeChanged += PreferencesOnCommunicationModeChanged;
        }

        public override bool CanRead()
        {
            return _queryComboBox.SelectedItem != null && Status != ReadWriteStatus.Reading
                   && _commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode != null;
        }

        /// <summary>
        /// Sends the selected query; the answer arrives through the data collector.
        /// </summary>
        public override void Read()
        {
            Status = ReadWriteStatus.Reading;
            string queryName = _queryComboBox.Text;
            int cmdId = (int)_queryComboBox.SelectedValue;
            _commManager.CmdRead(_commManager.GetNetworkLayout(_preferences.SelectedProtocol).SelectedNode, new[] { cmdId },
                message => Utility.Threading.ExecuteAction(() => ShowAnswer(queryName, message), this));
        }

        protected override void Dispose(bool disposing)
        {
            _preferences.CommunicationModeChanged -= PreferencesOnCommunicationModeChanged;
            base.Dispose(disposing);
        }

        private void PreferencesOnCommunicationModeChanged(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(LoadQueries, this);
        }

        /// <summary>
        /// Query commands are the ones whose name holds QUERY, as DALI names them.
        /// </summary>
        private void LoadQueries()
        {
            DataTable commands = _commManager.GetCommands(_preferences.SelectedProtocol).CommandsTable;
            _queryComboBox.DataSource = commands.Rows.Count == 0 ? null : commands.Rows.Cast<DataRow>()
                .Where(c => ((string)c["CMD_NAME"]).IndexOf("QUERY", StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(c => new { Key = (int)c["CMD_ID"], Value = (string)c["CMD_NAME"] }).ToList();
        }

        private void ShowAnswer(string queryName, CommunicationMessage message)
        {
            string answer = message.Data != null ? BitConverter.ToString(message.Data) : string.Empty;
            _answersView.Items.Insert(0, new ListViewItem(new[] { queryName, message.Result.ToString(), answer }));
            Status = ReadWriteStatus.Idle;
            InvokeCommunicationStatusEvent(message.Result.ToString(), message.Result == Result.Ok ? ComResult.Succes : ComResult.Failed);
        }
    }
}
