/*
 * Reads and writes one memory bank of a node through the base class calls, and turns replies into
 * rows of the TxPower feature table. Each write is wrapped in an unlock and a lock of the same
 * bank.
 */
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class TxPowerMemoryBank : MemoryBankDevice
{
    public TxPowerMemoryBank(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Names the same bank that the read and write methods use.
        return new List<ushort> { (ushort)MemoryConstants.kz(4) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)MemoryConstants.kz(4), (byte)MemoryConstants.kz(3), (byte)MemoryConstants.kz(1), co, node);
    }

    protected override void WriteTxPowerBank(byte[] values, NetworkNode node)
    {
        // The unlock comes before the write and the lock after it, so the bank is locked again
        // once the write is done.
        base.UnlockMemoryBank((ushort)MemoryConstants.kz(4), node);
        base.WriteMemoryBank((ushort)MemoryConstants.kz(4), (byte)MemoryConstants.kz(3), values, node);
        base.LockMemoryBank((ushort)MemoryConstants.kz(4), node);
    }

    protected override void AppendTxPowerRow(CommunicationMessage message)
    {
        DataRowCollection rows = base.FeatureData[FeatureSet.TxPower.TxPower].Rows;
        object[] row = new object[MemoryConstants.kz(1)];
        // Casting to sbyte reads the byte as signed, so 0xF6 becomes -10.
        row[MemoryConstants.kz(0)] = (sbyte)message.Data[MemoryConstants.kz(0)];
        rows.Add(row);
    }
}
