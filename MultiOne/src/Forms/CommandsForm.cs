using System;
using System.Windows.Forms;
using MultiOne.Forms.Commands.CommandsControl;
using MultiOne.Forms.Commands.CommandsView;
using MultiOne.Forms.Commands.CommandsViewModel;

namespace MultiOne.Forms
{
    /// <summary>
    /// Commands panel: the light control view above the commander, which sends any command of the
    /// selected protocol's command table to the selected node and shows its answer.
    /// </summary>
    internal class CommandsForm : ParentUserForm
    {
        private readonly CommandsCommanderViewModel _commanderViewModel;
        private readonly CommandsCommander _commander;

        internal CommandsForm(FormData formData)
            : base(formData.DeviceLayer, formData.CommManager, formData.PreferencesManager.Preferences, formData.FocusDelegate, formData.Logger)
        {
            Text = "Commands";

            var lightView = new CommandsLightView(new CommandsLightControlViewModel(_devLayer, _commManager, _preferences));
            lightView.Dock = DockStyle.Top;

            _commanderViewModel = new CommandsCommanderViewModel(_devLayer, _commManager, _preferences);
            _commander = new CommandsCommander();
            _commander.Dock = DockStyle.Fill;
            _commander.InitCommandList(_commanderViewModel.Types, _commanderViewModel.CommandsBindingSource);
            _commander.OnSelectedIndexChanged += CommanderOnSelectedIndexChanged;
            _commander.OnSendButtonClicked += CommanderOnSendButtonClicked;
            _commanderViewModel.DataChangedHandled += CommanderViewModelOnDataChangedHandled;

            Controls.Add(_commander);
            Controls.Add(lightView);
        }

        private void CommanderOnSelectedIndexChanged(object sender, EventArgs e)
        {
            _commanderViewModel.CmdType = _commander.CmdType;
            _commanderViewModel.FilterCommands(_commanderViewModel.SelectedCmdTypeText);
            _commander.SetFilteredDaliCommands(_commanderViewModel.CommandsBindingSource);
        }

        private void CommanderOnSendButtonClicked(object sender, EventArgs e)
        {
            _commanderViewModel.SendCommand(_commander.DataTextBoxText, _commander.CmdComboBoxSelectedValue);
        }

        private void CommanderViewModelOnDataChangedHandled(object sender, EventArgs e)
        {
            Utility.Threading.ExecuteAction(() => _commander.UpdateUi(_commanderViewModel.DataChangedSuccess,
                _commanderViewModel.DataChangedValue, _commanderViewModel.DataChangedMessageResult), this);
        }
    }
}
