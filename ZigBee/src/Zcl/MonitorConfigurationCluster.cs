using System.Collections.Generic;

namespace ZigBee.Zcl.MonitorConfigurationCluster
{
    /// <summary>
    /// Get Additional Area List (command 0x00), no payload.
    /// </summary>
    public class GetAdditionalAreaList : ZclCommand
    {
        public GetAdditionalAreaList(byte sequenceNumber)
            : base(ZclClusterId.MonitorConfiguration, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x00, new List<byte>())
        {
        }
    }

    /// <summary>
    /// Get Additional Area List response (command 0x00 from the server): assigned area (UInt16),
    /// count, then that many area ids.
    /// </summary>
    public class GetAdditionalAreaListResponse : ZclCommand
    {
        public GetAdditionalAreaListResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.MonitorConfiguration, true, 0x00, true);
            PayloadReader reader = new PayloadReader(this);
            AssignedArea = reader.U16();
            AreaList = reader.U16List(reader.U8());
        }

        public ushort AssignedArea { get; private set; }

        public ushort[] AreaList { get; private set; }
    }

    /// <summary>
    /// Set Additional Area List (command 0x01): assigned area (UInt16), count, then the area ids.
    /// </summary>
    public class SetAdditionalAreaList : ZclCommand
    {
        public SetAdditionalAreaList(ZclDisableDefaultResponse disableDefaultResponse, byte sequenceNumber, ushort assignedArea, byte count, ushort[] areaList)
            : base(ZclClusterId.MonitorConfiguration, true, disableDefaultResponse, sequenceNumber, 0x01,
                   new List<byte>().U16(assignedArea).U8(count).U16List(areaList))
        {
        }
    }
}
