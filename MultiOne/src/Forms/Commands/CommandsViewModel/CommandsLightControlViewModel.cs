/*
 * Light control view model. It sends on, off, up, down, max and min to the selected node or to
 * each device of a user-defined group, and when SyncActualLevel is set it follows each command
 * with a query of the actual level. Query responses update LightLevelValue and trigger another
 * query while the level keeps changing (or reads 255), capped at 20, so a fading level can be
 * followed. Changing LightLevelValue otherwise arms a 50 ms timer that sends the value once as
 * DirectArcPower. _queryLightLevel suppresses that timer while values come from queries or from
 * the configuration view model.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using System;
using System.Timers;
using Timer = System.Timers.Timer;

namespace MultiOne.Forms.Commands.CommandsViewModel
{
    internal class CommandsLightControlViewModel : CommandsBaseViewModel, IDisposable
    {
        private const int MAX_NUMBER_OF_LEVEL_QUERIES = 20;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread pool thread; OnTimedEvent is attached
        /// when the timer is armed and detached after a send.
        /// </summary>
        private readonly Timer _lightLevelSliderTimer = new Timer(50);
        private CommLayerInterface.Commands _commands;
        private bool _queryLightLevel;
        /// <summary>
        /// Number of level queries still awaiting a response: raised per query sent, lowered per
        /// query response.
        /// </summary>
        private int _numberQueryActualLevelSend;
        /// <summary>
        /// Level from the previous query response in a chain; reset to -1 when a chain ends.
        /// </summary>
        private int _lastQueriedLevel;
        private int _onTimedValue;
        /// <summary>
        /// Set when the last command went to a group, so follow-up queries go only to the device
        /// that answered.
        /// </summary>
        private bool _sendCommandsToUserDefinedGroups;
        private int _lightLevelValue;

        internal CommandsLightControlViewModel(IDeviceLayer deviceLayer, ICommunicationManager communicationManager, Preferences preferences)
            : base(deviceLayer, communicationManager, preferences)
        {
            // -1 means nothing has been sent yet, so the first timer tick always sends.
            LastSentLevel = -1;
            SyncActualLevel = true;
            InitCommandList();
            _sendCommandsToUserDefinedGroups = false;
        }

        internal CommandsLightControlViewModel(IDeviceLayer deviceLayer, ICommunicationManager communicationManager, Preferences preferences, CommandsDali102ConfigurationViewModel commandsDali102ConfigurationViewModel) 
            : this (deviceLayer, communicationManager, preferences)
        {
            commandsDali102ConfigurationViewModel.LightLevelFromConfigurationChanged += LightLevelFromConfigurationChanged;
        }

        internal event EventHandler LightLevelDataChanged;

        internal int NumberOfLevelQueriesMade { get; private set; }

        internal int LastSentLevel { get; set; }

        internal int LightLevelValue
        {
            get
            {
                return _lightLevelValue;
            }
            set
            {
                var lightLevelData = value;
                // An unchanged value returns early and does not arm the timer.
                if (_lightLevelValue == lightLevelData)
                {
                    return;
                }

                _lightLevelValue = lightLevelData;
                OnLightLevelSliderValueChanged();
            }
        }

        internal bool SyncActualLevel { get; set; }

        public void Dispose()
        {
            if (_lightLevelSliderTimer != null)
            {
                _lightLevelSliderTimer.Elapsed -= OnTimedEvent;
                _lightLevelSliderTimer.Dispose();
            }
        }

        /// <summary>
        /// With a node, only that device is queried; without one, the current selection is queried,
        /// and a group expands into one query per device. Every query sets _queryLightLevel and
        /// adds one to the outstanding count.
        /// </summary>
        internal void QueryActualLevel(NetworkLayout.DeviceNode selectedNode = null)
        {
            if (selectedNode != null)
            {
                _queryLightLevel = true;
                _numberQueryActualLevelSend++;
                SendCommandWithSubscribe(selectedNode, _commands.LightControl.QueryActualLevel, 0);
            }
            else
            {
                var selectedNode1 = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;
                if (selectedNode1 is Network.UserDefinedGroup userDefinedGroup)
                {
                    foreach (var deviceNode in userDefinedGroup.Devices)
                    {
                        _queryLightLevel = true;
                        _numberQueryActualLevelSend++;
                        SendCommandWithSubscribe(deviceNode, _commands.LightControl.QueryActualLevel, 0);
                    }
                }
                else
                {
                    _queryLightLevel = true;
                    _numberQueryActualLevelSend++;
                    SendCommandWithSubscribe(_commands.LightControl.QueryActualLevel, 0);
                }
            }
        }

        internal void On()
        {
            SendCommandsToNode(_commands.LightControl.On);
        }

        internal void Off()
        {
            SendCommandsToNode(_commands.LightControl.Off);
        }

        internal void Up()
        {
            SendCommandsToNode(_commands.LightControl.Up);
        }

        internal void Down()
        {
            SendCommandsToNode(_commands.LightControl.Down);
        }

        internal void Max()
        {
            SendCommandsToNode(_commands.LightControl.Max);
        }

        internal void Min()
        {
            SendCommandsToNode(_commands.LightControl.Min);
        }

        internal void InitCommandList()
        {
            _commands = CommunicationManager.GetCommands(GetPreferences.SelectedProtocol);
        }

        protected override void DataChangedFromBase(CommunicationMessage message, int value)
        {
            // Every subscribed response sets the level first; while _queryLightLevel is true, this
            // assignment does not arm the slider timer.
            LightLevelValue = value;
            if (message.Type == MessageType.Response && message.Cmd[0] == _commands.LightControl.QueryActualLevel)
            {
                _numberQueryActualLevelSend--;
                if (message.Result == Result.Ok)
                {
                    LightLevelDataChanged?.Invoke(this, new EventArgs());
                    // Re-queries while the level changes: with _lastQueriedLevel at -1, responses
                    // 120, 140, 140 query again after 120 and 140, then stop on the repeat and
                    // reset. A reading of 255 keeps querying until 20 queries have been made.
                    if ((value != _lastQueriedLevel || value == 255) && NumberOfLevelQueriesMade < MAX_NUMBER_OF_LEVEL_QUERIES &&
                        SyncActualLevel)
                    {
                        NumberOfLevelQueriesMade++;
                        _lastQueriedLevel = value;
                        if (_sendCommandsToUserDefinedGroups)
                        {
                            // In group mode only the device that answered is queried again; the
                            // other devices run their own chains.
                            QueryActualLevel(message.Node as NetworkLayout.DeviceNode);
                        }
                        else
                        {
                            QueryActualLevel();
                        }
                    }
                    else
                    {
                        NumberOfLevelQueriesMade = 0;
                        _lastQueriedLevel = -1;
                    }
                }
                else
                {
                    NumberOfLevelQueriesMade = 0;
                    // A failed query ends the chain; the query flag stays set only while other
                    // queries are still outstanding.
                    _queryLightLevel = _numberQueryActualLevelSend > 0;
                    _lastQueriedLevel = -1;
                }
            }

            // Once no queries are outstanding, slider changes may arm the timer again.
            if (_numberQueryActualLevelSend == 0)
            {
                _queryLightLevel = false;
            }
        }

        private void OnLightLevelSliderValueChanged()
        {
            // While the timer is armed, further changes are coalesced: the tick reads the latest
            // LightLevelValue, so rapid moves give one send per tick.
            if (_queryLightLevel || _lightLevelSliderTimer.Enabled)
            {
                return;
            }

            // Resetting LastSentLevel makes the next tick send even a value equal to the last one
            // sent.
            LastSentLevel = -1;
            _lightLevelSliderTimer.Elapsed += OnTimedEvent;
            _lightLevelSliderTimer.Enabled = true;
        }

        private void SendCommandsToNode(int command)
        {
            var selectedNode = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;

            if (selectedNode is Network.UserDefinedGroup userDefinedGroup)
            {
                _sendCommandsToUserDefinedGroups = true;
                foreach (var deviceNode in userDefinedGroup.Devices)
                {
                    // Each device receives the command and then, if enabled, its own level query.
                    SendCommand(deviceNode, command, 0);
                    if (SyncActualLevel)
                    {
                        QueryActualLevel(deviceNode);
                    }
                }
            }
            else
            {
                _sendCommandsToUserDefinedGroups = false;
                SendCommand(selectedNode, command, 0);
                if (SyncActualLevel)
                {
                    QueryActualLevel();
                }
            }
        }

        private void LightLevelFromConfigurationChanged(
            object sender, IntegerEventArgs e)
        {
            // The flag is raised around the assignment so the setter does not arm the timer;
            // afterwards it reflects whether device queries are still outstanding.
            _queryLightLevel = true;
            LightLevelValue = e.Message;
            _queryLightLevel = _numberQueryActualLevelSend > 0;
            LightLevelDataChanged?.Invoke(this, new EventArgs());
        }

        private void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            _onTimedValue = LightLevelValue;
            // If the value equals the last one sent, the timer stays enabled and ticks again every
            // 50 ms until the value differs.
            if (_onTimedValue != LastSentLevel)
            {
                LastSentLevel = _onTimedValue;
                var selectedNode = CommunicationManager.GetNetworkLayout(GetPreferences.SelectedProtocol).SelectedNode;
                if (selectedNode is Network.UserDefinedGroup userDefinedGroup)
                {
                    foreach (var deviceNode in userDefinedGroup.Devices)
                    {
                        // The level is cut to one byte, so only 0 to 255 reach the device.
                        SendCommand(deviceNode, _commands.LightControl.DirectArcPower, (byte)_onTimedValue);
                    }
                }
                else
                {
                    SendCommand(selectedNode, _commands.LightControl.DirectArcPower, (byte)_onTimedValue);
                }

                // Disabling the timer and detaching the handler returns to the idle state that
                // OnLightLevelSliderValueChanged expects before it arms the timer again.
                _lightLevelSliderTimer.Enabled = false;
                _lightLevelSliderTimer.Elapsed -= OnTimedEvent;
            }
        }
    }
}
