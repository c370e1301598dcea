using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

class LevelConfigDevice : CommandDeviceBase
{
    public LevelConfigDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.oi(9) };
    }
    
    protected override void WriteLevelConfig(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] data = new byte[ConstantTable.oi(12)];

        LockMemoryBank((ushort)ConstantTable.oi(9), node);

        data[ConstantTable.oi(0)] = (byte)(activeLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(2)] = (byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));

        data[ConstantTable.oi(4)] = (byte)(inactiveLevel & ConstantTable.oi(13));
        data[ConstantTable.oi(3)] = (byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));

        data[ConstantTable.oi(1)] = (byte)polarity;

        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), data, node);

        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
}
