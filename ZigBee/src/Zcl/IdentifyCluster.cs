using System.Collections.Generic;

namespace ZigBee.Zcl.IdentifyCluster
{
    /// <summary>
    /// Identify (command 0x00): identify time (UInt16); no time gives 0, which stops identifying.
    /// </summary>
    public class Identify : ZclCommand
    {
        public Identify(ZclDisableDefaultResponse disableDefaultResponse, byte sequenceNumber, ushort? identifyTime)
            : base(ZclClusterId.Identify, true, disableDefaultResponse, sequenceNumber, 0x00, new List<byte>().U16(identifyTime.GetValueOrDefault()))
        {
        }
    }
}
