/*
 * Turns each control-device action into a single command with a data byte of 0, sent to the node
 * currently selected in the network layout for the preferred protocol. The command codes come from
 * the protocol's command set, fetched at construction by InitCommandList. A selected user-defined
 * group is expanded so that each of its devices gets its own send. Incoming data is not handled,
 * because the override that receives messages does nothing.
 */
namespace MultiOne.Forms.Commands.CommandsViewModel
{
    using CommLayer;
    using CommLayerInterface;
    using DeviceLayerInterface;
    using MultiOne.Forms.Network;
    using NetworkLayout;

    internal class CommandsControlDeviceViewModel : CommandsBaseViewModel
    {
        private DaliCommands _commands;

        internal CommandsControlDeviceViewModel(
            IDeviceLayer deviceLayer,
            ICommunicationManager communicationManager,
            Preferences preferences)
            : base(deviceLayer, communicationManager, preferences)

        {
            InitCommandList();
        }

        /// <summary>
        /// Fills _commands only when the preferred protocol is Dali; otherwise it stays unset and
        /// the action methods below cannot look up their codes, so they need Dali selected at
        /// construction or a later call here.
        /// </summary>
        internal void InitCommandList()
        {
            if (GetPreferences.SelectedProtocol == CommType.Dali)
            {
                _commands = (DaliCommands)CommunicationManager.GetCommands(GetPreferences.SelectedProtocol);
            }
        }

        internal void Rest()
        {
            SendCommandsToNode(_commands.ControlDevice.Rest, 0);
        }

        internal void Inhibit()
        {
            SendCommandsToNode(_commands.ControlDevice.Inhibit, 0);
        }

        internal void ReLight()
        {
            SendCommandsToNode(_commands.ControlDevice.ReLight, 0);
        }

        internal void StartFunctionTest()
        {
            SendCommandsToNode(_commands.ControlDevice.StartFunctionTest, 0);
        }

        internal void StartDurationTest()
        {
            SendCommandsToNode(_commands.ControlDevice.StartDurationTest, 0);
        }

        internal void StopTest()
        {
            SendCommandsToNode(_commands.ControlDevice.StopTest, 0);
        }

        protected override void DataChangedFromBase(CommunicationMessage message, int value)
        {
        }

        private void SendCommandsToNode(int command, byte data)
        {
            var selectedNode = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;

            if (selectedNode is UserDefinedGroup)
            {
                foreach (DeviceNode node in ((UserDefinedGroup)selectedNode).Devices)
                {
                    SendCommand(node, command, data);
                }
            }
            else
            {
                SendCommand(selectedNode, command, data);
            }
        }
    }
}
