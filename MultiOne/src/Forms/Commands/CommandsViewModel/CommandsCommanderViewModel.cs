/*
 * View model for the command panel. It loads the protocol's command table, exposes the distinct
 * CMD_TYPE values with "All" first, and offers a binding source of ID and display-name pairs. The
 * user can send one selected command with a decimal data byte. FilterCommands rebuilds the binding
 * source for a single type or for all types and raises CommandsFiltered. Responses are surfaced
 * only after SendCommand: the _commanderAction flag lets DataChangedFromBase record the result and
 * raise DataChangedHandled, then clears the flag.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MultiOne.Utilities;

namespace MultiOne.Forms.Commands.CommandsViewModel
{
    internal class CommandsCommanderViewModel : CommandsBaseViewModel
    {
        internal event EventHandler<CommunicationDataEventArgs> DataChangedHandled;

        internal event EventHandler CommandsListInitialized;

        internal event EventHandler CommandsFiltered;

        private const string ALL_COMMAND = "All";
        /// <summary>
        /// Set by SendCommand and cleared by the first response handled, so other responses are
        /// ignored by this view model.
        /// </summary>
        private bool _commanderAction;
        private CommLayerInterface.Commands _commands;

        internal CommandsCommanderViewModel(IDeviceLayer deviceLayer, ICommunicationManager communicationManager, Preferences preferences)
            : base(deviceLayer, communicationManager, preferences)
        {
            InitCommandList();
        }

        public BindingSource CommandsBindingSource { get; private set; }

        public int DataChangedValue { get; set; }

        public bool DataChangedSuccess { get; private set; }

        public string DataChangedMessageResult { get; private set; }

        public List<string> Types { get; private set; }

        public int CmdType { get; set; }

        /// <summary>
        /// Falls back to "All" when Types is null or CmdType is out of range; with Types {All, X}
        /// and CmdType 5 the result is "All".
        /// </summary>
        public string SelectedCmdTypeText => (Types?.ElementAtOrDefault(CmdType) != null) ? Types[CmdType] : ALL_COMMAND;

        public int CmdCommands { get; set; }

        internal void SendCommand(string commandData, int selectedCommand)
        {
            var data = commandData;
            // Empty text sends 0. Otherwise the text is parsed as an Int32 in the current culture
            // and cut to its low byte, so "300" becomes 44; text that is not a number makes
            // Convert throw.
            var d = data.Length > 0 ? (byte)Convert.ToInt32(data, System.Globalization.CultureInfo.CurrentCulture) : (byte)0;
            _commanderAction = true;
            var c = selectedCommand;
            // For a group selection every device answers, but only the first answer is reported
            // through DataChangedHandled, because that first answer clears _commanderAction.
            SendCommandWithSubscribe(c, d);
        }

        internal void FilterCommands(string selectedCommandsGroup)
        {
            if (selectedCommandsGroup == ALL_COMMAND)
            {
                // A new BindingSource replaces the old one rather than updating it, so views must
                // rebind to CommandsBindingSource when CommandsFiltered is raised.
                var newCmds = _commands.CommandsTable.AsEnumerable().Select(c => new { ID = c.Field<int>("CMD_ID"), Name = GuiUtility.GetDisplayableNameDaliCommand(c.Field<string>("CMD_NAME"), c.Field<int>("CMD_DALI_ED"))}).ToList();
                CommandsBindingSource = new BindingSource(newCmds, null);
                CommandsFiltered?.Invoke(this, new EventArgs());
            }
            else
            {
                var cmdType = selectedCommandsGroup;
                // Keeps only rows whose CMD_TYPE exactly equals the selected group text.
                var newCmds = _commands.CommandsTable.AsEnumerable().Where(c => c.Field<string>("CMD_TYPE") == cmdType).Select(c => new {ID = c.Field<int>("CMD_ID"), Name = GuiUtility.GetDisplayableNameDaliCommand(c.Field<string>("CMD_NAME"), c.Field<int>("CMD_DALI_ED"))}).ToList();
                CommandsBindingSource = new BindingSource(newCmds, null);
                CommandsFiltered?.Invoke(this, new EventArgs());
            }
        }

        internal void InitCommandList()
        {
            _commands = null;
            _commands = CommunicationManager.GetCommands(GetPreferences.SelectedProtocol);
            // With an empty table the method returns early: Types and CommandsBindingSource keep
            // their previous values (null on the first call), and CommandsListInitialized is not
            // raised.
            if (_commands.CommandsTable.Rows.Count == 0)
            {
                return;
            }

            // GroupBy yields each CMD_TYPE once, in the order it first appears in the table.
            var grouped = _commands.CommandsTable.AsEnumerable().GroupBy(c => c.Field<string>("CMD_TYPE")).Select(g => g.Key);
            var groupedList = grouped.ToList();
            // "All" is placed at index 0, so CmdType 0 selects the unfiltered list.
            groupedList.Insert(0, ALL_COMMAND);
            Types = groupedList;
            var newCmds = _commands.CommandsTable.AsEnumerable().Select(c => new { ID = c.Field<int>("CMD_ID"), Name = GuiUtility.GetDisplayableNameDaliCommand(c.Field<string>("CMD_NAME"), c.Field<int>("CMD_DALI_ED")) }).ToList();
            CommandsBindingSource = new BindingSource(newCmds, null);
            CommandsListInitialized?.Invoke(this, new EventArgs());
        }

        protected override void DataChangedFromBase(CommunicationMessage message, int value)
        {
            if (_commanderAction)
            {
                DataChangedMessageResult = message.Result.ToString();
                // Only Ok counts as success; any other result is kept as its text in
                // DataChangedMessageResult.
                DataChangedSuccess = message.Result == Result.Ok;
                DataChangedValue = value;
                _commanderAction = false;
                DataChangedHandled?.Invoke(this, new CommunicationDataEventArgs(message, value));
            }
        }
    }

    /// <summary>
    /// Carries a caption and a text for an error message.
    /// </summary>
    class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string caption, string text)
        {
            Text = text;
            Caption = caption;
        }

        internal string Caption { get; set; }
        internal string Text { get; set; }
    }

    /// <summary>
    /// Carries a response message and its packed integer value to handlers of DataChangedHandled.
    /// </summary>
    class CommunicationDataEventArgs : EventArgs
    {
        internal CommunicationDataEventArgs(CommLayerInterface.CommunicationMessage message, int value)
        {
            Message = message;
            Value = value;
        }

        internal CommLayerInterface.CommunicationMessage Message { get; set; }
        internal int Value { get; set; }
    }
}
