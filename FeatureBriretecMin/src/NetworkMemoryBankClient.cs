/*
 * Drives one memory bank, numbered by ConstantLookup.Get(5): reads request a block from it, writes
 * unlock it, store one byte and relock it, and replies yield that byte as the value.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class NetworkMemoryBankClient : MemoryBankDriver
{
    public NetworkMemoryBankClient(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> memoryBanks = new List<ushort>();
        // Exactly one bank, the same one read and written below.
        memoryBanks.Add((ushort)ConstantLookup.Get(5));

        return memoryBanks;
    }

    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.Get(5), (byte)ConstantLookup.Get(4),
            (byte)ConstantLookup.Get(0), new Action<CommunicationMessage>(OnValueRead), node);
    }

    protected override void WriteValueToBank(int value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.Get(5), node);

        byte[] data = new byte[ConstantLookup.Get(0)];
        // Only the low byte survives the cast, e.g. 300 becomes 44; the rest of the buffer stays
        // zero.
        data[ConstantLookup.Get(1)] = (byte)value;
        WriteMemoryBank((ushort)ConstantLookup.Get(5), (byte)ConstantLookup.Get(4), data, node);

        LockMemoryBank((ushort)ConstantLookup.Get(5), node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // Same offset as the write uses, so a byte-sized value reads back unchanged.
        byte bvalue = message.Data[ConstantLookup.Get(1)];
        OnValueRead((int)bvalue);
    }
}
