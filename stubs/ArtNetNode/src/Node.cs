// Stands in for an Art-Net node (an Ethernet-to-DMX gateway) with one RDM fixture on its one DMX
// output port, for ArtNetCommunicationLibrary. It listens for UDP on the address and port given
// (by default 127.0.0.1 and Art-Net's port 6454) and answers to the sender's address and port,
// from its own state:
//   ArtPoll                       -> ArtPollReply: its name, address and the universe of its port;
//   ArtTodRequest for its universe -> ArtTodData listing the fixture's RDM UID;
//   ArtRdm to the fixture's UID    -> the RDM response: GET DEVICE_INFO, GET DEVICE_LABEL, and
//     GET/SET of the memory bank parameter 0x8000 (GET data: bank (2 bytes), address, count; reply:
//     bank, address, the bytes. SET data: bank, address, the bytes; reply: bank, address, count).
//     Any other parameter, and a bank or range the fixture lacks, gets a NACK.
//   mono ArtNetNode.exe [address] [port] [universe] [ports]
// ports (1 to 4, default 1): DMX output ports on the universes from universe on (same Net and
// SubNet); the fixture is on the first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ArtNetNode
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
            var port = args.Length > 1 ? int.Parse(args[1]) : 6454;
            var universe = args.Length > 2 ? int.Parse(args[2]) : 0;
            using (var node = new Node(address, port, universe))
            {
                node.Ports = args.Length > 3 ? int.Parse(args[3]) : 1;
                node.MemoryBanks[0] = new byte[64];
                Console.WriteLine("Art-Net node on " + address + ":" + node.Port + ", universe " + universe);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    /// <summary>
    /// The node and its fixture; the public fields are its state.
    /// </summary>
    public class Node : IDisposable
    {
        private const ushort PID_DEVICE_INFO = 0x0060;
        private const ushort PID_DEVICE_LABEL = 0x0082;
        private const ushort PID_MEMORY_BANK = 0x8000;
        private const ushort NACK_UNKNOWN_PID = 0x0000;
        private const ushort NACK_DATA_OUT_OF_RANGE = 0x0006;
        private static readonly byte[] Header = Encoding.ASCII.GetBytes("Art-Net\0");

        private readonly UdpClient _client;
        private readonly Thread _thread;
        private volatile bool _closed;

        public string ShortName = "Stand-in node";
        public int Universe;
        public int Ports = 1;
        public byte[] FixtureUid = { 0x7F, 0xF0, 0x00, 0x00, 0x00, 0x02 };
        public string FixtureLabel = "Stand-in fixture";
        public ushort ModelId = 1;
        public uint SoftwareVersion = 0x00010002;
        public ushort DmxStartAddress = 1;
        public ushort DmxFootprint = 4;
        public readonly Dictionary<ushort, byte[]> MemoryBanks = new Dictionary<ushort, byte[]>();

        public Node(IPAddress address, int port, int universe)
        {
            Universe = universe;
            _client = new UdpClient(new IPEndPoint(address, port));
            Address = address;
            Port = ((IPEndPoint)_client.Client.LocalEndPoint).Port;
            _thread = new Thread(Listen) { IsBackground = true, Name = "ArtNetNode" };
            _thread.Start();
        }

        public IPAddress Address { get; }

        /// <summary>
        /// The port listened on (the one chosen by the system when 0 was given).
        /// </summary>
        public int Port { get; }

        public void Dispose()
        {
            _closed = true;
            _client.Close();
        }

        /// <summary>
        /// The ArtPollReply (239 bytes) describing this node.
        /// </summary>
        public byte[] PollReply()
        {
            var reply = Packet(0x2100, 229);
            Address.GetAddressBytes().CopyTo(reply, 10);
            reply[14] = 0x36;                                   // Port 6454, low byte first
            reply[15] = 0x19;
            reply[18] = (byte)((Universe >> 8) & 0x7F);         // NetSwitch
            reply[19] = (byte)((Universe >> 4) & 0x0F);         // SubSwitch
            Encoding.ASCII.GetBytes(ShortName).Take(17).ToArray().CopyTo(reply, 26);
            Encoding.ASCII.GetBytes(ShortName).Take(63).ToArray().CopyTo(reply, 44);
            reply[173] = (byte)Ports;                           // NumPorts
            for (var i = 0; i < Ports; i++)
            {
                reply[174 + i] = 0x80;                          // PortTypes: DMX output
                reply[182 + i] = 0x80;                          // GoodOutput: data transmitted
                reply[190 + i] = (byte)((Universe + i) & 0x0F); // SwOut
            }
            return reply;
        }

        private void Listen()
        {
            while (!_closed)
            {
                try
                {
                    var sender = new IPEndPoint(IPAddress.Any, 0);
                    var answer = Answer(_client.Receive(ref sender));
                    if (answer != null)
                        _client.Send(answer, answer.Length, sender);
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private byte[] Answer(byte[] packet)
        {
            if (packet.Length < 12 || !packet.Take(8).SequenceEqual(Header))
                return null;

            switch (packet[8] | (packet[9] << 8))
            {
                case 0x2000:
                    return PollReply();
                case 0x8000:
                    return packet.Length >= 24 && packet[21] == (Universe >> 8)
                        && packet.Skip(24).Take(packet[23]).Contains((byte)Universe) ? TodData() : null;
                case 0x8300:
                    return packet.Length >= 24 + 26 && packet[21] == (Universe >> 8) && packet[23] == (byte)Universe
                        ? RdmAnswer(packet.Skip(24).ToArray()) : null;
                default:
                    return null;
            }
        }

        private byte[] TodData()
        {
            var tod = Packet(0x8100, 24);
            tod[12] = 1;                                        // RdmVer
            tod[13] = 1;                                        // Port
            tod[21] = (byte)(Universe >> 8);                    // Net
            tod[23] = (byte)Universe;                           // Address
            tod[25] = 1;                                        // UidTotal
            tod[27] = 1;                                        // UidCount
            FixtureUid.CopyTo(tod, 28);
            return tod;
        }

        private byte[] RdmAnswer(byte[] request)
        {
            var length = request[2];
            if (request[0] != 0xCC || length < 24 || request.Length < length + 2 || !request.Skip(3).Take(6).SequenceEqual(FixtureUid)
                || (request[length] << 8 | request[length + 1]) != Checksum(request, length))
                return null;

            var command = request[20];
            var pid = (ushort)(request[21] << 8 | request[22]);
            var data = request.Skip(24).Take(request[23]).ToArray();
            byte[] reply;
            ushort nack = NACK_UNKNOWN_PID;
            if (command == 0x20 && pid == PID_DEVICE_INFO)
                reply = new byte[] { 0x01, 0x00, (byte)(ModelId >> 8), (byte)ModelId, 0x01, 0x00,
                    (byte)(SoftwareVersion >> 24), (byte)(SoftwareVersion >> 16), (byte)(SoftwareVersion >> 8), (byte)SoftwareVersion,
                    (byte)(DmxFootprint >> 8), (byte)DmxFootprint, 1, 1, (byte)(DmxStartAddress >> 8), (byte)DmxStartAddress, 0, 0, 0 };
            else if (command == 0x20 && pid == PID_DEVICE_LABEL)
                reply = Encoding.ASCII.GetBytes(FixtureLabel).Take(32).ToArray();
            else if (pid == PID_MEMORY_BANK && (command == 0x20 || command == 0x30) && data.Length >= 4)
                reply = MemoryBank(command == 0x20, data, out nack);
            else
                reply = null;

            return Response(request, reply ?? new[] { (byte)(nack >> 8), (byte)nack }, reply != null);
        }

        private byte[] MemoryBank(bool get, byte[] data, out ushort nack)
        {
            nack = NACK_DATA_OUT_OF_RANGE;
            byte[] bank;
            var address = data[2];
            var count = get ? data[3] : data.Length - 3;
            if (!MemoryBanks.TryGetValue((ushort)(data[0] << 8 | data[1]), out bank) || address + count > bank.Length)
                return null;

            if (get)
                return data.Take(3).Concat(bank.Skip(address).Take(count)).ToArray();

            Array.Copy(data, 3, bank, address, count);
            return data.Take(3).Concat(new[] { (byte)count }).ToArray();
        }

        /// <summary>
        /// The ArtRdm packet with the RDM response to the request: ACK with the data, or NACK with
        /// the reason.
        /// </summary>
        private byte[] Response(byte[] request, byte[] data, bool ack)
        {
            var length = 24 + data.Length;
            var response = new byte[length + 2];
            Array.Copy(request, 0, response, 0, 24);
            response[2] = (byte)length;
            Array.Copy(request, 9, response, 3, 6);             // to the requester
            FixtureUid.CopyTo(response, 9);                     // from the fixture
            response[16] = ack ? (byte)0x00 : (byte)0x02;       // ACK or NACK_REASON
            response[17] = 0;                                   // message count
            response[20] = (byte)(request[20] + 1);             // GET/SET_COMMAND_RESPONSE
            response[23] = (byte)data.Length;
            data.CopyTo(response, 24);
            var checksum = Checksum(response, length);
            response[length] = (byte)(checksum >> 8);
            response[length + 1] = (byte)checksum;

            var packet = Packet(0x8300, 14 + response.Length);
            packet[12] = 1;                                     // RdmVer
            packet[21] = (byte)(Universe >> 8);                 // Net
            packet[23] = (byte)Universe;                        // Address
            response.CopyTo(packet, 24);
            return packet;
        }

        private static ushort Checksum(byte[] message, int length)
        {
            var sum = 0;
            for (var i = 0; i < length; i++)
                sum += message[i];
            return (ushort)sum;
        }

        /// <summary>
        /// An Art-Net packet of the OpCode with a zeroed payload of the given length, ProtVer 14.
        /// </summary>
        private static byte[] Packet(int opCode, int payloadLength)
        {
            var packet = new byte[10 + payloadLength];
            Header.CopyTo(packet, 0);
            packet[8] = (byte)opCode;
            packet[9] = (byte)(opCode >> 8);
            packet[11] = 14;
            return packet;
        }
    }
}
