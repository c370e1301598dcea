using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DtlLockBankWriter : MemoryBankHandler
{
    internal DtlLockBankWriter(CommLayer.ICommunicationManager manager) : base(manager)
    {
    }

    /// <summary>
    /// Reports the one bank this handler touches, the same bank used by the read and write paths
    /// below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryConstants.lj(4) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Reads from that bank and hands the reply to OnEnabledRead, which turns it into a row.
        ReadMemoryBank((ushort)MemoryConstants.lj(4), (byte)MemoryConstants.lj(3), (byte)MemoryConstants.lj(1), new Action<CommunicationMessage>(OnEnabledRead), node);
    }

    protected override void WriteBankValue(byte value, NetworkNode node)
    {
        byte[] data = new byte[MemoryConstants.lj(1)];
        data[MemoryConstants.lj(0)] = value;
        // Unlock, write and lock run in this order so that the write falls between unlocking and
        // relocking the bank.
        UnlockMemoryBank((ushort)MemoryConstants.lj(4), node);
        WriteMemoryBank((ushort)MemoryConstants.lj(4), (byte)MemoryConstants.lj(3), data, node);
        LockMemoryBank((ushort)MemoryConstants.lj(4), node);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.DtlLock.Enabled].Rows;
        object[] values = new object[MemoryConstants.lj(1)];
        // Only the first byte of the reply is kept, as the value of the row's first column.
        values[MemoryConstants.lj(0)] = message.Data[MemoryConstants.lj(0)];
        rows.Add(values);
    }
}
