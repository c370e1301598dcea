using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

class SecondaryMemoryChannel : MemoryChannelBase
{
    public SecondaryMemoryChannel(ICommunicationManager commManager)
        :base(commManager)
    {

    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (ushort)ConstantTable.lt(10) };
    }

    protected override void ReadFlag(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.lt(11), (byte)ConstantTable.lt(12), (byte)1, FeedBackResult, node);
    }

    protected override void ReadValue(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantTable.lt(10), (byte)ConstantTable.lt(4), (byte)1, OnValueRead, node);
    }

    protected override void WriteFlag(bool enabled, NetworkLayout.NetworkNode node)
    {
        byte valueToWrite;
        if (enabled)
            valueToWrite = (byte)1;
        else
            valueToWrite = (byte)0;

        byte[] data = null;
        for (int step = 2; step >= 0; step--)
        {
            switch (step)
            {
                case 2:
                    data = new byte[2];
                    data[0] = valueToWrite;
                    data[1] = (byte)ConstantTable.lt(13);
                    break;
                case 1:
                    //trigger command
                    this.WriteCommandEntry((ushort)ConstantTable.lt(14), (byte)1, data, node, true);
                    break;
                case 0:
                    return;
            }
        }
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        byte[] data = new byte[2];
        data[0] = (byte)(value/PercentInt);
        this.WriteCommandEntry((ushort)ConstantTable.lt(14), (byte)ConstantTable.lt(15), data, node, true);

    }

    protected override void OnValueRead(CommunicationMessage message)
    {
        int value = message.Data[0] * PercentInt;
        FeedBackResult(value);
    }

    protected override void OnFlagRead(CommunicationMessage message)
    {
        bool value = (message.Data[0] & 1) == 1;
        FeedBackResult(value);
    }
}
