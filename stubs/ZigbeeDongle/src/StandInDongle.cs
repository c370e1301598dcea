// Stands in for the ZigBee USB dongle (and, through SimulatedNode, the devices around it). It is
// a FlexUnit port: after StandInDongle.Install(), a port name that names an existing file opens
// this stand-in with that file as its data (see dongle.txt); other names still open serial
// ports. It acknowledges each request "[Component,Function,REQ,sequence,...]" with
// "[...,ACK,sequence,error]" and answers "[...,RSP,sequence,error,data...]" from its own state:
// the networks it started or joined and the simulated nodes. ZCL frames it sends reach the nodes
// of the network it is joined to; their replies come as "[Zcl,Receive,IND,...]".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Zentevik.FlexUnit;

namespace ZigbeeDongle
{
    public class StandInDongle : Port
    {
        private const int PageSize = 3;

        private static readonly Dictionary<string, StandInDongle> dongles = new Dictionary<string, StandInDongle>();

        private readonly object sync = new object();
        private readonly List<SimulatedNode> nodes = new List<SimulatedNode>();
        private readonly HashSet<ulong> networks = new HashSet<ulong>();
        private string version;
        private ulong ieee;
        private ulong network;
        private BlockingCollection<Command> replies;

        private StandInDongle(string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile))
            {
                string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                switch (f[0])
                {
                    case "dongle":
                        version = f[1];
                        ieee = Number(f[2]);
                        break;
                    case "network":
                        networks.Add(Number(f[1]));
                        break;
                    case "node":
                        SimulatedNode node = new SimulatedNode
                        {
                            Ieee = Number(f[1]), Nwk = (ushort)Number(f[2]), Router = f[3] == "router", Network = Number(f[4]),
                            Endpoint = (byte)Number(f[5]), Capabilities = (uint)Number(f[6]), LinksByButton = f.Contains("button")
                        };
                        node.Clusters.UnionWith(f[7].Split(',').Select(c => (ushort)Number(c)));
                        nodes.Add(node);
                        break;
                    case "attribute":
                        Node(Number(f[1])).Attributes[Tuple.Create((ushort)Number(f[2]), (ushort)Number(f[3]))] =
                            f[4] == "u16" ? (object)(ushort)Number(f[5]) : string.Join(" ", f.Skip(5));
                        break;
                    case "memory":
                        Node(Number(f[1])).Memory[Tuple.Create((byte)Number(f[2]), (byte)Number(f[3]))] =
                            Enumerable.Range(0, f[4].Length / 2).Select(i => byte.Parse(f[4].Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
                        break;
                }
            }
        }

        public override bool IsOpen
        {
            get { return replies != null; }
        }

        /// <summary>
        /// Points Port.Factory at the stand-in for port names that name an existing file. One
        /// stand-in is kept per file, so its state lasts from one connection to the next.
        /// </summary>
        public static void Install()
        {
            Func<string, Port> serialPorts = Port.Factory;
            Port.Factory = portName =>
            {
                if (!File.Exists(portName))
                {
                    return serialPorts(portName);
                }
                lock (dongles)
                {
                    string path = Path.GetFullPath(portName);
                    if (!dongles.ContainsKey(path))
                    {
                        dongles[path] = new StandInDongle(path);
                    }
                    return dongles[path];
                }
            };
        }

        public override void Open()
        {
            if (IsOpen)
            {
                throw new InvalidOperationException("The stand-in dongle is open already.");
            }
            replies = new BlockingCollection<Command>();
            BlockingCollection<Command> queue = replies;
            new Thread(() =>
            {
                foreach (Command reply in queue.GetConsumingEnumerable())
                {
                    OnCommandReceived(reply);
                }
            }) { IsBackground = true, Name = "Stand-in ZigBee dongle" }.Start();
        }

        public override void Close()
        {
            if (IsOpen)
            {
                replies.CompleteAdding();
                replies = null;
            }
        }

        public override void Send(Command command)
        {
            List<string> a = command.Arguments;
            if (!IsOpen || a.Count < 2 || a[0] != "REQ")
            {
                return;
            }
            lock (sync)
            {
                string sequence = a[1];
                List<string> request = a.Skip(2).ToList();
                List<byte[]> frames = new List<byte[]>();
                object[] answer = Answer(command.Component + "." + command.Function, request, frames);
                Reply(command, "ACK", sequence, answer == null ? 1 : 0);
                if (answer != null && answer.Length > 0)
                {
                    Reply(command, new object[] { "RSP", sequence }.Concat(answer).ToArray());
                }
                SimulatedNode source;
                for (int i = 0; i < frames.Count; i += 2)
                {
                    source = nodes.First(n => n.Ieee == BitConverter.ToUInt64(frames[i], 0));
                    Reply(new Command("Zcl", "Receive", new object[] { "IND", Hex(source.Nwk), source.Endpoint, request[4], request[5], Hex(frames[i + 1]) }));
                }
            }
        }

        /// <summary>
        /// The error and data of the answer; empty when the answer comes later, null for an
        /// unknown request. ZCL replies of nodes are added to frames as pairs of the node's IEEE
        /// address and the frame.
        /// </summary>
        private object[] Answer(string function, List<string> r, List<byte[]> frames)
        {
            SimulatedNode node;
            List<SimulatedNode> joined = nodes.Where(n => n.Network == network && network != 0).ToList();
            switch (function)
            {
                case "Upload.GetVersion":
                    return new object[] { 0, version };
                case "Upload.FactoryNew":
                    networks.Clear();
                    network = 0;
                    return new object[] { 0, "FactoryNew" };
                case "Commissioning.StartNetwork":
                    network = ieee + (ulong)networks.Count + 1;
                    networks.Add(network);
                    return new object[] { 0, Hex(network) };
                case "Commissioning.JoinNetwork":
                    if (!networks.Contains(Number(r[0])))
                    {
                        return new object[] { 1 };
                    }
                    network = Number(r[0]);
                    return new object[] { 0, Hex(ieee) };
                case "Commissioning.ClassicJoin":
                    node = nodes.FirstOrDefault(n => n.Network != 0 && !networks.Contains(n.Network));
                    if (node == null)
                    {
                        return new object[] { 1 };
                    }
                    networks.Add(node.Network);
                    return new object[] { 0, Hex(node.Network) };
                case "Commissioning.LinkDevice":
                    node = Node(Number(r[0]));
                    if (node == null || network == 0)
                    {
                        return new object[] { 1 };
                    }
                    node.Network = network;
                    return new object[] { 0, node.Nwk };
                case "Commissioning.ButtonLinkDevice":
                    node = nodes.FirstOrDefault(n => n.LinksByButton && n.Network != network);
                    if (r[0] == "0")
                    {
                        return new object[] { 0, Hex(0), 0, 1 };
                    }
                    if (node == null || network == 0)
                    {
                        // No device presses its button: the answer waits for one, or for the stop.
                        return new object[0];
                    }
                    node.Network = network;
                    return new object[] { 0, Hex(node.Ieee), node.Nwk, 0 };
                case "Commissioning.ResetDevice":
                    node = Node(Number(r[0]));
                    if (node == null)
                    {
                        return new object[] { 1 };
                    }
                    node.Network = 0;
                    return new object[] { 0 };
                case "Commissioning.InterpanIdentify":
                    return new object[] { Node(Number(r[0])) == null ? 1 : 0 };
                case "Commissioning.ScanArea":
                    return new object[] { 0, Math.Min(nodes.Count, (int)Number(r[0])) };
                case "Commissioning.ScanData":
                    int index = (int)Number(r[0]);
                    return index < nodes.Count ? new object[] { 0, index, Hex(nodes[index].Ieee), Hex(nodes[index].Network) } : new object[] { 1 };
                case "Zdp.NwkAddr":
                    node = joined.FirstOrDefault(n => n.Ieee == Number(r[4]));
                    return node == null ? new object[] { 1 } : new object[] { 0, Hex(node.Ieee), node.Nwk };
                case "Zdp.IeeeAddr":
                    node = joined.FirstOrDefault(n => n.Nwk == Number(r[4]));
                    return node == null ? new object[] { 1 } : new object[] { 0, Hex(node.Ieee), node.Nwk };
                case "Zdp.MatchDesc":
                    node = joined.FirstOrDefault(n => n.Nwk == Number(r[4]));
                    if (node == null)
                    {
                        return new object[] { 1 };
                    }
                    return node.Clusters.Contains((ushort)Number(r[6])) ? new object[] { 0, node.Nwk, node.Endpoint } : new object[] { 0, node.Nwk };
                case "Zdp.MgmtLqi":
                    return NeighbourTable(r, joined);
                case "Zcl.Send":
                    foreach (SimulatedNode target in Targets(r, joined))
                    {
                        byte[] reply = target.Answer((ushort)Number(r[5]), Bytes(r[6]), joined);
                        if (reply != null)
                        {
                            frames.Add(BitConverter.GetBytes(target.Ieee));
                            frames.Add(reply);
                        }
                    }
                    return new object[] { 0, 0 };
            }
            return null;
        }

        /// <summary>
        /// The dongle neighbours every node of its network; each router neighbours the dongle and
        /// the other nodes. A page holds at most PageSize entries.
        /// </summary>
        private object[] NeighbourTable(List<string> r, List<SimulatedNode> joined)
        {
            ulong target = Number(r[1]);
            bool dongle = r[0] == "Long" ? target == ieee : target == 0;
            SimulatedNode router = joined.FirstOrDefault(n => n.Router && (r[0] == "Long" ? n.Ieee == target : n.Nwk == target));
            if (!dongle && router == null)
            {
                return new object[] { 1 };
            }
            List<object[]> table = joined.Where(n => n != router).Select(n => new object[] { Hex(n.Ieee), Hex(network), n.DeviceType, n.Nwk }).ToList();
            if (!dongle)
            {
                table.Insert(0, new object[] { Hex(ieee), Hex(network), 0, 0 });
            }
            int start = (int)Number(r[4]);
            List<object[]> page = table.Skip(start).Take(PageSize).ToList();
            return new object[] { 0, table.Count, start, page.Count }.Concat(page.SelectMany(entry => entry)).ToArray();
        }

        private static IEnumerable<SimulatedNode> Targets(List<string> r, List<SimulatedNode> joined)
        {
            ulong target = Number(r[1]);
            switch (r[0])
            {
                case "Short":
                    return joined.Where(n => n.Nwk == target && (r[2] == "-" || Number(r[2]) == n.Endpoint));
                case "Long":
                    return joined.Where(n => n.Ieee == target);
                case "Group":
                    return joined.Where(n => n.Groups.Contains((ushort)target));
                default:
                    return joined;
            }
        }

        private SimulatedNode Node(ulong nodeIeee)
        {
            return nodes.FirstOrDefault(n => n.Ieee == nodeIeee);
        }

        private void Reply(Command request, params object[] arguments)
        {
            Reply(new Command(request.Component, request.Function, arguments));
        }

        private void Reply(Command reply)
        {
            replies.Add(reply);
        }

        private static ulong Number(string text)
        {
            return text.StartsWith("0x", StringComparison.Ordinal)
                       ? ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture)
                       : ulong.Parse(text, CultureInfo.InvariantCulture);
        }

        private static string Hex(ulong value)
        {
            return "0x" + value.ToString("X", CultureInfo.InvariantCulture);
        }

        private static string Hex(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", string.Empty);
        }

        private static byte[] Bytes(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
        }
    }
}
