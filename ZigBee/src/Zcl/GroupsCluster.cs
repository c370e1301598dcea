using System.Collections.Generic;

namespace ZigBee.Zcl.GroupsCluster
{
    /// <summary>
    /// Get Group Membership (command 0x02): group count, then the group ids.
    /// </summary>
    public class GetGroupMembership : ZclCommand
    {
        public GetGroupMembership(byte sequenceNumber, ushort[] groupList)
            : base(ZclClusterId.Groups, true, ZclDisableDefaultResponse.Always, sequenceNumber, 0x02,
                   new List<byte> { (byte)groupList.Length }.U16List(groupList))
        {
        }
    }

    /// <summary>
    /// Get Group Membership Response (command 0x02 from the server): capacity, group count, then
    /// the group ids of the asked ones the device is a member of.
    /// </summary>
    public class GetGroupMembershipResponse : ZclCommand
    {
        public GetGroupMembershipResponse(ZclCommand command)
            : base(command)
        {
            MatchHeader(ZclClusterId.Groups, true, 0x02, true);
            PayloadReader reader = new PayloadReader(this);
            reader.U8();
            GroupList = reader.U16List(reader.U8());
        }

        public ushort[] GroupList { get; private set; }
    }
}
