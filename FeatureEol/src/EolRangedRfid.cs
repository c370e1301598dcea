using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;

#pragma warning disable MA0048 // Disable file name must match type name, since the file contains multiple classes

internal class PrimaryBankAccess : BankAccessBase
{
    public PrimaryBankAccess(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return
        [
            (ushort)LookupTable.Get(6),
            (ushort)LookupTable.Get(7)
        ];
    }

    protected override void ReadFlag(NetworkNode node)
    {
        _ = ReadMemoryBank((ushort)LookupTable.Get(6), (byte)LookupTable.Get(8), (byte)LookupTable.Get(0), HandleFlagMessage, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        _ = ReadMemoryBank((ushort)LookupTable.Get(7), (byte)LookupTable.Get(9), (byte)LookupTable.Get(0), OnValueReceived, node);
    }

    protected override void WriteFlag(bool enabled, NetworkNode node)
    {
        byte enableRx = (byte)(enabled ? LookupTable.Get(0) : LookupTable.Get(1));
        byte[] data = new byte[LookupTable.Get(0)];
        data[LookupTable.Get(1)] = enableRx;

        UnlockMemoryBank((ushort)LookupTable.Get(6), node);
        _ = WriteMemoryBank((ushort)LookupTable.Get(6), (byte)LookupTable.Get(8), data, node);
        LockMemoryBank((ushort)LookupTable.Get(6), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[LookupTable.Get(0)];
        data[LookupTable.Get(1)] = (byte)(value / RssiBitsToDbm);

        UnlockMemoryBank((ushort)LookupTable.Get(7), node);
        _ = WriteMemoryBank((ushort)LookupTable.Get(7), (byte)LookupTable.Get(9), data, node);
        LockMemoryBank((ushort)LookupTable.Get(7), node);
    }

    protected override void OnFlagReceived(CommunicationMessage message)
    {
        bool enabled = message.Data[LookupTable.Get(1)] == LookupTable.Get(0);
        InvokeGotEnableRx(enabled);
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        int value = message.Data[LookupTable.Get(1)] * RssiBitsToDbm;
        InvokeGotRxThresholdLimit(value);
    }
}

internal class CommandBankAccess : BankAccessBase
{
    public CommandBankAccess(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return [(ushort)LookupTable.Get(10)];
    }

    protected override void ReadFlag(NetworkNode node)
    {
        _ = ReadMemoryBank((ushort)LookupTable.Get(11), (byte)LookupTable.Get(12), (byte)LookupTable.Get(0), HandleFlagMessage, node);
    }

    protected override void ReadValue(NetworkNode node)
    {
        _ = ReadMemoryBank((ushort)LookupTable.Get(10), (byte)LookupTable.Get(4), (byte)LookupTable.Get(0), OnValueReceived, node);
    }

    protected override void WriteFlag(bool enabled, NetworkNode node)
    {
        byte enableRx = (byte)(enabled ? LookupTable.Get(0) : LookupTable.Get(1));

        byte[] data = new byte[LookupTable.Get(2)];
        data[LookupTable.Get(1)] = enableRx;
        data[LookupTable.Get(0)] = (byte)LookupTable.Get(13);

        _ = WriteCommandEntry((ushort)LookupTable.Get(14), (byte)LookupTable.Get(0), data, node, LookupTable.Get(0) != 0);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[LookupTable.Get(2)];
        data[LookupTable.Get(1)] = (byte)(value / RssiBitsToDbm);

        _ = WriteCommandEntry((ushort)LookupTable.Get(14), (byte)LookupTable.Get(15), data, node, LookupTable.Get(0) != 0);
    }

    protected override void OnFlagReceived(CommunicationMessage message)
    {
        bool enabled = (message.Data[LookupTable.Get(1)] & LookupTable.Get(0)) == LookupTable.Get(0);
        InvokeGotEnableRx(enabled);
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        int value = message.Data[LookupTable.Get(1)] * RssiBitsToDbm;
        InvokeGotRxThresholdLimit(value);
    }
}

internal class SecondaryBankAccess : CommandBankAccess
{
    public SecondaryBankAccess(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    protected override void ReadFlag(NetworkNode node)
    {
        _ = ReadMemoryBank((ushort)LookupTable.Get(10), (byte)LookupTable.Get(16), (byte)LookupTable.Get(0), HandleFlagMessage, node);
    }

    protected override void WriteFlag(bool enabled, NetworkNode node)
    {
        byte[] data = new byte[LookupTable.Get(0)];
        data[LookupTable.Get(1)] = (byte)(enabled ? LookupTable.Get(0) : LookupTable.Get(1));

        UnlockMemoryBank((ushort)LookupTable.Get(10), node);
        _ = WriteMemoryBank((ushort)LookupTable.Get(10), (byte)LookupTable.Get(16), data, node);
        LockMemoryBank((ushort)LookupTable.Get(10), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        byte[] data = new byte[LookupTable.Get(0)];
        data[LookupTable.Get(1)] = (byte)(value / RssiBitsToDbm);

        UnlockMemoryBank((ushort)LookupTable.Get(10), node);
        _ = WriteMemoryBank((ushort)LookupTable.Get(10), (byte)LookupTable.Get(4), data, node);
        LockMemoryBank((ushort)LookupTable.Get(10), node);
    }
}
