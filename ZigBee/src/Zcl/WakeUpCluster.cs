using System.Collections.Generic;

namespace ZigBee.Zcl.WakeUpCluster
{
    /// <summary>
    /// Wake Up (command 0x00), no payload.
    /// </summary>
    public class WakeUp : ZclCommand
    {
        public WakeUp(ZclDisableDefaultResponse disableDefaultResponse, byte sequenceNumber)
            : base(ZclClusterId.WakeUp, true, disableDefaultResponse, sequenceNumber, 0x00, new List<byte>())
        {
        }
    }
}
