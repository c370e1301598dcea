using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.EventArgs;
using Utility.IO;
using ZigbeeIoLib;
using IDiscover = CommLayerInterface.IDiscover;
using IGrouping = CommLayerInterface.IGrouping;
using IDeviceInfo = CommLayerInterface.IDeviceInfo;
using StringEventArgs = CommLayerInterface.StringEventArgs;
using DeviceInfoEventArgs = CommLayerInterface.DeviceInfoEventArgs;
using ResultEventArgs = Utility.EventArgs.ResultEventArgs;
using LogEventArgs = CommLayerInterface.LogEventArgs;

namespace ZigbeeCommunicationModule
{    
    public partial class ZigbeeCommHandler : ICommHandler, IDisposable, INetworkBuilder, IDeviceInfo, IDiscover, IFirmwareUpdate, IGrouping, IZigbeeExtension, IRevealing
    {
        private const string FALLBACK_FILE_NAME = "ZigBeeFallBack.mfb";
        private const int IDENTIFY_PERIOD = 100;

        private readonly IZigbeeUsbDeviceDetector _usbDetector;
        private readonly ControlAreaProfile2 _defaultProfile;
        private readonly Queue<CommunicationMessage> _messageQueue;
        private readonly Dictionary<ulong, NetworkNode> _networkNodes;
        private readonly IZigbeeCoordinator _adapter;
        private readonly WaitPulse _waitPulse;
        private string _versionNumber;
        private NetworkNode _networkNodeQueried;
        private NetworkNode _rootNode;
        private string _selectedPort;
        private string _connectedPort;
        private EventHandler<ConnectionEventArgs> connectionStatusHandler;
        private EventHandler messageReceivedHandler;
        private EventHandler<StringEventArgs> textChanged;
        private NetworkNode _unassignedNode;
        private NetworkNode _selectedDevice;
        private NetworkNode _selectedNetwork;
        private NetworkNode _tempNode;
        private bool _deviceInfoGatherSuccessful;
        private EventHandler<ResultEventArgs> areaScannedHandler;
        private EventHandler<ResultEventArgs> deviceInfoResultHandler;
        private EventHandler<ResultEventArgs> deviceAddedHandler;
        private EventHandler<ResultEventArgs> deviceJoinedHandler;
        private EventHandler<ResultEventArgs> firmwareCompleteHandler;
        private EventHandler<AddedToNetworkEventArgs> addedToNetworkHandler;
        private EventHandler<StringEventArgs> softwareVersionHandler;
        private EventHandler<DeviceInfoEventArgs> deviceInfoHandler;
        private EventHandler<DiscoverStatusEventArgs> discoverStatusHandler;
        private EventHandler<IdentifyResultEventArgs> identifyResultHandler;
        private EventHandler<IdentifyStatusEventArgs> identifyStatusHandler;
        private EventHandler<DiscoverResultEventArgs> discoverResultHandler;
        private EventHandler<FirmwareUpdateProgressEventArgs> firmwareProgressHandler;
        private EventHandler<ResultEventArgs> firmwareUpdatedHandler;
        private readonly Dictionary<ushort, NetworkNode> _occupancyZones;
        private readonly Dictionary<ushort, NetworkNode> _multiwayZones;
        private ushort _zoneId;
        private GroupType _requestedGroupType;
        private NetworkNode _deviceToAddToZone;
        private NetworkNode _zoneToAddDeviceTo;
        private NetworkNode _networkToAddZoneTo;
        private NetworkNode _zoneToRemoveFrom;
        private NetworkNode _deviceToRemove;
        private bool _removeResult;
        private bool _groupQueryResult;
        private EventHandler<ResultEventArgs> groupsQueriedHandler;
        private EventHandler<ResultEventArgs> deviceAddedToGroupHandler;
        private EventHandler<ResultEventArgs> deviceRemovedFromGroupHandler;
        private EventHandler<ResultEventArgs> groupRemovedHandler;
        private CommunicationData _returnData;
        private bool _identifySuccessful;

        /// <summary>
        /// Drives the given coordinator and offers the ports the detector lists.
        /// </summary>
        internal ZigbeeCommHandler(IZigbeeCoordinator adapter, IZigbeeUsbDeviceDetector usbDetector)
        {
            _adapter = adapter;
            _usbDetector = usbDetector;
            _defaultProfile = new ControlAreaProfile2();
            _messageQueue = new Queue<CommunicationMessage>();
            _networkNodes = new Dictionary<ulong, NetworkNode>();
            _waitPulse = new WaitPulse();
            _occupancyZones = new Dictionary<ushort, NetworkNode>();
            _multiwayZones = new Dictionary<ushort, NetworkNode>();
            AttachEventHandlers();
        }

        /// <summary>
        /// Event used to update the log.
        /// </summary>
        public event EventHandler<LogEventArgs> LogMessageEvent
        {
            // Subscriptions are accepted and discarded, so handlers attached to this event are
            // never called by this class.
            add { }
            remove { }
        }

        /// <summary>
        /// Event occurring when a new message is received by the adapter.
        /// </summary>
        public event EventHandler MessageReceivedEvent
        {
            add { AddHandler(ref messageReceivedHandler, value); }
            remove { RemoveHandler(ref messageReceivedHandler, value); }
        }

        /// <summary>
        /// Event occurring when the connection status changes.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged
        {
            add { AddHandler(ref connectionStatusHandler, value); }
            remove { RemoveHandler(ref connectionStatusHandler, value); }
        }

        /// <summary>
        /// Event occurring when the progress text changes.
        /// </summary>
        public event EventHandler<StringEventArgs> UpdateProgress
        {
            add { AddHandler(ref textChanged, value); }
            remove { RemoveHandler(ref textChanged, value); }
        }

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>/// The settings./// </value>/// <returns>/// The settings./// </returns>
        public CommunicationSetting Settings
        {
            // Each get builds a new settings object rather than returning a stored one, so changes
            // to the returned object do not flow back; assign it through the setter to apply it.
            get { return BuildPortSettings(); }
            set { LoadSelectedPort(value); }
        }

        /// <summary>
        /// Gets a value indicating whether sniffing is available.
        /// </summary>
        public bool SniffingAvailable { get; private set; }

        /// <summary>
        /// Returns true if the USB device is detected.
        /// </summary>
        /// <returns>True/False</returns>
        public bool IsUsbInterfaceDetected()
        {
            // Detection is judged only by whether a port has been selected, not by probing the
            // hardware.
            return _selectedPort != null;
        }

        /// <summary>///Gets the connected ports./// </summary>/// <returns>Connected ports for this device.</returns>
        public ItemValue[] GetConnectedPorts()
        {
            return null;
        }

        /// <summary>
        /// Finds the selected port on the computer.
        /// </summary>
        /// <param name="selectedPort">The selected port.</param>
        /// <param name="selectedInterface">The selected interface.</param>
        /// <returns>True/False</returns>
        public bool FindSelectedPort(string selectedPort, string selectedInterface)
        {
            // The arguments are not consulted; the result depends only on whether a port is
            // already selected.
            return _selectedPort != null;
        }

        /// <summary>
        /// Gets the first connected interface.
        /// </summary>
        /// <returns></returns>
        public ItemValue GetFirstConnectedInterface()
        {
            return null;
        }

        /// <summary>
        ///     Gets the port used by the first connected interface.
        /// </summary>
        /// <returns></returns>
        public ItemValue GetPortOfFirstConnectedInterface()
        {
            return null;
        }

        /// <summary>
        ///     Dispose the CommunicationHandler-object.
        /// </summary>
        public void Dispose()
        {
            // Handlers are detached before the USB detector is disposed. The detector is reached
            // through an explicit IDisposable cast, so it must implement that interface or this
            // throws InvalidCastException.
            DetachEventHandlers();

            ((IDisposable)_usbDetector).Dispose();
        }
        
        /// <summary> /// Check if it is possible to communicate with the passed node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true if node is zigbee node else false</returns>
        public bool CanCommunicateWithNetworkNode(NetworkNode node)
        {
            // A null node is reported as not reachable instead of throwing.
            bool matchesNull = node == null;

            if (matchesNull)
            {
                return false;
            }

            // Exact type comparison: a node whose address is a subclass of ZigbeeDeviceAddress is
            // rejected, and a node with a null Address throws here instead of returning false.
            Type addressType = node.Address.GetType();
            Type zigbeeAddressType = typeof(ZigbeeDeviceAddress);
            bool isZigbeeNode = addressType == zigbeeAddressType;

            return isZigbeeNode;
        }

        /// <summary>
        /// Instantiates and returns an instance of VirtualDeviceProperties.
        /// </summary>
        /// <returns>VirtualDeviceProperties</returns>
        public VirtualDeviceProperties GetVirtualDeviceProperties()
        {
            // This handler reads and writes data containers, but reads no diagnostics, features,
            // energy meter or installer data.
            VirtualDeviceProperties returnValue = new VirtualDeviceProperties(
                readDc: true,
                writeDc: true,
                readDiag: false,
                readFeatures: false,
                readEne: false,
                readInst: false);

            return returnValue;
        }

        /// <summary>
        ///     Sends a CommunicationMessage.
        /// </summary>
        /// <remarks>
        ///     Use the parameter message to define what to be sent.
        ///     1. Message.Node contains the NetworkNode which shall receive the message.
        ///     2. Message.Type contains the type of message to be sent.
        ///     Following values are defined for this parameter:
        ///     a) DataWrite -> Write Data
        ///     b) DataRead -> Read Data
        ///     c) EnterBootMode -> Enter boot mode
        ///     d) StatusRead -> Read ZigBee status (combination of Connected and Found)
        ///     These messageTypes are defined by the CommunicationMessage.MessageType enumeration type.
        ///     3. Message.DataClass contains the data class of the variable to be read or written.
        ///     Used only when a DataWrite or a DataRead is used.
        ///     These messageTypes are defined by the DataClass.Class enumeration type.
        ///     4. Message.Addr contains the data address of the variable to be read or written.
        ///     Used only when a DataWrite or a DataRead is used.
        ///     5. Message.NrOfBytes contains the size of the DataRead in bytes.
        ///     Used only when a DataRead is used.
        ///     6. Message.Data contains the data to be written.
        ///     Used only when a DataWrite is used.
        /// </remarks>
        /// <param name="message">CommunicationMessage.
        ///     Communication message containing information about what to be sent.</param>
        public void Send(CommunicationMessage message)
        {
            NetworkNode node = message.Node;
            MessageType messageType = message.Type;
            CommunicationData returnData;

            switch (messageType)
            {
                case MessageType.DataRead:
                    // A read copies the returned payload into the message so the caller gets it
                    // from the queue. A write leaves message.Data as the data that was sent.
                    returnData = Read(node, message.DC, message.Addr, message.NrOfBytes);
                    message.Data = returnData.Data;
                    break;
                case MessageType.DataWrite:
                    returnData = Write(node, message.DC, message.Addr, message.Data);
                    break;
                default:
                    // Message types other than DataRead and DataWrite, such as EnterBootMode or
                    // StatusRead, send nothing and are reported as successful.
                    returnData = new CommunicationData(CommunicationResult.Success, null);
                    break;
            }

            // The timestamp marks when the result was recorded, after the read or write has
            // returned, not when the request was made.
            message.TimeStamp = DateTime.Now;

            switch (returnData.Result)
            {
                case CommunicationResult.Success:
                    message.Result = CommLayerInterface.Result.Ok;
                    break;
                case CommunicationResult.Fail:
                    message.Result = CommLayerInterface.Result.Fail;
                    break;
                case CommunicationResult.TimeOut:
                    message.Result = CommLayerInterface.Result.TimeOut;
                    break;
                case CommunicationResult.Busy:
                    message.Result = CommLayerInterface.Result.Busy;
                    break;
                // An unmapped result code leaves message.Result at whatever value it held before
                // Send was called.
                default:
                    break;
            }

            // Every message is queued whatever its outcome, failures and timeouts included, and
            // listeners are told afterwards so the message is already there when they dequeue it.
            EnqueueMessage(message);
            RaiseStatusChanged();
        }

        /// <summary>
        ///     Gets the last message.
        /// </summary>
        /// <value>
        ///     The last message.
        /// </value>
        /// <remarks>
        ///     The message queue is defined as_messageQueue in the comHandler-class, but shall never be accessed. Instead use the
        ///     dequeue() method to get the top message.
        ///     If the messageQueue is empty an error shall be issued, which states that there are no messages. Use
        ///     incomingMessagesAvailable to find out if
        ///     there are messages waiting.
        /// </remarks>
        /// <returns>
        ///     CommunicationMessage object
        /// </returns>
        /// <exception cref="IndexOutOfRangeException">if no messages are available</exception>
        public CommunicationMessage GetLastMessage()
        {
            // Callers should check for pending messages first. An empty queue is reported with an
            // exception rather than a null message.
            if (_messageQueue.Count == 0)
            {
                throw new IndexOutOfRangeException(ExceptionStrings.GetLastMessage_Empty);
            }

            // Despite the name, this removes and returns the oldest queued message (first in,
            // first out), and each message can be retrieved only once.
            return _messageQueue.Dequeue();
        }

        /// <summary>
        ///     Get during the run the number of commands.
        /// </summary>
        /// <returns>
        ///     ICommands object
        /// </returns>
        public Commands GetCommands()
        {
            return new Commands();
        }

        /// <summary> /// Gets the device in the network.
        /// </summary>
        /// <returns>List of Device objects.</returns>
        public List<string> GetDeviceAddresses()
        {
            return new List<string>();
        }

        /// <summary>
        /// Gets the name of the communication application.
        /// </summary>
        /// <returns>Communication application name.</returns>
        public string GetApplication()
        {
            return ZigbeeCommHandlerStrings.LocalizedMessageThree;
        }

        /// <summary>
        /// Gets a string that uniquely identifies this instance of the application (e.g. for sockets).
        /// </summary>
        /// <returns>The application unique id.</returns>
        public string GetApplicationUniqueId()
        {
            return null;
        }

        /// <summary>
        /// Adds a handler to an event field in a thread safe way.
        /// </summary>
        private static void AddHandler<T>(ref T handler, T value) where T : class
        {
            // Lock-free update: build the combined delegate from a snapshot, then publish it only
            // if the field still holds that snapshot. If another thread changed the field
            // meanwhile, CompareExchange returns the newer value and the loop retries from it, so
            // no concurrent subscription is lost.
            T current = handler;
            T previous;

            do
            {
                previous = current;
                // Delegate.Combine treats a null side as absent, so the first subscriber on an
                // empty field yields just that handler. The double cast is needed because the
                // generic T cannot be cast to or from Delegate directly.
                T combined = (T)(object)Delegate.Combine(previous as Delegate, value as Delegate);
                current = Interlocked.CompareExchange(ref handler, combined, previous);
            }
            while (current != previous);
        }

        /// <summary>
        /// Removes a handler from an event field in a thread safe way.
        /// </summary>
        private static void RemoveHandler<T>(ref T handler, T value) where T : class
        {
            // Same compare-and-swap retry as AddHandler. Removing the last handler leaves the
            // field null, and removing a handler that was never added leaves the field unchanged,
            // so one pass ends the loop.
            T current = handler;
            T previous;

            do
            {
                previous = current;
                T remaining = (T)(object)Delegate.Remove(previous as Delegate, value as Delegate);
                current = Interlocked.CompareExchange(ref handler, remaining, previous);
            }
            while (current != previous);
        }
    }
}
