using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NetworkLayout;
using CommLayerInterface;

namespace CommLayer {
    /// <summary>
    /// Implementation of the communication layer.
    /// This class is the main class in the communication layer API and contains all methods needed to make communication with devices in a network.
    /// </summary>
    public class CommunicationLayer : ICommunicationLayer {
        /// <summary>The communication handler</summary>
        private ICommHandler _commHandler;

        /// <summary>The sender</summary>
        private MessageSender _sender;

        /// <summary>The receiver</summary>
        private MessageReceiver _receiver;

        /// <summary>Instance of the Datacollector class, witch is resposible for globals statistics</summary>
        public DataCollector Collector { get; private set; } = new DataCollector();

        /// <summary>The amount of normal messages</summary>
        private int _numberOfMessages;

        /// <summary>The amount of "other" messages</summary>
        private int _numberOfOtherMessages;

        /// <summary>The amount of messages before start</summary>
        private int _numberOfMessagesBeforeStart;

        /// <summary>State of tracking messages</summary>
        private bool _tracking;

        /// <summary>State of tracking only specified messages</summary>
        private bool _trackCounting;

        /// <summary>Amount of features</summary>
        private int _amountOfFeatures;

        /// <summary>The current handled feature</summary>
        private int _currentHandledFeature;

        internal CommunicationLayer() {
        }

        /// <summary>An event that should be invoked when a new message is received.</summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>An event that should be invoked when the progress state should be updated</summary>
        public event EventHandler<ProgressStatusEventArgs> ProgressReceiver;

        /// <summary>An event that should be invoked when the "status" of the connection is updated. </summary>
        public event EventHandler<CommLayerInterface.ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>An event that should be invoked when a new log message must be displayed.</summary>
        public event EventHandler<LogEventArgs> LogMessageEvent;

        /// <summary>
        /// An event that should be invoked when a new sniffed message has been captured.
        /// </summary>
        public event EventHandler<CommLayerInterface.SniffingDataEventArgs> SniffingDataEvent;

        /// <summary>
        /// Gets the type of the protocol.
        /// </summary>
        /// <value>
        /// The type of the protocol.
        /// </value>
        public CommType ProtocolType { get; private set; }

        /// <summary>
        /// Checks whether the current communcation handler supports sniffing.
        /// Sniffing is a way to get communication data between any device. Sniffing must be supported by the chosen communication protocol.
        /// </summary>
        public bool SniffingAvailable => _commHandler.SniffingAvailable;

        /// <summary>
        /// Sets the communication settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <exception cref="System.NullReferenceException">Class not initialized</exception>
        public void SetCommunicationSettings(CommunicationSetting settings) {
            // Settings can only be set after SetProtocol has supplied a handler. The settings live
            // on the handler, so replacing the handler discards them.
            if (_commHandler == null)
                throw new NullReferenceException(Strings.ExceptionClassNotInitialized);
            _commHandler.Settings = settings;
        }

        /// <summary>
        /// Gets the communication settings.
        /// </summary>
        /// <returns>The currently used communication settings</returns>
        /// <exception cref="System.NullReferenceException">Class not initialized</exception>
        public CommunicationSetting GetCommunicationSettings() {
            if (_commHandler == null)
                throw new NullReferenceException(Strings.ExceptionClassNotInitialized);
            return _commHandler.Settings;
        }

        /// <summary>
        /// Chooses the protocol that shuld be used.
        /// This class should be initialized with a given type and a given CommHandler.
        /// </summary>
        /// <param name="type">The communication type.</param>
        /// <param name="handler">The communication handler.</param>
        public void SetProtocol(CommType type, ICommHandler handler) {
            // Detaches the event subscriptions of the previous handler before it is replaced.
            // Otherwise the old handler would keep raising events through this instance.
            if (_commHandler != null)
                UnsubscribeHandlers();

            ProtocolType = type;
            _commHandler = handler;
            // A null handler leaves the old sender and receiver in place but unsubscribed. Members
            // that check _commHandler for null then fall back to their defaults.
            if (_commHandler == null)
                return;
            _commHandler.ConnectionStatusChanged += InvokeConnectionEvent;
            _commHandler.LogMessageEvent += InvokeLogEvent;
            _sender = new MessageSender(_commHandler);
            _receiver = new MessageReceiver(_commHandler);
            _receiver.MessageReceived += InvokeMessageReceived;
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop() {
            if (_commHandler != null) {
                // Unsubscribing comes first, so nothing is forwarded while the handler shuts down.
                // _commHandler stays set after Dispose, so later calls still reach the disposed
                // handler.
                UnsubscribeHandlers();
                _sender.Running = false;
                _receiver.Running = false;
                // StopSniffing is called before Dispose because it needs the live handler to
                // unsubscribe and stop the sniffer.
                StopSniffing();
                _commHandler?.Dispose();
            }
        }

        /// <summary>
        /// Aborts the current message send
        /// </summary>
        public void AbortCommunication() {
            // Requires SetProtocol with a non-null handler first, since _sender and _commHandler
            // are used without a null check.
            _sender.Abort();
            _commHandler.AbortCommunication();
        }

        /// <summary>
        /// Adds a message to the logging representation. This method may be used to manually add a message to the logger.
        /// </summary>
        /// <param name="message">The message to log. </param>
        public void LoggingMessage(CommunicationMessage message) {
            Collector.LoggingMessage(message);
        }

        /// <summary>
        /// Sends a control message.
        /// </summary>
        /// <param name="cmd">The command, which should be sent.</param>
        /// <param name="data">The data, which should be sent.</param>
        public void SendControlCommand(byte cmd, byte[] data) {
            // Control commands are always addressed to a new EGON-protocol node, and the single
            // byte cmd is wrapped as a one-element array.
            CommunicationMessage msg = new CommunicationMessage {
                Data = data,
                Cmd = new int[] {cmd},
                Node = new NetworkNode(NetworkLayout.ProtocolType.EGON),
                Type = MessageType.Control
            };
            SendMessage(msg);
        }

        /// <summary>
        /// Gets the commands, which are accepted by the current device.
        /// </summary>
        /// <returns>
        ///   <return>The correct Commands class or an empty one, if the handler is not initialized.</return>
        /// </returns>
        public Commands GetCommands() {
            if (_commHandler != null) {
                Commands cmds = _commHandler.GetCommands();
                // An empty table is returned as a new Commands rather than sorted, because
                // CopyToDataTable throws on an empty sequence.
                if (cmds.CommandsTable.Rows.Count == 0)
                    return new Commands();
                // Rows are ordered by the integer "CMD_ID" column. A row whose CMD_ID is DBNull makes
                // Field<int> throw.
                cmds.CommandsTable = cmds.CommandsTable.AsEnumerable().OrderBy(p => p.Field<int>("CMD_ID")).CopyToDataTable();
                return cmds;
            }
            return new Commands();
        }

        /// <summary>
        /// Gets the addresses all connected devices.
        /// </summary>
        /// <returns>A list with unique addresses.</returns>
        public List<string> DeviceAddresses() {
            return _commHandler == null ? new List<string>() : _commHandler.GetDeviceAddresses();
        }

        /// <summary>
        /// Gets the name of the currently used application.
        /// </summary>
        /// <returns>The name of the application.</returns>
        public string GetApplication() {
            return _commHandler?.GetApplication();
        }

        /// <summary>
        /// Gets the unique identifier of the currently used application.
        /// </summary>
        /// <returns>The unique identifier of the application.</returns>
        public string GetApplicationUniqueId() {
            return _commHandler?.GetApplicationUniqueId();
        }

        /// <summary>
        /// Gets the version of the included firmware.
        /// </summary>
        /// <returns>The version witch the target is flashed with.</returns>
        public string GetVersion() {
            return _commHandler?.GetVersion();
        }

        /// <summary>
        /// Gets the version of the hardware.
        /// The returned byte should be converted with this <example>
        /// byte b = 0x12;
        /// string ret = b >> 4 + "." + (b & 0xF);
        /// </example>
        /// </summary>
        /// <returns>The version of the hardware</returns>
        public byte? GetHardwareVersion() {
            return _commHandler?.GetHardwareVersion();
        }

        /// <summary>
        /// Shows the settings window of the handler. The window is used to change some values about the communication parameters and may differ between different handlers.
        /// </summary>
        public void ShowSettingsWindow() {
            _commHandler?.ShowSettingsWindow();
        }

        /// <summary>
        /// Starts the tracking of the messages send. After some time ProgressReceiver will inform the progress until 100%.
        /// </summary>
        /// <param name="amountOfFeatures">It represents a weight factor, which will determinate how long a task will be running. Default:1</param>
        public void TrackStart(int amountOfFeatures) {
            TrackStart();
            // The feature weight is set after TrackStart(). If tracking was already running, the
            // weight and feature index are still overwritten.
            _amountOfFeatures = amountOfFeatures;
            _currentHandledFeature = 0;
        }

        /// <summary>
        /// Starts the tracking of the messages send. After some time ProgressReceiver will inform the progress until 100%.
        /// </summary>
        public void TrackStart() {
            // A second start while tracking is ignored. This keeps the baseline and counters from
            // being reset mid-batch.
            if (_tracking)
                return;
            // Messages already pending in the sender are recorded so their replies are not counted
            // toward this batch.
            _numberOfMessagesBeforeStart = _sender.MessageCount();
            _tracking = true;
            _trackCounting = true;
            ProgressReceiver?.Invoke(this, new ProgressStatusEventArgs {Progress = 0.0});
        }

        /// <summary>
        /// Stops the tracking only until all specified messages are rearranged, after the respond of the last specified message event ProgressReceiver will be invoke with the value of 100%. Then a stop or restart is necessary.
        /// </summary>
        public void TrackStopCounting() {
            _trackCounting = false;
        }

        /// <summary>
        /// Stops the tracking of the messages send immediately.
        /// </summary>
        public void TrackStop() {
            _trackCounting = false;
            _numberOfOtherMessages = 0;
            _numberOfMessages = 0;
            _amountOfFeatures = 0;
            _tracking = false;
        }

        /// <summary>
        /// Connects to device or simulation.
        /// </summary>
        /// <returns>
        ///   <return>The status of the connection try after the closing of the connection window.</return>
        ///   </returns>
        public InterfaceConnectionStatus Connect() {
            // Without a handler, this reports NotConnected instead of throwing.
            return _commHandler?.Connect() ?? InterfaceConnectionStatus.NotConnected;
        }

        /// <summary>
        /// Disconnects the current connection to the device.
        /// </summary>
        /// <returns>
        ///   <return>True if the disconnection process was successful else false.</return>
        ///   </returns>
        public bool Disconnect() {
            return _commHandler?.Disconnect() ?? false;
        }

        /// <summary>
        /// Gets the connection status of the device.
        /// </summary>
        /// <returns>
        ///   <return>The current connection state.</return>
        ///   </returns>
        public ConnectionStatus GetConnectionStatus() {
            return _commHandler?.GetConnectionStatus() ??
                   new ConnectionStatus(InterfaceConnectionStatus.NotConnected, string.Empty, string.Empty);
        }

        /// <summary>Starts the sniffer. The communication handler must support the sniffing capabilities.</summary>
        public void StartSniffing() {
            // SniffingAvailable reads _commHandler directly, so calling this before SetProtocol
            // throws.
            if (!SniffingAvailable)
                return;
            // Both the capability flag and the ISniffer cast must pass. A handler that reports
            // sniffing but does not implement ISniffer is silently skipped.
            if (!(_commHandler is ISniffer sniffer))
                return;
            // We need to subscribe the CommLayerInterface here. itsn't through the constructor param available, because of Dependency Injection
            sniffer.SniffingDataEvent += InvokeSniffing;
            sniffer.StartSniffer();
        }

        /// <summary>Stops the sniffer. The communication handler must support the sniffing capabilities.</summary>
        public void StopSniffing() {
            if (!SniffingAvailable)
                return;
            if (!(_commHandler is ISniffer sniffer))
                return;
            // Unsubscribes before stopping, so no data arriving during shutdown is forwarded.
            sniffer.SniffingDataEvent -= InvokeSniffing;
            sniffer.StopSniffer();
        }

        /// <summary>
        /// Gets the communication handler.
        /// </summary>
        /// <returns>The current communcation handler.</returns>
        public ICommHandler GetCommunicationHandler() {
            return _commHandler;
        }

        /// <summary>
        /// Sends the specified message.
        /// </summary>
        /// <param name="message">The message, which should be send.</param>
        public void SendMessage(CommunicationMessage message) {
            if (_commHandler != null) {
                _sender.Send(message);
                // While counting, or while a feature weight is set, sent messages count toward
                // progress. Otherwise, during tracking, they are tallied separately so
                // InvokeMessageReceived can subtract them.
                if (_tracking && (_trackCounting || _amountOfFeatures > 0))
                    _numberOfMessages += 1;
                else if (_tracking)
                    _numberOfOtherMessages += 1;
                return;
            }
            // Without a handler, nothing is sent. The message is answered locally as Ok with a
            // single zero byte, and the Collector is not informed.
            message.Result = Result.Ok;
            message.Data = new byte[1];
            MessageReceived?.Invoke(this, new MessageReceivedEventArgs {Message = message});
        }

        /// <summary>
        /// Handles internal managing stuff.
        /// </summary>
        /// <param name="e"></param>
        private void InvokeSniffing(SniffingDataEventArgs e) {
            SniffingDataEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Handles internal managing stuff.
        /// </summary>
        private void UnsubscribeHandlers() {
            // Shared by SetProtocol and Stop to detach all three subscriptions made in
            // SetProtocol.
            if (_commHandler != null) {
                _receiver.MessageReceived -= InvokeMessageReceived;
                _commHandler.ConnectionStatusChanged -= InvokeConnectionEvent;
                _commHandler.LogMessageEvent -= InvokeLogEvent;
            }
        }

        /// <summary>
        /// Handles internal managing stuff.
        /// </summary>
        private void InvokeMessageReceived(object sender, MessageReceivedEventArgs e) {
            // Progress is only computed while tracking, once all messages queued before TrackStart
            // have been answered, and either counting has stopped or a feature weight is set.
            // While counting is still on without features, progress stays silent because the total
            // is not yet known.
            if (_tracking && (!_trackCounting || _amountOfFeatures > 0) && _numberOfMessagesBeforeStart == 0) {
                // Messages still queued in the sender, minus those sent outside counting, are the
                // ones not yet answered. For example, with 10 counted, 2 other and 6 queued, 4
                // remain and progress is 60%.
                double numberOfRearrangedMessages = _sender.MessageCount() - _numberOfOtherMessages;
                double progress = 100.0 - numberOfRearrangedMessages / _numberOfMessages * 100.0;
                // With zero counted messages the division above yields NaN or infinity, so the
                // value is replaced by 100% here.
                if (_numberOfMessages == 0)
                    progress = 100.0;
                if (_amountOfFeatures > 0) {
                    // Each feature gets an equal slice of 100. For example, with 4 features, the
                    // second feature (index 1) at 50% gives 50/4 + 25*1 = 37.5. 100.0 /
                    // _amountOfFeatures is floating-point division, so with 3 features each slice
                    // is 33.3.
                    progress = progress / _amountOfFeatures + 100.0 / _amountOfFeatures * _currentHandledFeature;
                    // The feature index advances only when no counted messages remain queued, so
                    // the next batch starts in the next slice.
                    if ((int) numberOfRearrangedMessages == 0)
                        _currentHandledFeature += 1;
                }
                // Other-message counts can push the remaining value negative or above the total,
                // so the result is clamped to 0..100 before it is reported.
                progress = Math.Max(0.0, progress);
                progress = Math.Min(100.0, progress);
                ProgressReceiver?.Invoke(this, new ProgressStatusEventArgs {Progress = progress});
                // Reaching completion resets all counters, so the next batch needs a fresh
                // TrackStart.
                if (progress > 99)
                    TrackStop();
            }
            // Replies to messages that were already queued at TrackStart are consumed here first.
            // They hold off progress until they are gone.
            if (_numberOfMessagesBeforeStart > 0)
                _numberOfMessagesBeforeStart--;
            // Statistics and the MessageReceived event run after the progress update, so
            // subscribers see progress before the reply itself.
            Collector.MessageReceived(e.Message);
            MessageReceived?.Invoke(this, e);
        }

        /// <summary>
        /// Handles internal managing stuff.
        /// </summary>
        private void InvokeLogEvent(object sender, LogEventArgs e) {
            LogMessageEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Handles internal managing stuff.
        /// </summary>
        private void InvokeSniffing(object sender, CommLayerInterface.SniffingDataEventArgs e) {
            InvokeSniffing(e);
        }

        /// <summary>
        /// Handles internal managing stuff.
        /// </summary>
        private void InvokeConnectionEvent(object sender, CommLayerInterface.ConnectionEventArgs e) {
            ConnectionStatusChanged?.Invoke(this, e);
        }
    }
}
