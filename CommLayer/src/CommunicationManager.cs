using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    public class CommunicationManager : ICommunicationManager
    {
        private static CommunicationManager _communicationManager;
        private readonly Dictionary<CommType, ICommunicationLayer> _protocols;
        private readonly Dictionary<CommType, NetworkLayout.NetworkLayout> _networkLayout;
        private readonly DataCollector _dataCollector;
        private int _transactionId;
        private ICommunicationLayer _currentCommunicationLayer;

        /// <summary>
        /// Event is triggered when communication type is changed.
        /// Can be used for example to update command list
        /// </summary>
        public event EventHandler CommunicationTypeChanged;

        private CommunicationManager()
        {
            _protocols = new Dictionary<CommType, ICommunicationLayer>();
            _networkLayout = new Dictionary<CommType, NetworkLayout.NetworkLayout>();
            _dataCollector = new DataCollector();
            _transactionId = 0;
        }

        public static ICommunicationManager Instance
        {
            get
            {
                // The instance is created lazily on first access and lives until ClearInstance.
                if (_communicationManager == null)
                {
                    _communicationManager = new CommunicationManager();
                }

                return _communicationManager;
            }
        }

        public DataCollector Collector => _dataCollector;

        /// <summary>
        /// This throws until a protocol has been selected with SwitchToProtocol, because the
        /// current layer starts out null.
        /// </summary>
        public CommType CurrentCommType => _currentCommunicationLayer.ProtocolType;


        public ICommunicationLayer GetCurrentCommunicationLayer => _currentCommunicationLayer;

        public List<CommType> GetConnectedInterfaces()
        {
            var result = new List<CommType>();

            foreach (var protocol in _protocols)
            {
                // Only CommunicationLayer instances expose a handler with USB detection, so any
                // other layer type is never reported as connected.
                if (!(protocol.Value is CommunicationLayer commLayer))
                    continue;

                var commHandler = commLayer.GetCommunicationHandler();

                if (!commHandler.IsUsbInterfaceDetected())
                    continue;

                result.Add(protocol.Key);
            }

            return result;
        }

        public ICommunicationLayer SwitchToProtocol(CommType protocolType)
        {
            // Unknown types throw before any state changes, so the current layer stays as it was.
            if (!_protocols.ContainsKey(protocolType))
                throw new ArgumentOutOfRangeException(nameof(protocolType), string.Format(Strings.CommunicationProtocolDoesNotExist, protocolType));

            var oldProtocol = _currentCommunicationLayer;
            var newProtocol = _protocols[protocolType];

            // Switching to the layer that is already current raises no event.
            if (!ReferenceEquals(oldProtocol, newProtocol))
            {
                _currentCommunicationLayer = _protocols[protocolType];
                OnCommunicationTypeChanged();
            }

            return _currentCommunicationLayer;
        }

        public ICommHandler GetCommunicationHandler(CommType type)
        {
            if (!_protocols.ContainsKey(type))
            {
                throw new ArgumentOutOfRangeException(nameof(type), string.Format(Strings.CommunicationProtocolDoesNotExist, type));
            }

            var communicationProtocol = _protocols[type];
            return communicationProtocol.GetCommunicationHandler();
        }

        /// <summary>
        /// Check communication handler settings.
        /// First check the given settingsFileInfo. 
        /// If this fails, iterate through found ports.
        /// If only one option is available then select that.
        /// </summary>
        /// <param name="settingsFileInfo"></param>
        /// <returns></returns>
        public Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> settingsFileInfo)
        {
            // get all connected interfaces (checks only usb devices)
            var connectedInterfaces = GetConnectedInterfaces();
            // When no settings are given, the returned protocol stays Dali even though
            // Nfc is the one checked for a connected USB device below.
            var selectedProtocol = CommType.Dali;
            var selectedPort = string.Empty;
            var selectedInterfaceName = string.Empty;
            // get settings given in file or the default settings
            var protocol = CommType.Nfc;
            var port = string.Empty;
            var interfaceName = string.Empty;

            if (settingsFileInfo != null)
            {
                protocol = settingsFileInfo.Item1;
                port = settingsFileInfo.Item2;
                interfaceName = settingsFileInfo.Item3;
                // A saved protocol is returned even when it is not connected, and port and
                // interface then stay empty unless the fallback below picks another interface.
                selectedProtocol = protocol;
            }

            // check if given protocol is connected
            if (connectedInterfaces.Contains(protocol))
            {
                var communicationHandler = GetCommunicationHandler(protocol);
                // adjust given protocol
                selectedProtocol = protocol;

                // try with port and interface name if they are found
                // if config file information could not be used
                // check if only one port is connected
                if (communicationHandler.FindSelectedPort(interfaceName, port))
                {
                    // port and interface were found use them
                    selectedPort = port;
                    selectedInterfaceName = interfaceName;
                }
                else if (communicationHandler.GetConnectedPorts().Length == 1)
                {
                    // only one port found use it
                    GetInterfaceNameAndProtocolOfFirstAssignPort(out selectedPort, communicationHandler, ref selectedInterfaceName);
                }
            }

            // if config could not be used, then search from connected interfaces
            if (string.IsNullOrEmpty(selectedInterfaceName) && string.IsNullOrEmpty(selectedPort) && connectedInterfaces.Count == 1)
            {
                // search from all connected interfaces
                selectedProtocol = connectedInterfaces[0];

                // get first interface
                var communicationHandler = GetCommunicationHandler(selectedProtocol);
                if (communicationHandler != null)
                {
                    // get all ports of interface
                    var ports = communicationHandler.GetConnectedPorts();

                    // A null port list counts as no ports, so the single-port rule below never
                    // matches it.
                    int? connectedPortsCount = ports == null ? null : ports.Length;

                    // use port, if only one found
                    if (connectedPortsCount == 1)
                        GetInterfaceNameAndProtocolOfFirstAssignPort(out selectedPort, communicationHandler, ref selectedInterfaceName);
                }
            }

            var protocolInfo = new Tuple<CommType, string, string>(selectedProtocol, selectedPort, selectedInterfaceName);
            return protocolInfo;
        }


        public void InitProtocol(CommType protocolType, ICommHandler handler, byte? customRootAddress = null)
        {
            // Registering the same type twice is ignored. The first handler and root address stay
            // in place and no second subscription is added.
            if (!_protocols.ContainsKey(protocolType))
            {
                var communicationLayer = new CommunicationLayer();

                communicationLayer.SetProtocol(protocolType, handler);
                _protocols.Add(protocolType, communicationLayer);
                // The layout is created together with the layer, so every registered protocol
                // always has a map of its own.
                _networkLayout.Add(protocolType, CreateNetworkLayout(protocolType, customRootAddress));
                
                communicationLayer.MessageReceived += OnMessageReceived;
            }
        }

        public void StopServices()
        {
            // there is a possibility that these can get accessed from multiple threads while we are stopping the services
            lock (_protocols)
            {
                foreach (var commLayer in _protocols)
                {
                    // Each layer is stopped before it is disconnected, and it is unsubscribed so
                    // its later messages no longer reach the collector.
                    commLayer.Value.Stop();
                    commLayer.Value.Disconnect();
                    commLayer.Value.MessageReceived -= OnMessageReceived;
                }

                // After clearing, every per-protocol call throws or falls back to a default until
                // InitProtocol is called again.
                _protocols.Clear();
            }

            _networkLayout.Clear();
        }

        public NetworkLayout.NetworkLayout GetNetworkLayout(CommType type)
        {
            if (_networkLayout.ContainsKey(type))
            {
                return _networkLayout[type];
            }
            
            // Null here means the protocol was never initialised or services were stopped.
            return null;
        }

        public void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            this.DataContainerRead(node, dc, addr, numberOffBytes, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        /// <summary>
        /// Each read gets a fresh transaction id. The id is the only link between this request and
        /// the replies the collector later receives.
        /// </summary>
        public void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // create new transactionId for every interrogation
            var transactionId = CreateTransactionId();
            var message = new CommunicationMessage
            {
                Type = CommLayerInterface.MessageType.DcRead,
                Node = node,
                DC = dc,
                Addr = addr,
                NrOfBytes = numberOffBytes,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            // start collecting data before the message is sent, so a reply that comes at once finds
            // its handler and the caller already holds its transaction id
            StartDataCollection(transactionId, dataChangedHandler, transactionIdHandler);

            SendMessage(node, message);
        }

        public void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            this.DataContainerWrite(node, dc, addr, data, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        public void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // create new transactionId for every interrogation
            var transactionId = CreateTransactionId();
            var message = new CommunicationMessage
            {
                Type = CommLayerInterface.MessageType.DcWrite,
                Node = node,
                DC = dc,
                Addr = addr,
                Data = data,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            // start collecting data before the message is sent, so a reply that comes at once finds
            // its handler and the caller already holds its transaction id
            StartDataCollection(transactionId, dataChangedHandler, transactionIdHandler);

            SendMessage(node, message);
        }

        public void CmdRead(NetworkNode node, int[] cmdId, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            CmdRead(node, cmdId, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        public void CmdRead(NetworkNode node, int[] cmdId, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // create new transactionId for every interrogation
            var transactionId = CreateTransactionId();
            var message = new CommunicationMessage
            {
                Type = CommLayerInterface.MessageType.CmdRead,
                Cmd = cmdId,
                Node = node,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            // start collecting data before the message is sent, so a reply that comes at once finds
            // its handler and the caller already holds its transaction id
            StartDataCollection(transactionId, dataChangedHandler, transactionIdHandler);

            SendMessage(node, message);
        }

        public void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            CmdWrite(node, cmdId, data, DateTime.Now, dataChangedHandler, transactionIdHandler);
        }

        public void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // create new transactionId for every interrogation
            var transactionId = CreateTransactionId();
            var message = new CommunicationMessage
            {
                Type = CommLayerInterface.MessageType.CmdWrite,
                Cmd = cmdId,
                Node = node,
                Data = data,
                ScheduleTime = sendTime,
                TransactionId = transactionId
            };

            // start collecting data before the message is sent, so a reply that comes at once finds
            // its handler and the caller already holds its transaction id
            StartDataCollection(transactionId, dataChangedHandler, transactionIdHandler);

            SendMessage(node, message);
        }

        public Commands GetCommands(CommType type)
        {
            if (_protocols.ContainsKey(type))
            {
                return _protocols[type].GetCommands();
            }
            // An unregistered type yields an empty command set rather than an exception.
            return new Commands();
        }

        public void AbortCommunication()
        {
            // This goes through CurrentCommType, so calling it before any protocol has been
            // selected throws instead of doing nothing.
            if (_protocols.ContainsKey(CurrentCommType))
            {
                _protocols[CurrentCommType].AbortCommunication();
            }
        }

        /// <summary>
        /// A later Instance call then builds a new manager with no protocols, layouts or
        /// transaction history.
        /// </summary>
        internal static void ClearInstance()
        {
            _communicationManager = null;
        }

        private void StartDataCollection(int transactionId, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler)
        {
            // Without a data handler no collection is set up, but the caller still receives the
            // transaction id.
            if (dataChangedHandler != null)
            {
                Collector.RegisterDataChangedHandler(transactionId, dataChangedHandler);
            }

            transactionIdHandler?.Invoke(transactionId);
        }

        private int CreateTransactionId()
        {
            // since int32 can sometimes get really big we need to wrap it back to positive value.
            // Protocol implementations will store transaction id to byte and short value which causes overflow
            if (_transactionId == int.MaxValue)
            {
                _transactionId = 1;
            }

            // The first id after construction is 1, because the counter starts at 0 and is
            // incremented before it is returned.
            _transactionId += 1;

            return _transactionId;
        }

        private NetworkLayout.NetworkLayout CreateNetworkLayout(CommType type, byte? customRootAddress = null)
        {
            var networkLayout = new NetworkLayout.NetworkLayout(type.AddressSpace());
            switch (type)
            {
                case CommType.Dali:
                case CommType.UartAdapter:
                case CommType.DaliUart:
                    // DALI-style roots default to the broadcast destination, and a custom root
                    // address replaces that default only for these three types.
                    networkLayout.Root.Address = customRootAddress == null ? new DaliAddress((byte)CommLayerInterface.DaliDestinationSelection.BroadCast) : new DaliAddress(customRootAddress.Value);
                    break;
                case CommType.ArtNet:
                    networkLayout.Root.Address = DMXAddress.BroadCastAddress;
                    break;
                case CommType.Nfc:
                    // Nfc keeps the default root address but marks it as supporting memory
                    // banks. Other types not listed keep the layout exactly as constructed.
                    networkLayout.Root.SupportsMemoryBanks = true;
                    break;
            }
            return networkLayout;
        }
        
        /// <summary>
        /// Send message to protocol(s) which type matches the nodes type
        /// </summary>
        private void SendMessage(NetworkNode node, CommunicationMessage message)
        {
            // default address space is matched with a protocol type
            // that handles its messages. Next step here is to check
            // node specific communication types (BT, NFC)
            ProtocolType protocolType = node.Type;
            CommType commType;

            // Map commands to matching protocol types. ProtocolType starts with values
            // from Memory bank, but we can extract the int value and subtract 1,
            // since CommType starts from 0. These protocol types has some additional information
            // that we have extracted here: At this point we know that node supports these communications,
            // since the node exist and we send the messages to a protocol that supports the matching node
            switch (protocolType - ProtocolType.MemoryBank1)
            {
                case (int)CommType.Nfc:
                    commType = CommType.Nfc;
                    break;
                case (int)CommType.DaliUart:
                    commType = CommType.DaliUart;
                    break;
                case (int)CommType.Zigbee:
                    commType = CommType.Zigbee;
                    break;
                case (int)CommType.UartAdapter:
                    commType = CommType.UartAdapter;
                    break;
                case (int)CommType.Dali:
                    commType = CommType.Dali;
                    break;
                case (int)CommType.ArtNet:
                    commType = CommType.ArtNet;
                    break;
                default:
                    throw new ArgumentException(Strings.NodeTypeNotSupported);
            }

            // send to the matching protocol
            if (_protocols.ContainsKey(commType))
            {
                _protocols[commType].SendMessage(message);
            }
            else
            {
                // A message no protocol takes fails and carries no data. A sent message keeps its
                // payload, since the protocol's sender sends it later.
                message.Result = Result.Fail;
                message.Data = new byte[0];
            }
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            _dataCollector.MessageReceived(e.Message);
        }

        private void OnCommunicationTypeChanged()
        {
            // The delegate is copied first, so a listener removed concurrently cannot null it
            // between the check and the call.
            var listeners = CommunicationTypeChanged;
            if (listeners == null)
                return;

            listeners(this, new EventArgs());
        }

        /// <summary>
        /// Get the first connected interface and the port to use with it.
        /// </summary>
        /// <param name="interfaceName">Name of the first connected interface.</param>
        /// <param name="communicationHandler">communicationHandler to get the interface from</param>
        /// <param name="selectedPort">Found port param</param>
        private void GetInterfaceNameAndProtocolOfFirstAssignPort(out string interfaceName, ICommHandler communicationHandler, ref string selectedPort)
        {
            // all interfaces are using a common handler. At the moment we are only using 
            // one interface and one port. Get interface from the communication handler 
            // of that interface
            var firstConnectedInterface = communicationHandler.GetFirstConnectedInterface();
            // With no connected interface, the interface name comes back empty and the ref
            // argument keeps the value it came in with.
            if (firstConnectedInterface != null)
            {
                interfaceName = communicationHandler.GetFirstConnectedInterface().Name;

                // Handle usb interface (app) differently than Com or Ftdi interfaces 
                // since the usb interface name is used as a port
                selectedPort = interfaceName.Equals(Protocol.UsbProtocolName) ? communicationHandler.GetPortOfFirstConnectedInterface()?.Name : nameof(Strings.Connected);
            }
            else
            {
                interfaceName = string.Empty;
            }
        }
    }
}
