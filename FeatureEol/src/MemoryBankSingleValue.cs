using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class PrimaryBankDevice : MemoryBankDeviceBase
{
    public PrimaryBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16) ConstantTable.lt(6),
            (UInt16) ConstantTable.lt(7)
        };
    }

    protected override void ReadFlagBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.lt(6), (Byte)ConstantTable.lt(8), (Byte)ConstantTable.lt(0), dd, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.lt(7), (Byte)ConstantTable.lt(9), (Byte)ConstantTable.lt(0), ParseValueMessage, node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        var flagValue = (Byte)(enabled ? ConstantTable.lt(0) : ConstantTable.lt(1));
        var wValue = new Byte[ConstantTable.lt(0)];
        wValue[ConstantTable.lt(1)] = flagValue;

        UnlockMemoryBank((UInt16)ConstantTable.lt(6), node);

        WriteMemoryBank((UInt16)ConstantTable.lt(6), (Byte)ConstantTable.lt(8), wValue, node);

        LockMemoryBank((UInt16)ConstantTable.lt(6), node);
    }

    protected override void WriteValueRegister(int value, NetworkNode node)
    {
        var wValue = new Byte[ConstantTable.lt(0)];
        wValue[ConstantTable.lt(1)] = (Byte)(value / pb);

        UnlockMemoryBank((UInt16)ConstantTable.lt(7), node);

        WriteMemoryBank((UInt16)ConstantTable.lt(7), (Byte)ConstantTable.lt(9), wValue, node);

        LockMemoryBank((UInt16)ConstantTable.lt(7), node);
    }

    protected override void ParseFlagMessage(CommunicationMessage message)
    {
        var enabled = message.Data[ConstantTable.lt(1)] == ConstantTable.lt(0);

        dd(enabled);
    }

    protected override void ParseValueMessage(CommunicationMessage message)
    {
        var value = message.Data[ConstantTable.lt(1)] * pb;

        dd(value);
    }
}

internal class SecondaryBankDevice : MemoryBankDeviceBase
{
    public SecondaryBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16) ConstantTable.lt(10)
        };
    }

    protected override void ReadFlagBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.lt(11), (Byte)ConstantTable.lt(12), (Byte)ConstantTable.lt(0), dd, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.lt(10), (Byte)ConstantTable.lt(4), (Byte)ConstantTable.lt(0), ParseValueMessage, node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        var flagValue = (Byte)(enabled ? ConstantTable.lt(0) : ConstantTable.lt(1));
        var command = new Byte[ConstantTable.lt(2)];
        command[ConstantTable.lt(1)] = flagValue;
        command[ConstantTable.lt(0)] = (Byte)ConstantTable.lt(13);

        WriteCommandEntry((UInt16)ConstantTable.lt(14), (Byte)ConstantTable.lt(0), command, node, ConstantTable.lt(0) != 0);
    }

    protected override void WriteValueRegister(int value, NetworkNode node)
    {
        var command = new Byte[ConstantTable.lt(2)];
        command[ConstantTable.lt(1)] = (Byte)(value / pb);

        WriteCommandEntry((UInt16)ConstantTable.lt(14), (Byte)ConstantTable.lt(15), command, node, ConstantTable.lt(0) != 0);
    }

    protected override void ParseFlagMessage(CommunicationMessage message)
    {
        var enabled = (message.Data[ConstantTable.lt(1)] & ConstantTable.lt(0)) == ConstantTable.lt(0);

        dd(enabled);
    }

    protected override void ParseValueMessage(CommunicationMessage message)
    {
        var value = message.Data[ConstantTable.lt(1)] * pb;

        dd(value);
    }
}

internal class TertiaryBankDevice : SecondaryBankDevice
{
    public TertiaryBankDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void ReadFlagBank(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.lt(10), (Byte)ConstantTable.lt(16), (Byte)ConstantTable.lt(0), dd, node);
    }

    protected override void __n5af0acca57065538ce20fc86(bool enabled, NetworkNode node)
    {
        var wValue = new Byte[ConstantTable.lt(0)];
        wValue[ConstantTable.lt(1)] = (Byte)(enabled ? ConstantTable.lt(0) : ConstantTable.lt(1));

        UnlockMemoryBank((UInt16)ConstantTable.lt(10), node);

        WriteMemoryBank((UInt16)ConstantTable.lt(10), (Byte)ConstantTable.lt(16), wValue, node);

        LockMemoryBank((UInt16)ConstantTable.lt(10), node);
    }

    protected override void WriteValueRegister(int value, NetworkNode node)
    {
        var wValue = new Byte[ConstantTable.lt(0)];
        wValue[ConstantTable.lt(1)] = (Byte)(value / pb);

        UnlockMemoryBank((UInt16)ConstantTable.lt(10), node);

        WriteMemoryBank((UInt16)ConstantTable.lt(10), (Byte)ConstantTable.lt(4), wValue, node);

        LockMemoryBank((UInt16)ConstantTable.lt(10), node);
    }
}
