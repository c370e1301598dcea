using CommLayer;
using CommLayerInterface;
using System;
using System.Collections.Generic;

class PrimaryMemoryChannel : MemoryChannelBase
{
    public PrimaryMemoryChannel(ICommunicationManager commManager)
        :base(commManager)
    {

    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (ushort)ConstantTable.lt(6), (ushort)ConstantTable.lt(7) };
    }

    protected override void ReadFlag(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.lt(6), (byte)ConstantTable.lt(8), (byte)1, FeedBackResult, node);
    }

    protected override void ReadValue(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.lt(7), (byte)ConstantTable.lt(9), (byte)1, OnValueRead, node);
    }

    protected override void WriteFlag(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte valueToWrite;
        if (enabled)
            valueToWrite = (byte)1;
        else
            valueToWrite = (byte)0;

        byte[] data = null;
        for (int step = 4; step >= 0; step--)
        {
            switch (step)
            {
                case 4:
                    data = new byte[1];
                    data[0] = valueToWrite;
                    break;
                case 3:
                    this.UnlockMemoryBank((ushort)ConstantTable.lt(6), node);
                    break;
                case 2:
                    this.WriteMemoryBank((ushort)ConstantTable.lt(6), (byte)ConstantTable.lt(8), data, node);
                    break;
                case 1:
                    this.LockMemoryBank((ushort)ConstantTable.lt(6), node);
                    break;
                case 0:
                    return;
            }
        }
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[1];
        data[0] = (byte)(value / PercentInt);
        for (int step = 2; step >= 0; step--)
        {
            switch (step)
            {
                case 2:
                    this.UnlockMemoryBank((ushort)ConstantTable.lt(7), node);
                    break;
                case 1:
                    this.WriteMemoryBank((ushort)ConstantTable.lt(7), (byte)ConstantTable.lt(9), data, node);
                    break;
                case 0:
                    this.LockMemoryBank((ushort)ConstantTable.lt(7), node);
                    break;
            }
        }
    }
    protected override void OnFlagRead(CommunicationMessage message)
    {
        bool value = message.Data[0] == 1;
        FeedBackResult(value);
    }

    protected override void OnValueRead(CommunicationMessage message)
    {
        int value = message.Data[0] * PercentInt;
        FeedBackResult(value);
    }
}
