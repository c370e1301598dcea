using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class WordBankAccessor : MemoryBankAccessor
{
    public WordBankAccessor(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[]
        {
            (ushort)ConstantLookup.kz(7)
        });
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.kz(7), (byte)ConstantLookup.kz(8), (byte)ConstantLookup.kz(5), cl, node);
    }

    protected override void OnWriteRequested(int value, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));
        Array.Reverse(data);
        UnlockMemoryBank((ushort)ConstantLookup.kz(7), node);
        WriteMemoryBank((ushort)ConstantLookup.kz(7), (byte)ConstantLookup.kz(8), data, node);
        LockMemoryBank((ushort)ConstantLookup.kz(7), node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        byte[] data = message.Data;
        Array.Reverse(data);
        int value = BitConverter.ToUInt16(data, ConstantLookup.kz(0));
        cl(value);
    }
}
