using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using SocketException = System.Net.Sockets.SocketException;
using System.Text;
using System.Threading;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace ArtNetCommunicationLibrary
{
    /// <summary>
    /// The ArtNet protocol handler. Discover sends ArtPoll and adds one node per output port of
    /// every answering Art-Net node, whose universes GetUniverses lists. Identify asks the ports of
    /// the chosen universe for their RDM fixtures (ArtTodRequest) and reads each fixture's device
    /// info and label over RDM (ArtRdm). Send reads and writes a fixture's memory banks over RDM.
    /// Where the packets go is set by ArtNetSettings.
    /// </summary>
    internal class ArtNetCommHandler : ICommHandler, IDiscover, IUniverse
    {
        private const ushort PID_DEVICE_INFO = 0x0060;
        private const ushort PID_DEVICE_LABEL = 0x0082;

        /// <summary>
        /// Manufacturer-specific parameter for memory bank access. GET data: bank (2 bytes),
        /// address, count; the reply: bank, address, the bytes read. SET data: bank, address, the
        /// bytes to write; the reply: bank, address, count written.
        /// </summary>
        private const ushort PID_MEMORY_BANK = 0x8000;

        private const byte GET_COMMAND = 0x20;
        private const byte SET_COMMAND = 0x30;
        private const byte RESPONSE_ACK = 0x00;
        private const int ARTRDM_HEADER_LENGTH = 14;
        private const int RDM_HEADER_LENGTH = 24;
        private const int MEMORY_BANK_CHUNK = 200;

        /// <summary>
        /// RDM source UID of this controller (the prototyping manufacturer id 7FF0).
        /// </summary>
        private static readonly byte[] ControllerUid = { 0x7F, 0xF0, 0x00, 0x00, 0x00, 0x01 };

        private readonly ArtNetSettings _settings;
        private readonly Queue<CommunicationMessage> _messageQueue = new Queue<CommunicationMessage>();
        private readonly List<ControllerEventArgs> _replies = new List<ControllerEventArgs>();
        private readonly HashSet<int> _universes = new HashSet<int>();
        private readonly List<string> _identified = new List<string>();
        private readonly object _rdmLock = new object();
        private readonly ManualResetEventSlim _rdmReplied = new ManualResetEventSlim();
        private CancellationTokenSource _abort = new CancellationTokenSource();
        private UdpHandler _udpHandler;
        private ArtNetTransport _transport;
        private Func<ArtNetPacket, bool> _collected;
        private byte _transactionNumber;
        private byte[] _rdmReply;
        private int? _universe;

        internal ArtNetCommHandler(ArtNetSettings settings)
        {
            _settings = settings;
        }

        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;
        public event EventHandler<LogEventArgs> LogMessageEvent;
        public event EventHandler MessageReceivedEvent;
        public event EventHandler<StringEventArgs> UpdateProgress;
        public event EventHandler<DiscoverResultEventArgs> DiscoveryDone;
        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;
        public event EventHandler<IdentifyResultEventArgs> IdentifyDone;
        public event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent;

        public CommunicationSetting Settings { get; set; } = new CommunicationSetting();

        public bool SniffingAvailable => false;

        #region Interface and connection

        public bool IsUsbInterfaceDetected() => false;

        /// <summary>
        /// The one "port" of Art-Net: the address the packets are sent to.
        /// </summary>
        public ItemValue[] GetConnectedPorts()
        {
            var address = _settings.TargetAddress.ToString();
            return new[] { new ItemValue { Name = address, Value = address } };
        }

        public bool FindSelectedPort(string selectedPort, string selectedInterface)
        {
            return string.IsNullOrEmpty(selectedPort) || GetConnectedPorts().Any(port => port.Name == selectedPort);
        }

        public ItemValue GetFirstConnectedInterface() => GetConnectedPorts()[0];

        public ItemValue GetPortOfFirstConnectedInterface() => GetConnectedPorts()[0];

        public CommunicationSetting ChangeInterfaceAndPortInSettings(string interfaceStr, string port) => Settings;

        public bool CanCommunicateWithNetworkNode(NetworkNode node) => node?.Type == ProtocolType.ArtNetProtocol;

        public VirtualDeviceProperties GetVirtualDeviceProperties() => new VirtualDeviceProperties(true, true, false, true, false, false);

        public Commands GetCommands() => new Commands();

        /// <summary>
        /// The RDM UIDs of the fixtures found by the last identification.
        /// </summary>
        public List<string> GetDeviceAddresses()
        {
            lock (_identified)
                return _identified.ToList();
        }

        public string GetApplication() => ArtNetCommHandlerStrings.ArtNetCommHandler_Application;

        public string GetApplicationUniqueId() => _settings.TargetAddress.ToString();

        /// <summary>
        /// Art-Net needs no interface device, so there is no interface firmware or hardware version.
        /// </summary>
        public string GetVersion() => null;

        public byte? GetHardwareVersion() => null;

        public void ShowSettingsWindow()
        {
            // The addresses are application settings (see ArtNetSettings).
        }

        /// <summary>
        /// Opens the UDP socket on the local port of the settings.
        /// </summary>
        public InterfaceConnectionStatus Connect()
        {
            var status = InterfaceConnectionStatus.Connected;
            if (_transport == null)
            {
                try
                {
                    _udpHandler = new UdpHandler(_settings.LocalPort, _settings.Port);
                    _transport = new ArtNetTransport(_udpHandler);
                    _transport.PacketArrived += OnPacketArrived;
                }
                catch (SocketException)
                {
                    status = InterfaceConnectionStatus.ConnectionFailed;
                }
            }

            ConnectionStatusChanged?.Invoke(this, new ConnectionEventArgs(status));
            return status;
        }

        public bool Disconnect()
        {
            if (_transport != null)
            {
                _transport.PacketArrived -= OnPacketArrived;
                _transport = null;
                _udpHandler.Dispose();
                _udpHandler = null;
                ConnectionStatusChanged?.Invoke(this, new ConnectionEventArgs(InterfaceConnectionStatus.Disconnected));
            }

            return true;
        }

        /// <summary>
        /// Ends the waits of the discovery, identification or transfer running now.
        /// </summary>
        public void AbortCommunication()
        {
            _abort.Cancel();
        }

        public ConnectionStatus GetConnectionStatus()
        {
            return new ConnectionStatus(_transport != null ? InterfaceConnectionStatus.Connected : InterfaceConnectionStatus.NotConnected,
                GetApplication(), _settings.TargetAddress.ToString());
        }

        public void Dispose()
        {
            Disconnect();
        }

        #endregion

        #region Messages

        /// <summary>
        /// Reads (DcRead) or writes (DcWrite) a fixture's memory bank over RDM, then queues the
        /// message with its result for GetLastMessage.
        /// </summary>
        public void Send(CommunicationMessage message)
        {
            var device = message.Node?.NodeInfo as ArtNetNodeInfo;
            var result = ResultValue.Failed;
            if (device?.DeviceIdentifier != null && IsConnected())
            {
                var token = StartOperation();
                if (message.Type == MessageType.DcRead)
                    result = ReadMemoryBank(device, message, token);
                else if (message.Type == MessageType.DcWrite)
                    result = WriteMemoryBank(device, message, token);
            }

            message.Result = result.ToCommResult();
            message.TimeStamp = DateTime.Now;
            lock (_messageQueue)
                _messageQueue.Enqueue(message);
            MessageReceivedEvent?.Invoke(this, EventArgs.Empty);
        }

        public CommunicationMessage GetLastMessage()
        {
            lock (_messageQueue)
                return _messageQueue.Dequeue();
        }

        private ResultValue ReadMemoryBank(ArtNetNodeInfo device, CommunicationMessage message, CancellationToken token)
        {
            var request = new RdmDataRequest(null, message.DC, message.Addr, message.NrOfBytes, RdmDataRequest.AccessType2.Read);
            for (var offset = 0; offset < request.NumberOfBytes && request.GetResult() == ResultValue.None; offset += MEMORY_BANK_CHUNK)
            {
                var packetId = (byte)(offset / MEMORY_BANK_CHUNK);
                var count = (byte)Math.Min(MEMORY_BANK_CHUNK, request.NumberOfBytes - offset);
                request.AddPacket(packetId);
                var data = MemoryBankData(request.MemoryBank, request.Address + offset, new[] { count });
                var result = RdmRequest(device, GET_COMMAND, PID_MEMORY_BANK, data, token, out var reply);
                if (result == ResultValue.Success && reply.Length == 3 + count)
                {
                    request.SetPacketData(packetId, reply.Skip(3).ToArray());
                    request.MarkPacketReceived(packetId);
                }
                else
                {
                    request.SetResult(result == ResultValue.Success ? ResultValue.NoData : result);
                }
            }

            if (request.AllPacketsReceived())
                request.SetResult(ResultValue.Success);
            message.Data = request.CombinedData;
            return request.GetResult();
        }

        private ResultValue WriteMemoryBank(ArtNetNodeInfo device, CommunicationMessage message, CancellationToken token)
        {
            var request = new RdmDataRequest(null, message.DC, message.Addr, message.Data, RdmDataRequest.AccessType2.Write);
            var bytes = request.CombinedData;
            for (var offset = 0; offset < bytes.Length && request.GetResult() == ResultValue.None; offset += MEMORY_BANK_CHUNK)
            {
                var packetId = (byte)(offset / MEMORY_BANK_CHUNK);
                request.AddPacket(packetId);
                var data = MemoryBankData(request.MemoryBank, request.Address + offset, bytes.Skip(offset).Take(MEMORY_BANK_CHUNK).ToArray());
                var result = RdmRequest(device, SET_COMMAND, PID_MEMORY_BANK, data, token, out _);
                if (result == ResultValue.Success)
                    request.MarkPacketReceived(packetId);
                else
                    request.SetResult(result);
            }

            if (request.AllPacketsReceived())
                request.SetResult(ResultValue.Success);
            return request.GetResult();
        }

        private static byte[] MemoryBankData(ushort memoryBank, int address, byte[] data)
        {
            return new[] { (byte)(memoryBank >> 8), (byte)memoryBank, (byte)address }.Concat(data).ToArray();
        }

        #endregion

        #region Discovery

        /// <summary>
        /// Polls the nodes and puts one node per output port under rootNode, in place of its
        /// former nodes.
        /// </summary>
        public void Discover(NetworkNode rootNode)
        {
            if (!IsConnected())
            {
                DiscoveryDone?.Invoke(this, new DiscoverResultEventArgs(Status.Failed));
                return;
            }

            var token = StartOperation();
            DiscoverStatusEvent?.Invoke(this, new DiscoverStatusEventArgs(ArtNetCommHandlerStrings.ArtNetCommHandler_SearchingNodes, 0));
            // PacketCodec reads an ArtPollReply as a BlockRecord, whose OpCode comes from the hidden
            // number table, so the replies are taken by their class.
            var replies = Collect(packet => packet is BlockRecord, PacketCodec.CreateDefaultPacket(), _settings.TargetAddress.GetAddressBytes(), token);
            if (replies == null)
            {
                DiscoveryDone?.Invoke(this, new DiscoverResultEventArgs(Status.Aborted));
                return;
            }

            lock (_universes)
                _universes.Clear();
            rootNode.ClearNodes();
            foreach (var reply in replies)
            {
                // ArtPollReply after the OpCode: NetSwitch at 8, SubSwitch 9, ShortName 16-33,
                // NumPortsLo 163, SwOut 180-183.
                var data = reply.Packet.GetData();
                if (data.Length < 184)
                    continue;

                var name = Encoding.ASCII.GetString(data, 16, 18).TrimEnd('\0');
                for (var port = 0; port < Math.Min((int)data[163], 4); port++)
                {
                    var universe = ((data[8] & 0x7F) << 8) | ((data[9] & 0x0F) << 4) | (data[180 + port] & 0x0F);
                    lock (_universes)
                        _universes.Add(universe);
                    rootNode.AddNode(new NetworkNode(ProtocolType.ArtNetProtocol)
                    {
                        Name = name,
                        NodeInfo = new ArtNetNodeInfo { ControllerIpAddress = new IPAddress(reply.Address).ToString(), ControllerPort = (byte)port, Universe = universe }
                    });
                }
            }

            DiscoverStatusEvent?.Invoke(this, new DiscoverStatusEventArgs(ArtNetCommHandlerStrings.ArtNetCommHandler_SearchingNodes, rootNode.Nodes.Count()));
            DiscoveryDone?.Invoke(this, new DiscoverResultEventArgs(Status.Ok));
        }

        /// <summary>
        /// Asks every port node of the chosen universe (all, when none is chosen) for its RDM
        /// fixtures and puts a device node per fixture under it.
        /// </summary>
        public void Identify(NetworkNode rootNode)
        {
            if (!IsConnected())
            {
                IdentifyDone?.Invoke(this, new IdentifyResultEventArgs(Status.Failed));
                return;
            }

            var token = StartOperation();
            lock (_identified)
                _identified.Clear();
            foreach (var portNode in rootNode.Nodes)
            {
                var port = portNode.NodeInfo as ArtNetNodeInfo;
                if (port == null || (_universe.HasValue && port.Universe != _universe.Value))
                    continue;

                IdentifyStatusEvent?.Invoke(this, new IdentifyStatusEventArgs(ArtNetCommHandlerStrings.ArtNetCommHandler_SearchingFixtures, _identified.Count));
                // ArtTodRequest after the OpCode: ProtVer 14, Net at 11, AdCount 13, Address 14.
                var request = new byte[46];
                request[1] = 14;
                request[11] = (byte)(port.Universe >> 8);
                request[13] = 1;
                request[14] = (byte)port.Universe;
                var replies = Collect(packet => packet.OpCode == OpCode.ArtTodData, new ArtNetPacket(OpCode.ArtTodRequest, request), IPAddress.Parse(port.ControllerIpAddress).GetAddressBytes(), token);
                if (replies == null)
                {
                    IdentifyDone?.Invoke(this, new IdentifyResultEventArgs(Status.Aborted));
                    return;
                }

                portNode.ClearNodes();
                foreach (var reply in replies)
                {
                    // ArtTodData after the OpCode: Net at 11, Address 13, UidCount 17, the UIDs from 18.
                    var data = reply.Packet.GetData();
                    if (data.Length < 18 || ((data[11] << 8) | data[13]) != port.Universe)
                        continue;

                    for (var uid = 18; uid + 6 <= Math.Min(data.Length, 18 + data[17] * 6); uid += 6)
                        portNode.AddNode(IdentifyFixture(port, data, uid, token));
                }
            }

            IdentifyStatusEvent?.Invoke(this, new IdentifyStatusEventArgs(ArtNetCommHandlerStrings.ArtNetCommHandler_SearchingFixtures, _identified.Count));
            IdentifyDone?.Invoke(this, new IdentifyResultEventArgs(Status.Ok));
        }

        /// <summary>
        /// A device node for the fixture with the UID at uidOffset, named by its RDM label, with
        /// its software version and DMX start address from its RDM device info.
        /// </summary>
        private DeviceNode IdentifyFixture(ArtNetNodeInfo port, byte[] data, int uidOffset, CancellationToken token)
        {
            var uid = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}:{2:X2}{3:X2}{4:X2}{5:X2}",
                data[uidOffset], data[uidOffset + 1], data[uidOffset + 2], data[uidOffset + 3], data[uidOffset + 4], data[uidOffset + 5]);
            var info = new ArtNetNodeInfo { ControllerIpAddress = port.ControllerIpAddress, ControllerPort = port.ControllerPort, Universe = port.Universe, DeviceIdentifier = uid };
            var device = new DeviceNode(ProtocolType.ArtNetProtocol) { Name = uid, NodeInfo = info, SupportsMemoryBanks = true };
            lock (_identified)
                _identified.Add(uid);

            // DEVICE_INFO: software version at 6-9, DMX start address at 14-15.
            if (RdmRequest(info, GET_COMMAND, PID_DEVICE_INFO, new byte[0], token, out var deviceInfo) == ResultValue.Success && deviceInfo.Length >= 19)
            {
                info.Revision = (deviceInfo[6] << 24) | (deviceInfo[7] << 16) | (deviceInfo[8] << 8) | deviceInfo[9];
                info.DmxAddress = (deviceInfo[14] << 8) | deviceInfo[15];
                device.Version = info.Revision.Value.ToString(CultureInfo.InvariantCulture);
                device.VersionRead = true;
            }

            if (RdmRequest(info, GET_COMMAND, PID_DEVICE_LABEL, new byte[0], token, out var label) == ResultValue.Success)
            {
                device.Name = Encoding.ASCII.GetString(label);
                device.NameRead = true;
            }

            return device;
        }

        public bool AbortDiscover()
        {
            AbortCommunication();
            return true;
        }

        public bool AbortIdentify()
        {
            AbortCommunication();
            return true;
        }

        public bool AbortSupported() => true;

        #endregion

        #region Universes

        /// <summary>
        /// The universes of the output ports found by the last discovery, in ascending order.
        /// </summary>
        public List<int> GetUniverses()
        {
            lock (_universes)
                return _universes.OrderBy(universe => universe).ToList();
        }

        /// <summary>
        /// Identification looks for fixtures on this universe only.
        /// </summary>
        public void ChangeUniverse(int universe)
        {
            _universe = universe;
        }

        #endregion

        #region Packets

        private bool IsConnected() => _transport != null || Connect() == InterfaceConnectionStatus.Connected;

        /// <summary>
        /// A token that AbortCommunication cancels; an abort ends only the operations running then.
        /// </summary>
        private CancellationToken StartOperation()
        {
            if (_abort.IsCancellationRequested)
                _abort = new CancellationTokenSource();
            return _abort.Token;
        }

        /// <summary>
        /// Sends the packet and gathers the replies that the filter takes for the reply timeout;
        /// null when aborted meanwhile.
        /// </summary>
        private List<ControllerEventArgs> Collect(Func<ArtNetPacket, bool> filter, ArtNetPacket packet, byte[] address, CancellationToken token)
        {
            lock (_replies)
            {
                _replies.Clear();
                _collected = filter;
            }

            _transport.SendPacket(packet, address);
            var aborted = token.WaitHandle.WaitOne(_settings.ReplyTimeout);
            lock (_replies)
            {
                _collected = null;
                return aborted ? null : _replies.ToList();
            }
        }

        /// <summary>
        /// Sends one RDM request to the fixture in an ArtRdm packet and waits for the reply with
        /// its transaction number. Success with the reply's parameter data on an ACK; Failed on
        /// any other response type; TimeOut without a reply.
        /// </summary>
        private ResultValue RdmRequest(ArtNetNodeInfo device, byte command, ushort pid, byte[] parameterData, CancellationToken token, out byte[] replyData)
        {
            replyData = null;
            lock (_rdmLock)
            {
                var transport = _transport;
                if (transport == null)
                    return ResultValue.Failed;

                var length = RDM_HEADER_LENGTH + parameterData.Length;
                var message = new byte[length + 2];
                message[0] = 0xCC;
                message[1] = 0x01;
                message[2] = (byte)length;
                var uid = device.DeviceIdentifier.Replace(":", string.Empty);
                for (var i = 0; i < 6; i++)
                    message[3 + i] = byte.Parse(uid.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                ControllerUid.CopyTo(message, 9);
                message[15] = ++_transactionNumber;
                message[16] = 1;
                message[20] = command;
                message[21] = (byte)(pid >> 8);
                message[22] = (byte)pid;
                message[23] = (byte)parameterData.Length;
                parameterData.CopyTo(message, RDM_HEADER_LENGTH);
                var checksum = Calculation.Calculate16BitAdditiveCrc(message);
                message[length] = (byte)(checksum >> 8);
                message[length + 1] = (byte)checksum;

                // ArtRdm after the OpCode: ProtVer 14, RdmVer 1, Net at 11, Address 13, the RDM message.
                var payload = new byte[ARTRDM_HEADER_LENGTH + message.Length];
                payload[1] = 14;
                payload[2] = 1;
                payload[11] = (byte)(device.Universe >> 8);
                payload[13] = (byte)device.Universe;
                message.CopyTo(payload, ARTRDM_HEADER_LENGTH);

                _rdmReplied.Reset();
                transport.SendPacket(new ArtNetPacket(OpCode.ArtRdm, payload), IPAddress.Parse(device.ControllerIpAddress).GetAddressBytes());
                if (WaitHandle.WaitAny(new[] { _rdmReplied.WaitHandle, token.WaitHandle }, _settings.ReplyTimeout) != 0)
                    return ResultValue.TimeOut;

                var reply = _rdmReply;
                replyData = reply.Skip(RDM_HEADER_LENGTH).Take(reply[23]).ToArray();
                return reply[16] == RESPONSE_ACK ? ResultValue.Success : ResultValue.Failed;
            }
        }

        private void OnPacketArrived(object sender, ControllerEventArgs e)
        {
            if (e.Packet.OpCode == OpCode.ArtRdm)
            {
                // A GET or SET response with the transaction number of the waiting request.
                var rdm = e.Packet.GetData().Skip(ARTRDM_HEADER_LENGTH).ToArray();
                if (rdm.Length >= RDM_HEADER_LENGTH + 2 && rdm.Length >= RDM_HEADER_LENGTH + 2 + rdm[23] && rdm[0] == 0xCC
                    && (rdm[20] == GET_COMMAND + 1 || rdm[20] == SET_COMMAND + 1) && rdm[15] == _transactionNumber)
                {
                    _rdmReply = rdm;
                    _rdmReplied.Set();
                }

                return;
            }

            lock (_replies)
            {
                if (_collected != null && _collected(e.Packet))
                    _replies.Add(e);
            }
        }

        #endregion
    }
}
