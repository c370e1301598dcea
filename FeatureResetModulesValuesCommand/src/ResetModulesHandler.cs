/*
 * Reads one memory bank from a network node, turns each reply message into a table row with a
 * 32-bit id and an enable flag, and writes new values back to that bank. The base
 * MemoryBankAccessor calls these overrides: AccessInit starts the read, ProcessMessage handles
 * each reply, and WriteBank stores values.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class ResetModulesHandler : MemoryBankAccessor
{
    public ResetModulesHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ProtocolOffsets.kw(12) };
    }

    protected override void AccessInit(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolOffsets.kw(12), (byte)ProtocolOffsets.kw(10), (byte)ProtocolOffsets.kw(2), cl, node);
    }

    protected override void WriteBank(byte[] values, NetworkNode node)
    {
        // The write sits between an unlock and a lock of the same bank.
        UnlockMemoryBank((ushort)ProtocolOffsets.kw(12), node);
        WriteMemoryBank((ushort)ProtocolOffsets.kw(12), (byte)ProtocolOffsets.kw(10), values, node);
        LockMemoryBank((ushort)ProtocolOffsets.kw(12), node);
    }

    protected override void ProcessMessage(CommunicationMessage message)
    {
        var isEnable = false;
        // Four data bytes are shifted and ORed into one unsigned id, with shift amounts taken from
        // ProtocolOffsets.
        var id = (uint)message.Data[ProtocolOffsets.kw(3)] << ProtocolOffsets.kw(4) | (uint)message.Data[ProtocolOffsets.kw(6)] << ProtocolOffsets.kw(7) | (uint)message.Data[ProtocolOffsets.kw(8)] << ProtocolOffsets.kw(9) | message.Data[ProtocolOffsets.kw(10)];
        // Any nonzero byte gives true.
        isEnable = Convert.ToBoolean(message.Data[ProtocolOffsets.kw(11)]);
        // Only two cells of the new row are set, and the others stay null.
        var row = new object[ProtocolOffsets.kw(6)];
        row[ProtocolOffsets.kw(0)] = id;
        row[ProtocolOffsets.kw(3)] = isEnable;
        FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(row);
    }
}
