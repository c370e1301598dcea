using System.Collections.Generic;

namespace ZigBee.Zcl.ControlAreaInformationCluster
{
    /// <summary>
    /// Get Device Count (command 0x01), no payload.
    /// </summary>
    public class GetDeviceCount : ZclCommand
    {
        public GetDeviceCount(byte sequenceNumber)
            : base(ZclClusterId.ControlAreaInformation, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x01, new List<byte>())
        {
        }
    }

    /// <summary>
    /// Get Device Count response (command 0x01 from the server): the count, one byte.
    /// </summary>
    public class GetDeviceCountResponse : ZclCommand
    {
        public GetDeviceCountResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.ControlAreaInformation, true, 0x01, true);
            DeviceCount = new PayloadReader(this).U8();
        }

        public byte DeviceCount { get; private set; }
    }

    /// <summary>
    /// Query Device List (command 0x02): the capabilities the listed devices must have (UInt32).
    /// </summary>
    public class QueryDeviceList : ZclCommand
    {
        public QueryDeviceList(byte sequenceNumber, uint capabilities)
            : base(ZclClusterId.ControlAreaInformation, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x02, new List<byte>().U32(capabilities))
        {
        }
    }

    /// <summary>
    /// Query Device List response (command 0x02 from the server): count, then that many network
    /// addresses.
    /// </summary>
    public class QueryDeviceListResponse : ZclCommand
    {
        public QueryDeviceListResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.ControlAreaInformation, true, 0x02, true);
            PayloadReader reader = new PayloadReader(this);
            ListCount = reader.U8();
            NwkAddressList = reader.U16List(ListCount);
        }

        public byte ListCount { get; private set; }

        public ushort[] NwkAddressList { get; private set; }
    }

    /// <summary>
    /// Get Query Device Info (command 0x03): the network address of the device asked about.
    /// </summary>
    public class GetQueryDeviceInfo : ZclCommand
    {
        public GetQueryDeviceInfo(byte sequenceNumber, ushort networkAddress)
            : base(ZclClusterId.ControlAreaInformation, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x03, new List<byte>().U16(networkAddress))
        {
        }
    }

    /// <summary>
    /// Get Query Device Info response (command 0x03 from the server): IEEE address (8 bytes),
    /// device type (1) and capabilities (4).
    /// </summary>
    public class GetQueryDeviceInfoResponse : ZclCommand
    {
        public enum DeviceType_t : byte
        {
            Coordinator = 0x00,
            Router = 0x01,
            EndDevice = 0x02
        }

        public GetQueryDeviceInfoResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.ControlAreaInformation, true, 0x03, true);
            PayloadReader reader = new PayloadReader(this);
            IeeeAddress = reader.U64();
            DeviceType = (DeviceType_t)reader.U8();
            Capabilities = reader.U32();
        }

        public ulong IeeeAddress { get; private set; }

        public DeviceType_t DeviceType { get; private set; }

        public uint Capabilities { get; private set; }
    }
}
