using System.Collections.Generic;

namespace ZigBee.Zcl.CommissioningCluster
{
    public enum ZclCommissioningRestartDeviceResponseStatus : byte
    {
        Success = 0x00
    }

    /// <summary>
    /// Restart Device (command 0x00): options (startup mode in bits 0-2, immediate in bit 3),
    /// delay and jitter.
    /// </summary>
    public class RestartDevice : ZclCommand
    {
        public enum StartupModeOption : byte
        {
            RestartUsingCurrentParameterSet = 0x00
        }

        public enum ImmediateOption : byte
        {
            DeviceMustRestartImmediatelyAfterDelay = 0x08
        }

        public RestartDevice(byte sequenceNumber, StartupModeOption startupMode, ImmediateOption immediate, byte delay, byte jitter)
            : base(ZclClusterId.Commissioning, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x00,
                   new List<byte> { (byte)((byte)startupMode | (byte)immediate), delay, jitter })
        {
        }
    }

    /// <summary>
    /// Restart Device Response (command 0x00 from the server): one status byte.
    /// </summary>
    public class RestartDeviceResponse : ZclCommand
    {
        public RestartDeviceResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.Commissioning, true, 0x00, true);
            Status = new PayloadReader(this).U8();
        }

        public byte Status { get; private set; }
    }

    public class ControlAreaIdAttribute : ZclUInt16Attribute
    {
        public ControlAreaIdAttribute() : base(ZclClusterId.Commissioning, 0x4030) { }

        public ControlAreaIdAttribute(ushort value) : base(ZclClusterId.Commissioning, 0x4030, value) { }
    }

    public class HeartbeatIdAttribute : ZclUInt16Attribute
    {
        public HeartbeatIdAttribute() : base(ZclClusterId.Commissioning, 0x4031) { }

        public HeartbeatIdAttribute(ushort value) : base(ZclClusterId.Commissioning, 0x4031, value) { }
    }

    public class ConfigurationIdAttribute : ZclUInt16Attribute
    {
        public ConfigurationIdAttribute() : base(ZclClusterId.Commissioning, 0x4032) { }

        public ConfigurationIdAttribute(ushort value) : base(ZclClusterId.Commissioning, 0x4032, value) { }
    }

    public class ControlZoneIdAttribute : ZclUInt16Attribute
    {
        public ControlZoneIdAttribute() : base(ZclClusterId.Commissioning, 0x4040) { }

        public ControlZoneIdAttribute(ushort value) : base(ZclClusterId.Commissioning, 0x4040, value) { }
    }

    public class MultiwayIdAttribute : ZclUInt16Attribute
    {
        public MultiwayIdAttribute() : base(ZclClusterId.Commissioning, 0x4050) { }

        public MultiwayIdAttribute(ushort value) : base(ZclClusterId.Commissioning, 0x4050, value) { }
    }
}
