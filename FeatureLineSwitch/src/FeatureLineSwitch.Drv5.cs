using System.Collections.Generic;

using NetworkLayout;

using CommLayer;

using Utility;

internal class LevelConfigWriter : LayoutDeviceBase
{
    public LevelConfigWriter(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort) ConstantTable.oi(9),
        };
    }

    protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] bytes = new byte[ConstantTable.oi(12)];

        bytes[ConstantTable.oi(2)] = (byte) ((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        bytes[ConstantTable.oi(0)] = (byte) (activeLevel & ConstantTable.oi(13));

        bytes[ConstantTable.oi(3)] = (byte) ((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        bytes[ConstantTable.oi(4)] = (byte) (inactiveLevel & ConstantTable.oi(13));

        bytes[ConstantTable.oi(1)] = (byte) polarity;

        this.UnlockMemoryBank((ushort) ConstantTable.oi(9), node);
        this.WriteMemoryBank((ushort) ConstantTable.oi(9), (byte) ConstantTable.oi(1), bytes, node);
        this.LockMemoryBank((ushort) ConstantTable.oi(9), node);
    }
}
