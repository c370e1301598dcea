using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class PrimaryChannel : ChannelBase
{
    public PrimaryChannel(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>()
        {
            (ushort)ByteConstants.lt(6),
            (ushort)ByteConstants.lt(7)
        };
    }

    protected override void ReadFirstBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ByteConstants.lt(6), (byte)ByteConstants.lt(8), (byte)ByteConstants.lt(0), new Action<CommunicationMessage>(dd), node);
    }

    protected override void ReadSecondBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ByteConstants.lt(7), (byte)ByteConstants.lt(9), (byte)ByteConstants.lt(0), new Action<CommunicationMessage>(ParseValue), node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        byte theValue = (byte)(enabled ? ByteConstants.lt(0) : ByteConstants.lt(1));
        byte[] data = new byte[ByteConstants.lt(0)];
        data[ByteConstants.lt(1)] = theValue;
        base.UnlockMemoryBank((ushort)ByteConstants.lt(6), node);
        base.WriteMemoryBank((ushort)ByteConstants.lt(6), (byte)ByteConstants.lt(8), data, node);
        base.LockMemoryBank((ushort)ByteConstants.lt(6), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[ByteConstants.lt(0)];
        data[ByteConstants.lt(1)] = (byte)(value / pb);
        byte[] theValue = data;
        base.UnlockMemoryBank((ushort)ByteConstants.lt(7), node);
        base.WriteMemoryBank((ushort)ByteConstants.lt(7), (byte)ByteConstants.lt(9), theValue, node);
        base.LockMemoryBank((ushort)ByteConstants.lt(7), node);
    }

    protected override void ParseFlag(CommunicationMessage message)
    {
        bool value = message.Data[ByteConstants.lt(1)] == ByteConstants.lt(0);
        dd(value);
    }

    protected override void ParseValue(CommunicationMessage message)
    {
        int value = message.Data[ByteConstants.lt(1)] * pb;
        dd(value);
    }
}

internal class SecondaryChannel : ChannelBase
{
    public SecondaryChannel(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        return new System.Collections.Generic.List<ushort>()
        {
            (ushort)ByteConstants.lt(10)
        };
    }

    protected override void ReadFirstBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ByteConstants.lt(11), (byte)ByteConstants.lt(12), (byte)ByteConstants.lt(0), new Action<CommunicationMessage>(dd), node);
    }

    protected override void ReadSecondBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ByteConstants.lt(10), (byte)ByteConstants.lt(4), (byte)ByteConstants.lt(0), new Action<CommunicationMessage>(ParseValue), node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        byte theValue = (byte)(enabled ? ByteConstants.lt(0) : ByteConstants.lt(1));
        byte[] data = new byte[ByteConstants.lt(2)];
        data[ByteConstants.lt(1)] = theValue;
        data[ByteConstants.lt(0)] = (byte)ByteConstants.lt(13);
        base.WriteCommandEntry((ushort)ByteConstants.lt(14), (byte)ByteConstants.lt(0), data, node, ByteConstants.lt(0) != 0);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[ByteConstants.lt(2)];
        data[ByteConstants.lt(1)] = (byte)(value / pb);
        byte[] value2 = data;
        base.WriteCommandEntry((ushort)ByteConstants.lt(14), (byte)ByteConstants.lt(15), value2, node, ByteConstants.lt(0) != 0);
    }

    protected override void ParseFlag(CommunicationMessage message)
    {
        bool value = (message.Data[ByteConstants.lt(1)] & ByteConstants.lt(0)) == ByteConstants.lt(0);
        dd(value);
    }

    protected override void ParseValue(CommunicationMessage message)
    {
        int value = message.Data[ByteConstants.lt(1)] * pb;
        dd(value);
    }
}

internal class TertiaryChannel : SecondaryChannel
{
    public TertiaryChannel(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadFirstBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ByteConstants.lt(10), (byte)ByteConstants.lt(16), (byte)ByteConstants.lt(0), new Action<CommunicationMessage>(dd), node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[ByteConstants.lt(0)];
        data[ByteConstants.lt(1)] = (byte)(enabled ? ByteConstants.lt(0) : ByteConstants.lt(1));
        byte[] theValue = data;
        base.UnlockMemoryBank((ushort)ByteConstants.lt(10), node);
        base.WriteMemoryBank((ushort)ByteConstants.lt(10), (byte)ByteConstants.lt(16), theValue, node);
        base.LockMemoryBank((ushort)ByteConstants.lt(10), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[ByteConstants.lt(0)];
        data[ByteConstants.lt(1)] = (byte)(value / pb);
        byte[] theValue = data;
        base.UnlockMemoryBank((ushort)ByteConstants.lt(10), node);
        base.WriteMemoryBank((ushort)ByteConstants.lt(10), (byte)ByteConstants.lt(4), theValue, node);
        base.LockMemoryBank((ushort)ByteConstants.lt(10), node);
    }
}
