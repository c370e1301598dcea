// Stands in for the IOLab DALI library (namespace IOLab.Dali) behind the DaliBuster2 USB DALI
// interface: the command objects, results, addresses and commissioning helper that the DALI
// communication module calls. Each command is sent as a DALI forward frame to the simulated bus
// (SimulatedBus.cs), which answers it from the state of its control gear.
using System;
using System.Collections.Generic;
using System.Linq;
using IOLab.DaliBuster2Driver;

namespace IOLab.Dali
{
    public enum DaliResults
    {
        OK,
        Fail,
        NoDataAvail,
        Collision
    }

    public enum BusResults
    {
        OK,
        Fail
    }

    public enum BusStatus
    {
        BUS_OFFLINE,
        BUS_ONLINE
    }

    /// <summary>
    /// How a command is sent: a level (direct arc power), an addressed command, a query with an
    /// answer, an application extended command or a special command to all control gear.
    /// </summary>
    public enum DaliCommandType
    {
        DirectArcPower,
        Control,
        Configuration,
        Query,
        Extended,
        Special
    }

    /// <summary>
    /// The DALI commands by number: -1 is direct arc power, 0..255 the opcode of an addressed
    /// command (IEC 62386-102, 224.. the emergency commands of 62386-202), 256.. the special
    /// commands in the order of their address bytes 0xA1, 0xA3, ...
    /// </summary>
    public enum DaliCommands
    {
        DALI_DIRECT_ARC_POWER = -1,
        DALI_OFF, DALI_UP, DALI_DOWN, DALI_STEP_UP, DALI_STEP_DOWN, DALI_RECALL_MAX_LEVEL, DALI_RECALL_MIN_LEVEL,
        DALI_STEP_DOWN_AND_OFF, DALI_ON_AND_STEP_UP, DALI_ENABLE_DAPC_SEQUENCE, DALI_GO_TO_LAST_ACTIVE_LEVEL,
        DALI_GO_TO_SCENE_0 = 16, DALI_GO_TO_SCENE_1, DALI_GO_TO_SCENE_2, DALI_GO_TO_SCENE_3, DALI_GO_TO_SCENE_4,
        DALI_GO_TO_SCENE_5, DALI_GO_TO_SCENE_6, DALI_GO_TO_SCENE_7, DALI_GO_TO_SCENE_8, DALI_GO_TO_SCENE_9,
        DALI_GO_TO_SCENE_10, DALI_GO_TO_SCENE_11, DALI_GO_TO_SCENE_12, DALI_GO_TO_SCENE_13, DALI_GO_TO_SCENE_14,
        DALI_GO_TO_SCENE_15,
        RESET = 32, DALI_ACTUAL_LEVEL_TO_DTR, DALI_SAVE_PERSISTENT_VARIABLES, DALI_SET_OPERATING_MODE,
        DALI_RESET_MEMORY_BANK, DALI_IDENTIFY_DEVICE,
        DALI_DTR_2_MAX_LEVEL = 42, DALI_DTR_2_MIN_LEVEL, DALI_DTR_TO_SYSTEM_FAIL_LEVEL, DALI_DTR_TO_POWER_ON_LEVEL,
        DALI_DTR_TO_FADE_TIME, DALI_DTR_TO_FADE_RATE, DALI_DTR_TO_EXTENDED_FADE_TIME,
        DALI_SET_SCENE_0 = 64, DALI_SET_SCENE_1, DALI_SET_SCENE_2, DALI_SET_SCENE_3, DALI_SET_SCENE_4,
        DALI_SET_SCENE_5, DALI_SET_SCENE_6, DALI_SET_SCENE_7, DALI_SET_SCENE_8, DALI_SET_SCENE_9, DALI_SET_SCENE_10,
        DALI_SET_SCENE_11, DALI_SET_SCENE_12, DALI_SET_SCENE_13, DALI_SET_SCENE_14, DALI_SET_SCENE_15,
        DALI_REMOVE_FROM_SCENE_0, DALI_REMOVE_FROM_SCENE_1, DALI_REMOVE_FROM_SCENE_2, DALI_REMOVE_FROM_SCENE_3,
        DALI_REMOVE_FROM_SCENE_4, DALI_REMOVE_FROM_SCENE_5, DALI_REMOVE_FROM_SCENE_6, DALI_REMOVE_FROM_SCENE_7,
        DALI_REMOVE_FROM_SCENE_8, DALI_REMOVE_FROM_SCENE_9, DALI_REMOVE_FROM_SCENE_10, DALI_REMOVE_FROM_SCENE_11,
        DALI_REMOVE_FROM_SCENE_12, DALI_REMOVE_FROM_SCENE_13, DALI_REMOVE_FROM_SCENE_14, DALI_REMOVE_FROM_SCENE_15,
        DALI_ADD_TO_GROUP_0, DALI_ADD_TO_GROUP_1, DALI_ADD_TO_GROUP_2, DALI_ADD_TO_GROUP_3, DALI_ADD_TO_GROUP_4,
        DALI_ADD_TO_GROUP_5, DALI_ADD_TO_GROUP_6, DALI_ADD_TO_GROUP_7, DALI_ADD_TO_GROUP_8, DALI_ADD_TO_GROUP_9,
        DALI_ADD_TO_GROUP_10, DALI_ADD_TO_GROUP_11, DALI_ADD_TO_GROUP_12, DALI_ADD_TO_GROUP_13, DALI_ADD_TO_GROUP_14,
        DALI_ADD_TO_GROUP_15,
        DALI_REMOVE_FROM_GROUP_0, DALI_REMOVE_FROM_GROUP_1, DALI_REMOVE_FROM_GROUP_2, DALI_REMOVE_FROM_GROUP_3,
        DALI_REMOVE_FROM_GROUP_4, DALI_REMOVE_FROM_GROUP_5, DALI_REMOVE_FROM_GROUP_6, DALI_REMOVE_FROM_GROUP_7,
        DALI_REMOVE_FROM_GROUP_8, DALI_REMOVE_FROM_GROUP_9, DALI_REMOVE_FROM_GROUP_10, DALI_REMOVE_FROM_GROUP_11,
        DALI_REMOVE_FROM_GROUP_12, DALI_REMOVE_FROM_GROUP_13, DALI_REMOVE_FROM_GROUP_14, DALI_REMOVE_FROM_GROUP_15,
        DALI_SET_SHORT_ADDRESS, DALI_ENABLE_WRITE_MEMORY,
        DALI_QUERY_STATUS = 144, DALI_QUERY_CONTROL_GEAR, DALI_QUERY_LAMP_FAILURE, DALI_QUERY_LAMP_POWER_ON,
        DALI_QUERY_LIMIT_ERROR, DALI_QUERY_RESET_STATE, DALI_QUERY_MISSING_SHORT_ADDRESS, DALI_QUERY_VERSION_NUMBER,
        DALI_GET_DTR, DALI_QUERY_DEVICE_TYPE, DALI_QUERY_PHYSICAL_MINIMUM, DALI_QUERY_POWER_FAILURE, DALI_GET_DTR1,
        DALI_GET_DTR2, DALI_QUERY_OPERATING_MODE, DALI_QUERY_LIGHT_SOURCE_TYPE, DALI_QUERY_ACTUAL_LEVEL,
        DALI_QUERY_MAX_LEVEL, DALI_QUERY_MIN_LEVEL, DALI_QUERY_POWER_ON_LEVEL, DALI_QUERY_SYSTEM_FAILURE_LEVEL,
        DALI_QUERY_FADE_TIME_FADE_RATE,
        DALI_QUERY_SCENE_LEVEL_0 = 176, DALI_QUERY_SCENE_LEVEL_1, DALI_QUERY_SCENE_LEVEL_2, DALI_QUERY_SCENE_LEVEL_3,
        DALI_QUERY_SCENE_LEVEL_4, DALI_QUERY_SCENE_LEVEL_5, DALI_QUERY_SCENE_LEVEL_6, DALI_QUERY_SCENE_LEVEL_7,
        DALI_QUERY_SCENE_LEVEL_8, DALI_QUERY_SCENE_LEVEL_9, DALI_QUERY_SCENE_LEVEL_10, DALI_QUERY_SCENE_LEVEL_11,
        DALI_QUERY_SCENE_LEVEL_12, DALI_QUERY_SCENE_LEVEL_13, DALI_QUERY_SCENE_LEVEL_14, DALI_QUERY_SCENE_LEVEL_15,
        DALI_QUERY_GROUPS_0_7, DALI_QUERY_GROUPS_8_15, DALI_QUERY_RANDOM_ADDRESS_H, DALI_QUERY_RANDOM_ADDRESS_M,
        DALI_QUERY_RANDOM_ADDRESS_L, DALI_READ_MEMORY_LOCATION,
        DALI_REST = 224, INHIBIT, DALI_RE_LIGHT, START_FUNCTION_TEST, START_DURATION_TEST, STOP_TEST,
        DALI_TEST_DELAY_TIME_HIGH = 234, DALI_TEST_DELAY_TIME_LOW, DALI_FUNCTION_TEST_INTERVAL,
        DALI_DURATION_TEST_INTERVAL, DALI_TEST_EXECUTION_TIMEOUT, DALI_PROLONG_TIME,
        DALI_TERMINATE = 256, DALI_SET_DTR, DALI_INITIALISE, DALI_RANDOMISE, DALI_COMPARE, DALI_WITHDRAW, DALI_PING,
        DALI_SEARCH_ADDRESS_H = 264, DALI_SEARCH_ADDRESS_M, DALI_SEARCH_ADDRESS_L, DALI_PROGRAM_SHORT_ADDRESS,
        DALI_VERIFY_SHORT_ADDRESS, DALI_QUERY_SHORT_ADDRESS,
        DALI_ENABLE_DEVICE_TYPE = 272, DALI_SET_DTR1, DALI_SET_DTR2, DALI_WRITE_MEMORY_LOCATION,
        DALI_WRITE_MEMORY_LOCATION_NO_REPLY
    }

    /// <summary>
    /// A DALI address as the first byte of a command frame: short address a is (a &lt;&lt; 1) | 1,
    /// group g is 0x81 + 2g, broadcast 0xFF.
    /// </summary>
    public enum DaliAddress : byte
    {
        Short0 = 0x01, Short1 = 0x03, Short2 = 0x05, Short3 = 0x07, Short4 = 0x09, Short5 = 0x0B, Short6 = 0x0D,
        Short7 = 0x0F, Short8 = 0x11, Short9 = 0x13, Short10 = 0x15, Short11 = 0x17, Short12 = 0x19, Short13 = 0x1B,
        Short14 = 0x1D, Short15 = 0x1F, Short16 = 0x21, Short17 = 0x23, Short18 = 0x25, Short19 = 0x27, Short20 = 0x29,
        Short21 = 0x2B, Short22 = 0x2D, Short23 = 0x2F, Short24 = 0x31, Short25 = 0x33, Short26 = 0x35, Short27 = 0x37,
        Short28 = 0x39, Short29 = 0x3B, Short30 = 0x3D, Short31 = 0x3F, Short32 = 0x41, Short33 = 0x43, Short34 = 0x45,
        Short35 = 0x47, Short36 = 0x49, Short37 = 0x4B, Short38 = 0x4D, Short39 = 0x4F, Short40 = 0x51, Short41 = 0x53,
        Short42 = 0x55, Short43 = 0x57, Short44 = 0x59, Short45 = 0x5B, Short46 = 0x5D, Short47 = 0x5F, Short48 = 0x61,
        Short49 = 0x63, Short50 = 0x65, Short51 = 0x67, Short52 = 0x69, Short53 = 0x6B, Short54 = 0x6D, Short55 = 0x6F,
        Short56 = 0x71, Short57 = 0x73, Short58 = 0x75, Short59 = 0x77, Short60 = 0x79, Short61 = 0x7B, Short62 = 0x7D,
        Short63 = 0x7F,
        Group0 = 0x81, Group1 = 0x83, Group2 = 0x85, Group3 = 0x87, Group4 = 0x89, Group5 = 0x8B, Group6 = 0x8D,
        Group7 = 0x8F, Group8 = 0x91, Group9 = 0x93, Group10 = 0x95, Group11 = 0x97, Group12 = 0x99, Group13 = 0x9B,
        Group14 = 0x9D, Group15 = 0x9F,
        Broadcast = 0xFF
    }

    public interface IDali
    {
        string ResourceDescription { get; }
        BusStatus BusStatus { get; }
        BusResults Start();
        BusResults Stop();
    }

    /// <summary>
    /// Hands out the interface for a resource description. There is one interface, the simulated
    /// one, and only while its data file exists (see SimulatedBus.Find); otherwise null.
    /// </summary>
    public sealed class DaliFactory
    {
        public static DaliFactory Instance { get; } = new DaliFactory();

        public IDali GetIDali(string resourceDescription)
        {
            SimulatedBus bus = SimulatedBus.Find();
            return bus == null ? null : new DaliBuster2Dali(bus, resourceDescription);
        }
    }

    public interface IDaliObject
    {
        DaliCommands Command { get; }
        DaliCommandType Type { get; }
        /// <summary>First frame byte for addressed commands, as DaliAddress gives it.</summary>
        byte Address { get; set; }
        /// <summary>Data byte of a special command or the level of direct arc power.</summary>
        byte Opcode { get; set; }
        /// <summary>The answer of the last Read that returned OK.</summary>
        byte Value { get; }
        DaliResults Read(IDali dali, bool waitForAnswer);
        DaliResults Read(IDali dali, int timeout);
        DaliResults Write(IDali dali);
    }

    /// <summary>
    /// One DALI command. The simulated bus answers at once, so the waiting arguments of Read make
    /// no difference here.
    /// </summary>
    public class DaliObjectBase : IDaliObject
    {
        internal DaliObjectBase(DaliCommands command)
        {
            Command = command;
            Address = DefaultAddress;
        }

        /// <summary>The address a new command object starts with.</summary>
        public static byte DefaultAddress { get; set; } = (byte)DaliAddress.Broadcast;

        public DaliCommands Command { get; }
        public byte Address { get; set; }
        public byte Opcode { get; set; }
        public byte Value { get; private set; }

        public DaliCommandType Type
        {
            get
            {
                int c = (int)Command;
                if (c < 0) return DaliCommandType.DirectArcPower;
                if (c < 32) return DaliCommandType.Control;
                if (c < 144) return DaliCommandType.Configuration;
                if (c < 224) return DaliCommandType.Query;
                return c < 256 ? DaliCommandType.Extended : DaliCommandType.Special;
            }
        }

        public DaliResults Read(IDali dali, bool waitForAnswer) => Read(dali, 0);

        public DaliResults Read(IDali dali, int timeout)
        {
            BusAnswer? answer = Transmit(dali);
            if (answer == null) return DaliResults.Fail;
            if (answer.Value.Collision) return DaliResults.Collision;
            if (answer.Value.Value == null) return DaliResults.NoDataAvail;
            Value = answer.Value.Value.Value;
            return DaliResults.OK;
        }

        public DaliResults Write(IDali dali) => Transmit(dali) == null ? DaliResults.Fail : DaliResults.OK;

        /// <summary>The two bytes of the forward frame.</summary>
        internal byte[] Frame()
        {
            int c = (int)Command;
            if (c < 0) return new[] { (byte)(Address & 0xFE), Opcode };
            if (c < 256) return new[] { (byte)(Address | 0x01), (byte)c };
            return new[] { (byte)(0xA1 + 2 * (c - 256)), Opcode };
        }

        private BusAnswer? Transmit(IDali dali)
        {
            var itf = dali as DaliBuster2Dali;
            return itf?.Send(Frame());
        }
    }

    public class Dali_TERMINATE : DaliObjectBase { public Dali_TERMINATE() : base(DaliCommands.DALI_TERMINATE) { } }
    public class Dali_DTR0 : DaliObjectBase { public Dali_DTR0() : base(DaliCommands.DALI_SET_DTR) { } }
    public class Dali_DATA_TRANSFER_REGISTER : DaliObjectBase { public Dali_DATA_TRANSFER_REGISTER() : base(DaliCommands.DALI_SET_DTR) { } }
    public class Dali_DATA_TRANSFER_REGISTER_1 : DaliObjectBase { public Dali_DATA_TRANSFER_REGISTER_1() : base(DaliCommands.DALI_SET_DTR1) { } }
    public class Dali_DATA_TRANSFER_REGISTER_2 : DaliObjectBase { public Dali_DATA_TRANSFER_REGISTER_2() : base(DaliCommands.DALI_SET_DTR2) { } }
    public class Dali_INITIALISE : DaliObjectBase { public Dali_INITIALISE() : base(DaliCommands.DALI_INITIALISE) { } }
    public class Dali_RANDOMISE : DaliObjectBase { public Dali_RANDOMISE() : base(DaliCommands.DALI_RANDOMISE) { } }
    public class Dali_COMPARE : DaliObjectBase { public Dali_COMPARE() : base(DaliCommands.DALI_COMPARE) { } }
    public class Dali_WITHDRAW : DaliObjectBase { public Dali_WITHDRAW() : base(DaliCommands.DALI_WITHDRAW) { } }
    public class Dali_SEARCH_ADDRESS_H : DaliObjectBase { public Dali_SEARCH_ADDRESS_H() : base(DaliCommands.DALI_SEARCH_ADDRESS_H) { } }
    public class Dali_SEARCH_ADDRESS_M : DaliObjectBase { public Dali_SEARCH_ADDRESS_M() : base(DaliCommands.DALI_SEARCH_ADDRESS_M) { } }
    public class Dali_SEARCH_ADDRESS_L : DaliObjectBase { public Dali_SEARCH_ADDRESS_L() : base(DaliCommands.DALI_SEARCH_ADDRESS_L) { } }
    public class Dali_PROGRAM_SHORT_ADDRESS : DaliObjectBase { public Dali_PROGRAM_SHORT_ADDRESS() : base(DaliCommands.DALI_PROGRAM_SHORT_ADDRESS) { } }
    public class Dali_QUERY_SHORT_ADDRESS : DaliObjectBase { public Dali_QUERY_SHORT_ADDRESS() : base(DaliCommands.DALI_QUERY_SHORT_ADDRESS) { } }
    public class Dali_WRITE_MEMORY_LOCATION : DaliObjectBase { public Dali_WRITE_MEMORY_LOCATION() : base(DaliCommands.DALI_WRITE_MEMORY_LOCATION) { } }
    public class Dali_RESET : DaliObjectBase { public Dali_RESET() : base(DaliCommands.RESET) { } }
    public class Dali_SET_SHORT_ADDRESS : DaliObjectBase { public Dali_SET_SHORT_ADDRESS() : base(DaliCommands.DALI_SET_SHORT_ADDRESS) { } }
    public class Dali_STORE_DTR_AS_SHORT_ADDRESS : DaliObjectBase { public Dali_STORE_DTR_AS_SHORT_ADDRESS() : base(DaliCommands.DALI_SET_SHORT_ADDRESS) { } }
    public class Dali_ENABLE_WRITE_MEMORY : DaliObjectBase { public Dali_ENABLE_WRITE_MEMORY() : base(DaliCommands.DALI_ENABLE_WRITE_MEMORY) { } }
    public class Dali_QUERY_CONTROL_GEAR : DaliObjectBase { public Dali_QUERY_CONTROL_GEAR() : base(DaliCommands.DALI_QUERY_CONTROL_GEAR) { } }
    public class Dali_QUERY_MISSING_SHORT_ADDRESS : DaliObjectBase { public Dali_QUERY_MISSING_SHORT_ADDRESS() : base(DaliCommands.DALI_QUERY_MISSING_SHORT_ADDRESS) { } }
    public class Dali_QUERY_RANDOM_ADDRESS_H : DaliObjectBase { public Dali_QUERY_RANDOM_ADDRESS_H() : base(DaliCommands.DALI_QUERY_RANDOM_ADDRESS_H) { } }
    public class Dali_QUERY_RANDOM_ADDRESS_M : DaliObjectBase { public Dali_QUERY_RANDOM_ADDRESS_M() : base(DaliCommands.DALI_QUERY_RANDOM_ADDRESS_M) { } }
    public class Dali_QUERY_RANDOM_ADDRESS_L : DaliObjectBase { public Dali_QUERY_RANDOM_ADDRESS_L() : base(DaliCommands.DALI_QUERY_RANDOM_ADDRESS_L) { } }
    public class Dali_READ_MEMORY_LOCATION : DaliObjectBase { public Dali_READ_MEMORY_LOCATION() : base(DaliCommands.DALI_READ_MEMORY_LOCATION) { } }

    public static class DaliUtils
    {
        /// <summary>The command of that name, or null for a name that is no DaliCommands member.</summary>
        public static IDaliObject Convert(string name)
        {
            return Enum.GetNames(typeof(DaliCommands)).Contains(name)
                ? new DaliObjectBase((DaliCommands)Enum.Parse(typeof(DaliCommands), name))
                : null;
        }

        /// <summary>The command a forward frame carries, or null when its number is unknown.</summary>
        public static IDaliObject Convert(byte address, byte opcode)
        {
            int command;
            if (address >= 0xA1 && address <= 0xCB && (address & 0x01) == 1)
                command = 256 + (address - 0xA1) / 2;
            else
                command = (address & 0x01) == 0 ? -1 : opcode;
            if (!Enum.IsDefined(typeof(DaliCommands), command))
                return null;
            var daliObject = new DaliObjectBase((DaliCommands)command) { Address = address };
            if (command < 0 || command >= 256)
                daliObject.Opcode = opcode;
            return daliObject;
        }

        /// <summary>False for special commands, which are sent to all control gear.</summary>
        public static bool GetDaliAddress(IDaliObject command, ref DaliAddress address)
        {
            if (command.Type == DaliCommandType.Special)
                return false;
            address = (DaliAddress)(command.Address | 0x01);
            return true;
        }

        public static IDaliObject SetOpcode(IDaliObject command, byte opcode)
        {
            command.Opcode = opcode;
            return command;
        }

        public static IDaliObject SetAddress(IDaliObject command, byte address)
        {
            command.Address = address;
            return command;
        }
    }

    public class CommissioningEventArgs : EventArgs
    {
        public DaliAddress LastDaliAddressFound { get; set; }
        public int NumberOfFoundDevices { get; set; }
    }

    /// <summary>
    /// Commissioning as IEC 62386-102 describes it: the random address search (SEARCHADDR and
    /// COMPARE) finds the lowest random address, that control gear gets the next free short
    /// address and is withdrawn, until no control gear answers any more.
    /// </summary>
    public sealed class DaliFunctional
    {
        private readonly IDali _dali;

        public DaliFunctional(IDali dali)
        {
            _dali = dali;
        }

        public event EventHandler<CommissioningEventArgs> CommissioningStatusEvent;

        /// <summary>
        /// newShortAddresses: every control gear gets a new short address; otherwise only the ones
        /// without one get a free address. manual would ask the user to confirm each control gear;
        /// no one is asked here. randomise: the control gear first pick new random addresses.
        /// </summary>
        public void StartCommissioning(bool newShortAddresses, bool manual, bool randomise, ref DaliAddress[] addresses)
        {
            if (_dali == null || _dali.BusStatus != BusStatus.BUS_ONLINE)
                throw new InvalidOperationException("The DALI interface is not started.");

            var used = new bool[64];
            for (int a = 0; !newShortAddresses && a < 64; a++)
                used[a] = Answered(DaliUtils.SetAddress(new Dali_QUERY_CONTROL_GEAR(), (byte)((a << 1) | 1)).Read(_dali, 0));

            var found = new List<DaliAddress>();
            new Dali_TERMINATE().Write(_dali);
            DaliUtils.SetOpcode(new Dali_INITIALISE(), newShortAddresses ? (byte)0x00 : (byte)0xFF).Write(_dali);
            if (randomise)
                new Dali_RANDOMISE().Write(_dali);

            uint? randomAddress;
            int free;
            while ((randomAddress = FindLowestRandomAddress()) != null && (free = Array.IndexOf(used, false)) >= 0)
            {
                var address = (DaliAddress)((free << 1) | 1);
                DaliUtils.SetOpcode(new Dali_PROGRAM_SHORT_ADDRESS(), (byte)address).Write(_dali);
                used[free] = true;
                new Dali_WITHDRAW().Write(_dali);
                found.Add(address);
                CommissioningStatusEvent?.Invoke(this, new CommissioningEventArgs { LastDaliAddressFound = address, NumberOfFoundDevices = found.Count });
            }

            new Dali_TERMINATE().Write(_dali);
            addresses = found.ToArray();
        }

        private uint? FindLowestRandomAddress()
        {
            uint search = 0xFFFFFF;
            if (!Compare(search))
                return null;
            for (int bit = 23; bit >= 0; bit--)
            {
                uint lower = search & ~(1u << bit);
                if (Compare(lower))
                    search = lower;
            }
            return search;
        }

        /// <summary>True when some control gear has a random address at or below searchAddress.</summary>
        private bool Compare(uint searchAddress)
        {
            DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_H(), (byte)(searchAddress >> 16)).Write(_dali);
            DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_M(), (byte)(searchAddress >> 8)).Write(_dali);
            DaliUtils.SetOpcode(new Dali_SEARCH_ADDRESS_L(), (byte)searchAddress).Write(_dali);
            return Answered(new Dali_COMPARE().Read(_dali, 0));
        }

        /// <summary>An answer that collided still tells that some control gear answered.</summary>
        private static bool Answered(DaliResults result) => result == DaliResults.OK || result == DaliResults.Collision;
    }
}
