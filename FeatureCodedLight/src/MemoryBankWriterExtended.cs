/*
 * Narrows the base behaviour to the single bank ParameterTable.kq(7), which it uses for reading,
 * for reporting used banks and for lock changes. A lock change is written straight into that bank,
 * inside an unlock and relock, instead of as a command entry. A reply counts as success only on an
 * exact byte match, not on a masked threshold.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using Utility;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankWriterExtended : MemoryBankReaderBase
{
    public MemoryBankWriterExtended(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Lists the one bank that the read and lock paths below touch.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ParameterTable.kq(7) };
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)ParameterTable.kq(7), (byte)ParameterTable.kq(8), (byte)ParameterTable.kq(0), new Action<CommunicationMessage>(ck), node);
    }
    protected override void ApplyLockState(bool enabled, NetworkNode node)
    {
        byte validationWord = (byte)(enabled ? ParameterTable.kq(0) : ParameterTable.kq(1));
        // The index kq(1) used next must be below the array length kq(0), or the write throws.
        var data = new byte[ParameterTable.kq(0)];
        data[ParameterTable.kq(1)] = validationWord;

        // The write sits between unlocking and relocking the same bank id, so the bank is left
        // locked after the change.
        UnlockMemoryBank((ushort)ParameterTable.kq(7), node);
        WriteMemoryBank((ushort)ParameterTable.kq(7), (byte)ParameterTable.kq(8), data, node);
        LockMemoryBank((ushort)ParameterTable.kq(7), node);
    }
    protected override void ProcessReplyStatus(CommunicationMessage message)
    {
        // Only an exact match with kq(0) counts as success. Any other byte value passes false to
        // ck.
        bool reply = message.Data[ParameterTable.kq(1)] == ParameterTable.kq(0);
        ck(reply);
    }
}
