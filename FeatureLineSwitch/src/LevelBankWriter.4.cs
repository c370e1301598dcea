using System;
using System.Collections.Generic;
using CommLayer;
using NetworkLayout;

class LevelBankWriter : MemoryBankDeviceBase
{
    public LevelBankWriter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.oi(9) };
    }

    protected override void WriteLevelConfiguration(Int32 activeLevel, Int32 inactiveLevel, Int32 polarity, NetworkNode node)
    {
        Byte[] data = new Byte[ConstantTable.oi(12)];
        data[ConstantTable.oi(2)] = (Byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(0)] = (Byte)(activeLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(3)] = (Byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        data[ConstantTable.oi(4)] = (Byte)(inactiveLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(1)] = (Byte)polarity;
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (Byte)ConstantTable.oi(1), data, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
}
