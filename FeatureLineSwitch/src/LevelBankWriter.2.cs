using System.Collections.Generic;
using NetworkLayout;

class LevelBankWriter : DeviceCommandBase
{
    public LevelBankWriter(
        CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantResolver.oi(9) };
    }
    protected override void WriteLevelRegisters(
        int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] data = new byte[ConstantResolver.oi(12)];
        LockMemoryBank((ushort)ConstantResolver.oi(9), node);
            data[ConstantResolver.oi(0)] = (byte)(activeLevel & ConstantResolver.oi(13));
            data[ConstantResolver.oi(4)] = (byte)(inactiveLevel & ConstantResolver.oi(13));
            data[ConstantResolver.oi(1)] = (byte)polarity;
            data[ConstantResolver.oi(2)] = (byte)((activeLevel >> ConstantResolver.oi(7)) & ConstantResolver.oi(13));
            data[ConstantResolver.oi(3)] = (byte)((inactiveLevel >> ConstantResolver.oi(7)) & ConstantResolver.oi(13));
            WriteMemoryBank((ushort)ConstantResolver.oi(9), (byte)ConstantResolver.oi(1), data, node);
        UnlockMemoryBank((ushort)ConstantResolver.oi(9), node);
    }
}
