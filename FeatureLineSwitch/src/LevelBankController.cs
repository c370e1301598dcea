using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

internal class LevelBankController : MemoryBankDeviceBase
{
    public LevelBankController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.oi(9) };
    }

    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] data = new byte[Constants.oi(12)];

        data[1] = (byte)(activeLevel & Constants.oi(13));
        data[Constants.oi(3)] = (byte)((inactiveLevel >> Constants.oi(7)) & Constants.oi(13));
        data[Constants.oi(1)] = (byte)polarity;
        data[0] = (byte)((activeLevel >> Constants.oi(7)) & Constants.oi(13));
        data[Constants.oi(4)] = (byte)(inactiveLevel & Constants.oi(13));

        UnlockMemoryBank((ushort)Constants.oi(9), node);
        WriteMemoryBank((ushort)Constants.oi(9), (byte)Constants.oi(1), data, node);
        LockMemoryBank((ushort)Constants.oi(9), node);
    }
}
