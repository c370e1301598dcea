/*
 * Stores DALI 202 emergency settings by sending each value as the data byte of its command to the
 * selected node, or to each device of a selected user-defined group. The settings are the prolong
 * time, the function and duration test intervals, the test delay high and low values, and the test
 * execution timeout. Every store is deferred 200 ms on a one-shot timer, and a value equal to the
 * last one sent for the same command is skipped. Requests from the commander view model arrive
 * through CommandSentFromCommander, which copies their values into the matching properties, raises
 * the matching events and clears the skip memory.
 */
namespace MultiOne.Forms.Commands.CommandsViewModel
{
    using CommLayer;
    using CommLayerInterface;
    using DeviceLayerInterface;
    using MultiOne.Forms.Network;
    using NetworkLayout;
    using System;
    using System.Threading;

    internal class CommandsDali202ConfigurationViewModel : CommandsBaseViewModel
    {
        private DaliCommands _commands;
        /// <summary>
        /// Holds the most recently created one-shot timer; each new store replaces the reference,
        /// and earlier timers still fire.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Starts at -1, which no stored value from 0 upward matches, so the first store is always
        /// sent; it is reset to -1 whenever the commander sends a request.
        /// </summary>
        private int _lastSentData;
        private int _lastSentCommand;

        internal CommandsDali202ConfigurationViewModel(
            IDeviceLayer deviceLayer,
            ICommunicationManager communicationManager,
            Preferences preferences,
            CommandsCommanderViewModel commanderViewModel)
            : base(deviceLayer, communicationManager, preferences)

        {
            InitCommandList();

            commanderViewModel.DataChangedHandled += CommandSentFromCommander;

            _lastSentData = -1;
        }

        internal event EventHandler ProlongTimeValueChanged;

        internal event EventHandler FunctionTestIntervalValueChanged;

        internal event EventHandler DurationTestIntervalValueChanged;

        internal event EventHandler TestDelayTimeHighValueChanged;

        internal event EventHandler TestDelayTimeLowValueChanged;

        internal event EventHandler TestExecTimeoutValueChanged;

        internal int ProlongTime { get; set; }

        internal int FunctionTestInterval { get; set; }

        internal int DurationTestInterval { get; set; }

        internal int TestDelayTimeHigh { get; set; }

        internal int TestDelayTimeLow { get; set; }

        internal int TestExecTimeout { get; set; }

        internal void InitCommandList()
        {
            if (GetPreferences.SelectedProtocol == CommType.Dali)
            {
                _commands = (DaliCommands)CommunicationManager.GetCommands(GetPreferences.SelectedProtocol);
            }
        }

        /// <summary>
        /// The lambda reads ProlongTime when the timer fires, not now, so a value changed within
        /// the 200 ms is the one that gets sent.
        /// </summary>
        internal void StoreProlongTime()
        {
            SendDelayedCommand(() => SendCommandsToNode(
                _commands.ProlongTime, ProlongTime));
        }

        internal void StoreFunctionTestInterval()
        {
            SendDelayedCommand(() => SendCommandsToNode(
                _commands.FunctionTestInterval, FunctionTestInterval));
        }

        internal void StoreDurationTestInterval()
        {
            SendDelayedCommand(() => SendCommandsToNode(
                _commands.DurationTestInterval, DurationTestInterval));
        }

        internal void StoreTestDelayTimeHigh()
        {
            SendDelayedCommand(() => SendCommandsToNode(
                _commands.TestDelayTimeHigh, TestDelayTimeHigh));
        }

        internal void StoreTestDelayTimeLow()
        {
            SendDelayedCommand(() => SendCommandsToNode(
                _commands.TestDelayTimeLow, TestDelayTimeLow));
        }

        internal void StoreTestExecutionTimeout()
        {
            SendDelayedCommand(() => SendCommandsToNode(
                _commands.TestExecTimeout, TestExecTimeout));
        }

        protected override void DataChangedFromBase(CommunicationMessage message, int value)
        {
        }

        private void SendDelayedCommand(Action action)
        {
            Timer timer = null;
            // A due time of 200 ms with an infinite period makes the timer fire once on a
            // thread-pool thread; the callback runs the action and then disposes its own timer,
            // which it reaches through the captured variable.
            timer = new Timer((obj) =>
            {
                action();
                timer.Dispose();
            }, null, 200, Timeout.Infinite);
            _timer = timer;
        }

        private void SendCommandsToNode(int command, int cmdData)
        {
            // A value equal to the last one sent for the same command is dropped. Storing 5 as
            // the prolong time and then 5 as the function test interval sends both.
            if (_lastSentData != cmdData || _lastSentCommand != command)
            {
                _lastSentData = cmdData;
                _lastSentCommand = command;

                // In an unchecked context the cast keeps only the low 8 bits, so 300 becomes 44,
                // while the skip check above compares the full int.
                var data = (byte)cmdData;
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

        /// <summary>
        /// Handler for the commander view model's DataChangedHandled; each block compares the first
        /// command byte with one setting's command and takes the message's integer value.
        /// </summary>
        private void CommandSentFromCommander(object sender, CommunicationDataEventArgs e)
        {
            if (e.Message.Type == MessageType.Request)
            {
                // Clearing the last sent data means the next store is sent even if it repeats the
                // previous value.
                _lastSentData = -1;
                // A property is updated only when its event has a subscriber, so with no listener
                // the commander's value is not copied.
                if (e.Message.Cmd[0] == _commands.ProlongTime
                    && ProlongTimeValueChanged != null)
                {
                    ProlongTime = e.Value;
                    ProlongTimeValueChanged(this, new EventArgs());
                }

                if (e.Message.Cmd[0] == _commands.FunctionTestInterval
                    && FunctionTestIntervalValueChanged != null)
                {
                    FunctionTestInterval = e.Value;
                    FunctionTestIntervalValueChanged(this, new EventArgs());
                }

                if (e.Message.Cmd[0] == _commands.DurationTestInterval
                    && DurationTestIntervalValueChanged != null)
                {
                    DurationTestInterval = e.Value;
                    DurationTestIntervalValueChanged(this, new EventArgs());
                }

                if (e.Message.Cmd[0] == _commands.TestDelayTimeHigh
                    && TestDelayTimeHighValueChanged != null)
                {
                    TestDelayTimeHigh = e.Value;
                    TestDelayTimeHighValueChanged(this, new EventArgs());
                }

                if (e.Message.Cmd[0] == _commands.TestDelayTimeLow
                    && TestDelayTimeLowValueChanged != null)
                {
                    TestDelayTimeLow = e.Value;
                    TestDelayTimeLowValueChanged(this, new EventArgs());
                }

                if (e.Message.Cmd[0] == _commands.TestExecTimeout
                    && TestExecTimeoutValueChanged != null)
                {
                    TestExecTimeout = e.Value;
                    TestExecTimeoutValueChanged(this, new EventArgs());
                }
            }
        }
    }
}
