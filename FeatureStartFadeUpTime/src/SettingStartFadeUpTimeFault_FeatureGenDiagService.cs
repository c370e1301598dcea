using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class CommandBankAccessor : MemoryBankAccessor
{
    public CommandBankAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[]
        {
            (ushort)ConstantLookup.kz(9)
        });
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.kz(9), (byte)ConstantLookup.kz(6), (byte)ConstantLookup.kz(5), cl, node);
    }

    protected override void OnWriteRequested(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(data);
        byte[] entry = new byte[ConstantLookup.kz(10)];
        entry[ConstantLookup.kz(0)] = data[ConstantLookup.kz(0)];
        entry[ConstantLookup.kz(2)] = data[ConstantLookup.kz(2)];
        WriteCommandEntry((ushort)ConstantLookup.kz(11), (byte)ConstantLookup.kz(12), entry, node, ConstantLookup.kz(2) != 0);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        byte[] data = message.Data;
        Array.Reverse(data);
        int value = BitConverter.ToUInt16(data, ConstantLookup.kz(0));
        cl(value);
    }
}

internal class DirectCommandBankAccessor : CommandBankAccessor
{
    internal DirectCommandBankAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void OnWriteRequested(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.kz(9), node);
        WriteMemoryBank((ushort)ConstantLookup.kz(9), (byte)ConstantLookup.kz(6), Utility.Conversion.ToBigEndianByteArray((ushort)value), node);
        LockMemoryBank((ushort)ConstantLookup.kz(9), node);
    }
}
