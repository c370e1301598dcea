// Stands in for the DALI bus behind the DaliBuster2 USB interface and the control gear on it.
// What is connected comes from a JSON data file: the file named by the environment variable
// DALIBUSTER2_BUS, or else bus.json beside this library. When that file does not exist, no
// interface is connected. The file is read once per process; the control gear then keep their
// state (addresses, levels, memory banks) in memory for as long as the process runs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using IOLab.DaliBuster2;
using IOLab.DaliBuster2Driver;
using Newtonsoft.Json;

namespace IOLab.Dali
{
    /// <summary>What a forward frame got back: nothing, one byte, or answers that collided.</summary>
    internal struct BusAnswer
    {
        internal byte? Value;
        internal bool Collision;
    }

    internal sealed class SimulatedBus
    {
        private const string FileVariable = "DALIBUSTER2_BUS";
        private static readonly Dictionary<string, SimulatedBus> Loaded = new Dictionary<string, SimulatedBus>();

        private readonly List<ControlGear> _gear;
        private readonly Stopwatch _clock = Stopwatch.StartNew();

        private SimulatedBus(BusData data)
        {
            Interface = data.Interface ?? new InterfaceData();
            var random = new Random(data.RandomSeed);
            _gear = (data.ControlGear ?? new List<GearData>()).Select(g => new ControlGear(g, random)).ToList();
        }

        internal event Action<Frame> FrameSeen;

        internal InterfaceData Interface { get; }
        internal int DeviceId => Interface.DeviceId;
        internal bool InUse { get; set; }
        internal Dictionary<string, uint> Settings { get; } = new Dictionary<string, uint>();

        /// <summary>The bus of the data file, or null when the file does not exist.</summary>
        internal static SimulatedBus Find()
        {
            string path = Environment.GetEnvironmentVariable(FileVariable);
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(Path.GetDirectoryName(typeof(SimulatedBus).Assembly.Location), "bus.json");
            path = Path.GetFullPath(path);
            lock (Loaded)
            {
                if (!File.Exists(path))
                    return null;
                if (!Loaded.TryGetValue(path, out SimulatedBus bus))
                    Loaded.Add(path, bus = new SimulatedBus(JsonConvert.DeserializeObject<BusData>(File.ReadAllText(path))));
                return bus;
            }
        }

        /// <summary>
        /// Every control gear receives the frame. Equal answers overlap into one valid answer, as
        /// on a real bus; different answers collide.
        /// </summary>
        internal BusAnswer Send(byte address, byte opcode)
        {
            List<byte> answers;
            lock (_gear)
                answers = _gear.Select(g => g.Receive(address, opcode)).Where(a => a.HasValue).Select(a => a.Value).ToList();
            var answer = new BusAnswer
            {
                Collision = answers.Distinct().Count() > 1,
                Value = answers.Distinct().Count() == 1 ? answers[0] : (byte?)null
            };
            Record(new[] { address, opcode }, 0);
            if (answer.Collision)
                Record(new byte[0], (int)FrameErrors.FRAMING_ERROR);
            else if (answer.Value != null)
                Record(new[] { answer.Value.Value }, 0);
            return answer;
        }

        private void Record(byte[] data, int errorCode)
        {
            FrameSeen?.Invoke(new Frame(data, errorCode, (ulong)(_clock.ElapsedTicks * 1000000 / Stopwatch.Frequency)));
        }
    }

    internal sealed class BusData
    {
        public InterfaceData Interface { get; set; }
        /// <summary>Seed of the random addresses that RANDOMISE draws.</summary>
        public int RandomSeed { get; set; }
        public List<GearData> ControlGear { get; set; }
    }

    internal sealed class InterfaceData
    {
        public int DeviceId { get; set; } = 1;
        public string SerialNumber { get; set; }
        public string DeviceState { get; set; }
        public string Build { get; set; }
        public byte SupplyCurrent { get; set; }
    }

    /// <summary>One control gear as the data file gives it.</summary>
    internal sealed class GearData
    {
        /// <summary>0..63, or none (null or 255) for control gear without a short address.</summary>
        public int? ShortAddress { get; set; }
        /// <summary>24-bit random address, as hex text such as "0x3A1F07".</summary>
        public string RandomAddress { get; set; } = "0xFFFFFF";
        public byte DeviceType { get; set; } = 6;
        /// <summary>Answer to QUERY VERSION NUMBER: 0x08 is IEC 62386-102 edition 2.0.</summary>
        public byte VersionNumber { get; set; } = 0x08;
        public byte PhysicalMinimum { get; set; } = 1;
        public byte ActualLevel { get; set; } = 254;
        public List<int> Groups { get; set; }
        /// <summary>Scene number to level.</summary>
        public Dictionary<int, byte> Scenes { get; set; }
        /// <summary>
        /// Memory bank contents as hex bytes, keyed by bank number ("0", "1", "205") or by bank and
        /// the DTR2 value of a sub-bank ("100.50"). Byte 0 is the last accessible location.
        /// </summary>
        public Dictionary<string, string> MemoryBanks { get; set; }

        internal uint ParsedRandomAddress => uint.Parse(RandomAddress.Replace("0x", string.Empty), NumberStyles.HexNumber) & 0xFFFFFF;
    }
}
