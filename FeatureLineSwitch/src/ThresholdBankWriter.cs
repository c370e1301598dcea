using System.Collections.Generic;
using CommLayer;
using Utility;
using NetworkLayout;
using DeviceLayerInterface;
using CommLayerInterface;

class ThresholdBankWriter : BankedDeviceBase
{
    public ThresholdBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.oi(9) };
    }

    protected override void WriteThresholds(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
    {
        byte[] Values = new byte[ConstantTable.oi(12)];

        byte activeLevelMsb = (byte)((activeLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        Values[ConstantTable.oi(2)] = activeLevelMsb;

        byte activeLevelLsb = (byte)(activeLevel & ConstantTable.oi(13));
        Values[ConstantTable.oi(0)] = activeLevelLsb;

        byte inactiveLevelMsb = (byte)((inactiveLevel >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        Values[ConstantTable.oi(3)] = inactiveLevelMsb;

        byte inactiveLevelLsb = (byte)(inactiveLevel & ConstantTable.oi(13));
        Values[ConstantTable.oi(4)] = inactiveLevelLsb;

        byte polarityByte = (byte)polarity;
        Values[ConstantTable.oi(1)] = polarityByte;

        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), Values, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
}
