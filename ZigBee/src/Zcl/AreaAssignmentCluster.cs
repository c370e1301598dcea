using System.Collections.Generic;

namespace ZigBee.Zcl.AreaAssignmentCluster
{
    /// <summary>
    /// Get Area Assignment (command 0x00): the area asked about (UInt16).
    /// </summary>
    public class GetAreaAssignment : ZclCommand
    {
        public GetAreaAssignment(byte sequenceNumber, ushort area)
            : base(ZclClusterId.AreaAssignment, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x00, new List<byte>().U16(area))
        {
        }
    }

    /// <summary>
    /// Get Area Assignment response (command 0x00 from the server): the device's area (UInt16).
    /// </summary>
    public class GetAreaAssignmentResponse : ZclCommand
    {
        public GetAreaAssignmentResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.AreaAssignment, true, 0x00, true);
            Area = new PayloadReader(this).U16();
        }

        public ushort Area { get; private set; }
    }
}
