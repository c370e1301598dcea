/*
 * Reads and writes the three DALI data transfer registers, DTR0 to DTR2. A read sends the matching
 * query command with a subscription. When a response to that command comes back,
 * DataChangedFromBase stores the returned value in the matching property and raises its change
 * event. A write sends the set command, with the value as the data byte, to the selected node or
 * to each device of a selected user-defined group.
 */
namespace MultiOne.Forms.Commands.CommandsViewModel
{
    using CommLayer;
    using CommLayerInterface;
    using DeviceLayerInterface;
    using MultiOne.Forms.Network;
    using NetworkLayout;
    using System;

    internal class CommandsDtrConfigurationViewModel : CommandsBaseViewModel
    {
        private DaliCommands _commands;

        internal CommandsDtrConfigurationViewModel(
            IDeviceLayer deviceLayer,
            ICommunicationManager communicationManager,
            Preferences preferences)
            : base(deviceLayer, communicationManager, preferences)

        {
            InitCommandList();
        }

        internal event EventHandler Dtr0DataChanged;

        internal event EventHandler Dtr1DataChanged;

        internal event EventHandler Dtr2DataChanged;

        /// <summary>
        /// Within this class it is updated only from responses and never by the set methods, so it
        /// holds the last value read back.
        /// </summary>
        internal int Dtr0Value { get; set; }

        internal int Dtr1Value { get; set; }

        internal int Dtr2Value { get; set; }

        internal void GetDtr0Value()
        {
            SendCommandWithSubscribe(_commands.GetDtr, 0);
        }

        internal void GetDtr1Value()
        {
            SendCommandWithSubscribe(_commands.GetDtr1, 0);
        }

        internal void GetDtr2Value()
        {
            SendCommandWithSubscribe(_commands.GetDtr2, 0);
        }

        /// <summary>
        /// Convert.ToByte throws OverflowException for values outside 0 to 255 before anything is
        /// sent, so 255 is the largest value accepted.
        /// </summary>
        internal void SetDtr0Value(int val)
        {
            SendCommandsToNode(_commands.SetDtr, Convert.ToByte(val));
        }

        internal void SetDtr1Value(int val)
        {
            SendCommandsToNode(_commands.SetDtr1, Convert.ToByte(val));
        }

        internal void SetDtr2Value(int val)
        {
            SendCommandsToNode(_commands.SetDtr2, Convert.ToByte(val));
        }

        /// <summary>
        /// _commands is assigned only when Dali is the preferred protocol, and every read and write
        /// depends on it.
        /// </summary>
        internal void InitCommandList()
        {
            if (GetPreferences.SelectedProtocol == CommType.Dali)
            {
                _commands = (DaliCommands)CommunicationManager.GetCommands(GetPreferences.SelectedProtocol);
            }
        }

        protected override void DataChangedFromBase(CommunicationMessage message, int value)
        {
            // Only responses count, and the first command byte picks the register; a response to
            // any other command leaves all three values unchanged.
            if (message.Type == MessageType.Response && message.Cmd[0] == _commands.GetDtr)
            {
                Dtr0Value = value;
                Dtr0DataChanged?.Invoke(this, new EventArgs());
            }
            else if (message.Type == MessageType.Response && message.Cmd[0] == _commands.GetDtr1)
            {
                Dtr1Value = value;
                Dtr1DataChanged?.Invoke(this, new EventArgs());
            }
            else if (message.Type == MessageType.Response && message.Cmd[0] == _commands.GetDtr2)
            {
                Dtr2Value = value;
                Dtr2DataChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// When a group is selected, the set command goes to each of its devices in turn, with the
        /// same data byte for all.
        /// </summary>
        private void SendCommandsToNode(int command, byte data)
        {
            var selectedNode = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;

            if (selectedNode is UserDefinedGroup)
            {
                foreach (DeviceNode node in ((UserDefinedGroup)selectedNode).Devices)
                {
                    SendCommand(node, command, data);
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

        private void QueryActualLevel()
        {
            SendCommandWithSubscribe(_commands.LightControl.QueryActualLevel, 0);
        }
    }
}
