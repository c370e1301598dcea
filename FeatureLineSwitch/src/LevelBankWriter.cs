using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

class LevelBankWriter : LineSwitchScript
{
    public LevelBankWriter(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.oi(9) };
    }
    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] config = new byte[ConstantLookup.oi(12)];
        config[ConstantLookup.oi(2)] = (byte)((activeLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
        config[ConstantLookup.oi(0)] = (byte)(activeLevel & ConstantLookup.oi(13));
        config[ConstantLookup.oi(3)] = (byte)((inactiveLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
        config[ConstantLookup.oi(4)] = (byte)(inactiveLevel & ConstantLookup.oi(13));
        config[ConstantLookup.oi(1)] = (byte)polarity;
        UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
        WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(1), config, node);
        LockMemoryBank((ushort)ConstantLookup.oi(9), node);
    }
}
