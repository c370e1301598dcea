/*
 * Defines the event argument types the library raises, plus the DeviceInfoData record. Every
 * ResultEventArgs subclass has a public constructor taking only an Error, because
 * InterfacePort.CallSafeOperationStart builds error results through Activator.CreateInstance with
 * that single argument. The richer constructors carry the payload of a successful operation.
 * DeviceInfoData holds a capability bit mask and derives its device type from it each time the
 * mask is set.
 */
using System;
using System.Collections.Generic;

namespace ZigbeeIoLib
{
    /// <summary>
    /// Base for results that carry an Error; subclasses add payload fields that stay at their
    /// defaults when only an error was given.
    /// </summary>
    public class ResultEventArgs : EventArgs
    {
        public Error error;

        public ResultEventArgs(Error error)
        {
            this.error = error;
        }

        /// <summary>
        /// Reads and writes the same public error field, so both names always show one value.
        /// </summary>
        public Error Errorcode
        {
            set { error = value; }
            get { return error; }
        }

        public override string ToString()
        {
            return string.Format("Errorcode: {0}", Errorcode);
        }
    }

    public class AddToNetworkEventArgs : ResultEventArgs
    {
        /// <summary>
        /// Error-only form: ExtendedPanId stays 0 and ControlAreaProfile stays null.
        /// </summary>
        public AddToNetworkEventArgs(Error error) : base(error)
        {
        }

        /// <summary>
        /// Success form: a fresh default ControlAreaProfile is attached instead of null.
        /// </summary>
        public AddToNetworkEventArgs(ulong extpanId, Error error) : base(error)
        {
            ExtendedPanId = extpanId;
            ControlAreaProfile = new ControlAreaProfile();
        }

        public ulong ExtendedPanId { get; set; }

        public ControlAreaProfile ControlAreaProfile { get; set; }
    }

    public class ControlAreaQueriedEventArgs : ResultEventArgs
    {
        public List<ControlAreaNode> controlAreaNodeList;

        public ControlAreaQueriedEventArgs(Error error)
            : base(error)
        {
        }

        public ControlAreaQueriedEventArgs(List<ControlAreaNode> value, Error error)
            : base(error)
        {
            // Copies the list, so later changes to the caller's list do not reach the event; a
            // null list makes the List constructor throw ArgumentNullException.
            controlAreaNodeList = new List<ControlAreaNode>(value);
        }
    }

    public class ControlAreaProfileEventArgs : ResultEventArgs
    {
        public ControlAreaProfile controlAreaProfile;

        public ControlAreaProfileEventArgs(Error error)
            : base(error)
        {
        }

        public ControlAreaProfileEventArgs(ControlAreaProfile controlAreaProfile, Error error)
            : base(error)
        {
            this.controlAreaProfile = controlAreaProfile;
        }
    }

    public class ControlZoneIdEventArgs : ResultEventArgs
    {
        public ushort controlZoneId;

        public ControlZoneIdEventArgs(Error error)
            : base(error)
        {
        }

        /// <summary>
        /// The value passed as controlZoneProfile is stored in controlZoneId.
        /// </summary>
        public ControlZoneIdEventArgs(ushort controlZoneProfile, Error error)
            : base(error)
        {
            controlZoneId = controlZoneProfile;
        }
    }

    /// <summary>
    /// Not a ResultEventArgs, so it has no error code and cannot be built by
    /// CallSafeOperationStart's error path.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(byte progress)
        {
            Progress = progress;
        }

        public byte Progress { get; private set; }
    }


    /// <summary>
    /// Serializable record of what a device reports about itself; capabilities is the stored mask,
    /// and TypeOfDevice is recomputed from it.
    /// </summary>
    [Serializable]
    public class DeviceInfoData
    {
        public enum DeviceType
        {
            DeviceType_Actuator,
            DeviceType_ActiLume,
            DeviceType_CombiSensor,
            DeviceType_OccupancySensor,
            DeviceType_Remote,
            DeviceType_Unknown
        }

        /// <summary>
        /// Each constant is a single bit, grouped by byte: bits 0 to 2 sensing, bits 8 and 9
        /// switches, bits 16 and 17 lights, bits 24 to 31 the rest; a device mask ORs several of
        /// them together.
        /// </summary>
        public const uint CAPABILITIES_NONE = 0;
        public const uint CAPABILITIES_OCCUPANCY_SENSING = 1;
        public const uint CAPABILITIES_ILLUMINANCE_MEASURING = 2;
        public const uint CAPABILITIES_ILLUMINANCE_LEVEL_SENSING = 4;
        public const uint CAPABILITIES_ONOFF_SWITCH = 256;
        public const uint CAPABILITIES_DIMMER_SWITCH = 512;
        public const uint CAPABILITIES_ONOFF_LIGHT = 65536;
        public const uint CAPABILITIES_DIMMABLE_LIGHT = 131072;
        public const uint CAPABILITIES_AREA_MONITORING = 16777216;
        public const uint CAPABILITIES_MULTIWAY_OPERATION = 33554432;
        public const uint CAPABILITIES_HEARTBEAT = 67108864;
        public const uint CAPABILITIES_NEEDS_WAKEUP = 134217728;
        public const uint CAPABILITIES_FAST_POLLING = 268435456;
        public const uint CAPABILITIES_ENDDEVICE = 536870912;
        public const uint CAPABILITIES_ROUTER = 1073741824;
        public const uint CAPABILITIES_RESERVED = 2147483648;

        private uint capabilities;

        public DeviceInfoData()
            : this(CAPABILITIES_NONE, false)
        {
        }

        /// <summary>
        /// Capabilities is assigned through its property so TypeOfDevice is set too; the strings
        /// start empty rather than null.
        /// </summary>
        public DeviceInfoData(uint capabilities, bool deviceSupportsMemoryBanks)
        {
            Capabilities = capabilities;
            DeviceSupportsMemoryBanks = deviceSupportsMemoryBanks;
            SoftwareVersion = string.Empty;
            ModelIdentifier = string.Empty;
        }

        public uint Capabilities
        {
            get { return capabilities; }
            // Every assignment recomputes TypeOfDevice, which has a private setter, so the two
            // cannot drift apart.
            set
            {
                capabilities = value;
                TypeOfDevice = InferDeviceType();
            }
        }

        public DeviceType TypeOfDevice { get; private set; }

        public bool DeviceSupportsMemoryBanks { get; set; }

        public string SoftwareVersion { get; set; }

        public string ModelIdentifier { get; set; }

        public override string ToString ()
        {
            return string.Format ("Capabilities: {0}, TypeOfDevice: {1}, SoftwareVersion: {2}, " +
                                  "ModelIdentifier: {3}, DeviceSupportsMemoryBanks: {4}",
                                  Capabilities,
                                  TypeOfDevice,
                                  SoftwareVersion,
                                  ModelIdentifier,
                                  DeviceSupportsMemoryBanks);
        }

        /// <summary>
        /// True only when all bits of flag are set; a zero flag would always match.
        /// </summary>
        private bool Match(uint flag)
        {
            return (Capabilities & flag) == flag;
        }

        private bool MatchNot(uint flag)
        {
            return !Match(flag);
        }

        /// <summary>
        /// The checks run in order and the first hit wins. Examples: 65536 gives Actuator; 196608
        /// (on/off plus dimmable light, no occupancy) also gives Actuator because the first test
        /// catches it; 65537 or 131072 gives ActiLume; 3 gives CombiSensor; 1 or 5 gives
        /// OccupancySensor; 512 gives Remote; 0 or 2 gives Unknown.
        /// </summary>
        private DeviceType InferDeviceType()
        {
            if (Match(CAPABILITIES_ONOFF_LIGHT) && MatchNot(CAPABILITIES_OCCUPANCY_SENSING))
            {
                return DeviceType.DeviceType_Actuator;
            }
            if (Match(CAPABILITIES_DIMMABLE_LIGHT) || (Match(CAPABILITIES_ONOFF_LIGHT) && Match(CAPABILITIES_OCCUPANCY_SENSING)))
            {
                return DeviceType.DeviceType_ActiLume;
            }
            if (Match(CAPABILITIES_OCCUPANCY_SENSING) && Match(CAPABILITIES_ILLUMINANCE_MEASURING))
            {
                return DeviceType.DeviceType_CombiSensor;
            }
            if (Match(CAPABILITIES_OCCUPANCY_SENSING) && MatchNot(CAPABILITIES_ONOFF_LIGHT) && MatchNot(CAPABILITIES_ILLUMINANCE_MEASURING))
            {
                return DeviceType.DeviceType_OccupancySensor;
            }
            if (Match(CAPABILITIES_DIMMER_SWITCH))
            {
                return DeviceType.DeviceType_Remote;
            }
            return DeviceType.DeviceType_Unknown;
        }
    }

    public class DeviceInfoEventArgs : ResultEventArgs
    {
        /// <summary>
        /// Reachable both as this public field and through the DeviceInfoData property, which read
        /// and write the same value; it is null in the error-only form.
        /// </summary>
        public DeviceInfoData deviceInfoData;

        public DeviceInfoEventArgs(Error error) : base(error)
        {
        }

        public DeviceInfoEventArgs(DeviceInfoData deviceInfoData, Error err)
            : base(err)
        {
            this.deviceInfoData = deviceInfoData;
        }

        public DeviceInfoData DeviceInfoData 
        {
            get { return deviceInfoData; }
            set { deviceInfoData = value; }
        }
    }

    public class DeviceButtonLinkedEventArgs : ResultEventArgs
    {
        public ulong ieeeAddress;
        public bool buttonLinkStopped;

        /// <summary>
        /// Error-only form leaves ieeeAddress at 0 and buttonLinkStopped false.
        /// </summary>
        public DeviceButtonLinkedEventArgs (Error error) : base(error)
        {

        }

        public DeviceButtonLinkedEventArgs (ulong ieeeAddress, bool buttonLinkStopped, Error error) : base (error)
        {
            this.ieeeAddress = ieeeAddress;
            this.buttonLinkStopped = buttonLinkStopped;
        }
    }


    public class ReadMemoryBankDoneEventArgs : ResultEventArgs
    {
        public ReadMemoryBankDoneEventArgs(Error error) : base(error)
        {
        }

        /// <summary>
        /// Keeps the data array by reference, not as a copy; a null array stays null.
        /// </summary>
        public ReadMemoryBankDoneEventArgs(Error error, ZigBeeNode zigbeeAddress, ushort memoryBank,
                                           ushort memoryBankAddress, byte[] data) : base(error)
        {
            Data = data;
            this.zigbeeAddress = zigbeeAddress;
            MemoryBank = memoryBank;
            MemoryBankAddress = memoryBankAddress;
        }

        public byte[] Data { get; set; }

        public ZigBeeNode zigbeeAddress { get; set; }

        public ushort MemoryBank { get; set; }

        public ushort MemoryBankAddress { get; set; }

        public override string ToString()
        {
            return string.Format("{0}, Data: {1}, zigbeeAddress: {2}, MemoryBank: {3}, MemoryBankAddress: {4}", base.ToString(), Data, zigbeeAddress, MemoryBank, MemoryBankAddress);
        }
    }

    public class WriteMemoryBankDoneEventArgs : ResultEventArgs
    {
        public WriteMemoryBankDoneEventArgs(Error error) : base(error)
        {
        }

        /// <summary>
        /// Argument order differs from ReadMemoryBankDoneEventArgs: the bank address comes before
        /// the bank, and the node comes after both, so positional calls cannot be copied between
        /// the two.
        /// </summary>
        public WriteMemoryBankDoneEventArgs(Error error, ushort memoryBankAddress,
                                            ushort memoryBank, ZigBeeNode zigbeeAddress, byte[] data)
            : base(error)
        {
            MemoryBankAddress = memoryBankAddress;
            MemoryBank = memoryBank;
            this.zigbeeAddress = zigbeeAddress;
            Data = data;
        }

        public byte[] Data { get; set; }

        public ZigBeeNode zigbeeAddress { get; set; }

        public ushort MemoryBank { get; set; }

        public ushort MemoryBankAddress { get; set; }
    }

    public class ZigbeeNodeListEventArgs : ResultEventArgs
    {
        public List<ZigBeeNode> zigbeeNodeList;

        public ZigbeeNodeListEventArgs(Error error) : base(error)
        {
        }

        /// <summary>
        /// Unlike ControlAreaQueriedEventArgs, keeps the caller's list itself, so later changes to
        /// it show through the event.
        /// </summary>
        public ZigbeeNodeListEventArgs(List<ZigBeeNode> value, Error error) : base(error)
        {
            zigbeeNodeList = value;
        }
    }

    public class NetworkStartedEventArgs : ResultEventArgs
    {
        public ulong extendedPanId;

        /// <summary>
        /// Error-only form leaves extendedPanId at 0.
        /// </summary>
        public NetworkStartedEventArgs(Error error)
            : base(error)
        {
        }

        public NetworkStartedEventArgs(ulong value, Error error)
            : base(error)
        {
            extendedPanId = value;
        }
    }
}
