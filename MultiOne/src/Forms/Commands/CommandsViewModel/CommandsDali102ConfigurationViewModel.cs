/*
 * Sends DALI configuration commands to the selected node, or to every device of a selected
 * user-defined group. Most of these commands copy the DTR into a device setting or the actual
 * level into the DTR; reset and step up/down are also sent. After a step up or step down it
 * queries the actual level with a subscription. When an Ok response to that query comes back, it
 * raises LightLevelFromConfigurationChanged with the level, so a listener can follow the new light
 * level.
 */
namespace MultiOne.Forms.Commands.CommandsViewModel
{
    using CommLayer;
    using CommLayerInterface;
    using DeviceLayerInterface;
    using MultiOne.Forms.Network;
    using NetworkLayout;
    using System;

    internal class CommandsDali102ConfigurationViewModel : CommandsBaseViewModel
    {
        private DaliCommands _commands;

        internal CommandsDali102ConfigurationViewModel(
            IDeviceLayer deviceLayer,
            ICommunicationManager communicationManager,
            Preferences preferences)
            : base(deviceLayer, communicationManager, preferences)

        {
            InitCommandList();
        }

        /// <summary>
        /// Carries the actual level read back from the device and is raised only from
        /// DataChangedFromBase.
        /// </summary>
        internal event EventHandler<IntegerEventArgs> LightLevelFromConfigurationChanged;

        /// <summary>
        /// Leaves _commands unset unless Dali is the preferred protocol, so every command method
        /// needs Dali to be selected.
        /// </summary>
        internal void InitCommandList()
        {
            if (GetPreferences.SelectedProtocol == CommType.Dali)
            {
                _commands = (DaliCommands)CommunicationManager.GetCommands(GetPreferences.SelectedProtocol);
            }
        }

        internal void DtrToMaxLevel()
        {
            SendCommandsToNode(_commands.DtrToMaxLevel, 0);
        }

        internal void DtrToMinLevel()
        {
            SendCommandsToNode(_commands.DtrToMinLevel, 0);
        }

        internal void DtrToPowerOnLevel()
        {
            SendCommandsToNode(_commands.DtrToPowerOnLevel, 0);
        }

        internal void ActualLevelToDtr()
        {
            SendCommandsToNode(_commands.ActualLevelToDtr, 0);
        }

        internal void DtrToFadeTime()
        {
            SendCommandsToNode(_commands.DtrToFadeTime, 0);
        }

        internal void DtrToFadeRate()
        {
            SendCommandsToNode(_commands.DtrToFadeRate, 0);
        }

        internal void Reset()
        {
            SendCommandsToNode(_commands.Reset, 0);
        }

        internal void DtrToSystemFailLevel()
        {
            SendCommandsToNode(_commands.DtrToSystemFailLevel, 0);
        }

        internal void StepUp()
        {
            SendCommandsToNode(_commands.StepUp, 0);
        }

        internal void StepDown()
        {
            SendCommandsToNode(_commands.StepDown, 0);
        }

        protected override void DataChangedFromBase(CommunicationMessage message, int value)
        {
            // Only an Ok response whose first command byte is the actual-level query counts;
            // requests, failed replies and replies to other commands are ignored.
            if (message.Type == MessageType.Response
                && message.Cmd[0] == _commands.LightControl.QueryActualLevel
                && message.Result == Result.Ok)
            {
                LightLevelFromConfigurationChanged?.Invoke(this, new IntegerEventArgs(value));
            }
        }

        private void SendCommandsToNode(int command, byte data)
        {
            var selectedNode = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;

            if (selectedNode is UserDefinedGroup)
            {
                foreach (DeviceNode node in ((UserDefinedGroup)selectedNode).Devices)
                {
                    SendCommand(node, command, data);
                    // For a group, one level query follows each device's step command, so a group
                    // of three devices sends three queries.
                    if (command == _commands.StepUp || command == _commands.StepDown)
                    {
                        QueryActualLevel();
                    }
                }
            }
            else
            {
                SendCommand(selectedNode, command, data);
                if (command == _commands.StepUp || command == _commands.StepDown)
                {
                    QueryActualLevel();
                }
            }
        }

        /// <summary>
        /// Asks for the actual level with data 0 through the subscribing send instead of per node;
        /// the Ok response to this command is what raises LightLevelFromConfigurationChanged.
        /// </summary>
        private void QueryActualLevel()
        {
            SendCommandWithSubscribe(_commands.LightControl.QueryActualLevel, 0);
        }
    }
}
