// Stands in for a wireless ZigBee device next to the dongle: its addresses, network, endpoint,
// clusters, attributes, groups and memory banks, and how it answers the ZCL frames it gets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZigbeeDongle
{
    internal class SimulatedNode
    {
        private const byte ServerToClient = 0x18;
        private const byte ClusterSpecific = 0x01;
        private const byte UnsupportedAttribute = 0x86;
        private static readonly ushort[] GroupAttributes = { 0x4030, 0x4031, 0x4032, 0x4040, 0x4050 };

        public ulong Ieee;
        public ushort Nwk;
        public bool Router;
        public ulong Network;
        public byte Endpoint;
        public uint Capabilities;
        public HashSet<ushort> Clusters = new HashSet<ushort>();
        public bool LinksByButton;
        public Dictionary<Tuple<ushort, ushort>, object> Attributes = new Dictionary<Tuple<ushort, ushort>, object>();
        public Dictionary<Tuple<byte, byte>, byte[]> Memory = new Dictionary<Tuple<byte, byte>, byte[]>();
        public List<ushort> AdditionalAreas = new List<ushort>();

        /// <summary>
        /// ZigBeeNode.DeviceType numbering: 1 router, 2 end device.
        /// </summary>
        public byte DeviceType
        {
            get { return (byte)(Router ? 1 : 2); }
        }

        public ushort ControlArea
        {
            get { return Number(0x0015, 0x4030); }
        }

        /// <summary>
        /// The groups the node is in: its non-zero commissioning group ids.
        /// </summary>
        public IEnumerable<ushort> Groups
        {
            get { return GroupAttributes.Select(id => Number(0x0015, id)).Where(id => id != 0); }
        }

        public ushort Number(ushort cluster, ushort attribute)
        {
            object value;
            return Attributes.TryGetValue(Tuple.Create(cluster, attribute), out value) && value is ushort ? (ushort)value : (ushort)0;
        }

        /// <summary>
        /// The reply frame to a frame of the cluster, or null when the node keeps quiet.
        /// </summary>
        public byte[] Answer(ushort cluster, byte[] frame, IList<SimulatedNode> network)
        {
            if (!Clusters.Contains(cluster) || frame.Length < 3)
            {
                return null;
            }
            int header = (frame[0] & 0x04) != 0 ? 5 : 3;
            byte sequence = frame[header - 2];
            byte command = frame[header - 1];
            Reader payload = new Reader(frame, header);
            List<byte> reply = new List<byte>();
            if ((frame[0] & ClusterSpecific) == 0)
            {
                switch (command)
                {
                    case 0x00:
                        while (!payload.AtEnd)
                        {
                            ReadAttribute(cluster, payload.U16(), reply);
                        }
                        return Frame(false, sequence, 0x01, reply);
                    case 0x02:
                        while (!payload.AtEnd)
                        {
                            ushort id = payload.U16();
                            Attributes[Tuple.Create(cluster, id)] = payload.U8() == 0x21 ? (object)payload.U16() : Encoding.ASCII.GetString(payload.Bytes(payload.U8()));
                        }
                        return Frame(false, sequence, 0x04, new List<byte> { 0x00 });
                }
                return null;
            }
            List<SimulatedNode> area = network.Where(n => n.ControlArea == ControlArea && ControlArea != 0).ToList();
            switch ((cluster << 8) | command)
            {
                case 0x001500: // Commissioning: Restart Device
                    return Frame(true, sequence, 0x00, new List<byte> { 0x00 });
                case 0x000402: // Groups: Get Group Membership
                    List<ushort> asked = Enumerable.Range(0, payload.U8()).Select(i => payload.U16()).ToList();
                    List<ushort> member = asked.Where(id => Groups.Contains(id)).ToList();
                    if (member.Count == 0)
                    {
                        return null;
                    }
                    reply.Add(0xFF);
                    reply.Add((byte)member.Count);
                    member.ForEach(id => U16(reply, id));
                    return Frame(true, sequence, 0x02, reply);
                case 0xFC0101: // Control Area Information: Get Device Count
                    return Frame(true, sequence, 0x01, new List<byte> { (byte)area.Count });
                case 0xFC0102: // Query Device List
                    uint capabilities = payload.U32();
                    List<SimulatedNode> listed = area.Where(n => (n.Capabilities & capabilities) == capabilities).ToList();
                    reply.Add((byte)listed.Count);
                    listed.ForEach(n => U16(reply, n.Nwk));
                    return Frame(true, sequence, 0x02, reply);
                case 0xFC0103: // Get Query Device Info
                    ushort nwk = payload.U16();
                    SimulatedNode node = network.FirstOrDefault(n => n.Nwk == nwk);
                    if (node == null)
                    {
                        return null;
                    }
                    reply.AddRange(BitConverter.GetBytes(node.Ieee));
                    reply.Add(node.DeviceType);
                    reply.AddRange(BitConverter.GetBytes(node.Capabilities));
                    return Frame(true, sequence, 0x03, reply);
                case 0xFC0200: // Area Assignment: Get Area Assignment
                    ushort assigned = payload.U16();
                    if (Number(0x0015, 0x4040) != assigned)
                    {
                        return null;
                    }
                    U16(reply, assigned);
                    return Frame(true, sequence, 0x00, reply);
                case 0xFC0300: // Monitor Configuration: Get Additional Area List
                    U16(reply, ControlArea);
                    reply.Add((byte)AdditionalAreas.Count);
                    AdditionalAreas.ForEach(id => U16(reply, id));
                    return Frame(true, sequence, 0x00, reply);
                case 0xFC0301: // Set Additional Area List
                    if (payload.U16() == ControlArea)
                    {
                        AdditionalAreas = Enumerable.Range(0, payload.U8()).Select(i => payload.U16()).ToList();
                    }
                    return null;
                case 0x112200: // Data Transfer: an ILI message of data type 0
                    return payload.U8() == 0x00 ? Tunnel(sequence, payload) : null;
            }
            return null;
        }

        private void ReadAttribute(ushort cluster, ushort id, List<byte> reply)
        {
            object value;
            U16(reply, id);
            if (!Attributes.TryGetValue(Tuple.Create(cluster, id), out value))
            {
                reply.Add(UnsupportedAttribute);
                return;
            }
            reply.Add(0x00);
            if (value is ushort)
            {
                reply.Add(0x21);
                U16(reply, (ushort)value);
                return;
            }
            byte[] text = Encoding.ASCII.GetBytes((string)value);
            reply.Add(0x42);
            reply.Add((byte)text.Length);
            reply.AddRange(text);
        }

        /// <summary>
        /// Memory bank read (0x3F0C: bank, subbank, address, length) and write (0x3F0D: bank,
        /// subbank, address, count, data); status 1 for a bank the node lacks or a range beyond it.
        /// </summary>
        private byte[] Tunnel(byte sequence, Reader payload)
        {
            ushort opCode = payload.U16();
            byte[] bank;
            bool known = Memory.TryGetValue(Tuple.Create(payload.U8(), payload.U8()), out bank);
            byte address = payload.U8();
            byte count = payload.U8();
            bool fits = known && address + count <= bank.Length;
            List<byte> reply = new List<byte> { 0x00 };
            U16(reply, (ushort)(opCode | 0x8000));
            reply.Add((byte)(fits ? 0 : 1));
            if (opCode == 0x3F0C)
            {
                reply.Add(fits ? count : (byte)0);
                if (fits)
                {
                    reply.AddRange(bank.Skip(address).Take(count));
                }
            }
            else if (opCode == 0x3F0D && fits)
            {
                Array.Copy(payload.Bytes(count), 0, bank, address, count);
            }
            return Frame(true, sequence, 0x00, reply);
        }

        private static byte[] Frame(bool clusterSpecific, byte sequence, byte command, List<byte> payload)
        {
            List<byte> frame = new List<byte> { (byte)(ServerToClient | (clusterSpecific ? ClusterSpecific : 0)), sequence, command };
            frame.AddRange(payload);
            return frame.ToArray();
        }

        private static void U16(List<byte> bytes, ushort value)
        {
            bytes.Add((byte)value);
            bytes.Add((byte)(value >> 8));
        }

        /// <summary>
        /// Little-endian reader over a frame; reading past its end gives zeros.
        /// </summary>
        private class Reader
        {
            private readonly byte[] data;
            private int position;

            public Reader(byte[] data, int position)
            {
                this.data = data;
                this.position = position;
            }

            public bool AtEnd
            {
                get { return position >= data.Length; }
            }

            public byte U8()
            {
                return AtEnd ? (byte)0 : data[position++];
            }

            public ushort U16()
            {
                return (ushort)(U8() | (U8() << 8));
            }

            public uint U32()
            {
                return U16() | ((uint)U16() << 16);
            }

            public byte[] Bytes(int count)
            {
                return Enumerable.Range(0, count).Select(i => U8()).ToArray();
            }
        }
    }
}
