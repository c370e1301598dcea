/*
 * Handles the transmit power memory bank: it reads the bank from a node, writes values into it
 * wrapped in an unlock and a lock, and appends each reply's first byte to the TxPower feature
 * rows.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

internal class TxPowerBankAccess : MemoryBankHandler
{
    public TxPowerBankAccess(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() {
            (ushort)bh.kz(4)
        };
    }
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)bh.kz(4), (byte)bh.kz(3), (byte)bh.kz(1), co, node);
    }
    protected override void ApplyBankValues(byte[] 
values, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)bh.kz(4), node);
        base.WriteMemoryBank((ushort)bh.kz(4), (byte)bh.kz(3), values, node);
        base.LockMemoryBank((ushort)bh.kz(4), node);
    }
    protected override void AddTxPowerRow(CommunicationMessage message)
    {
        var FDMemoryRows = base.FeatureData[Utility.FeatureSet.TxPower.TxPower].Rows;
        // The byte is cast to sbyte, so 0xF6 is stored as -10.
        FDMemoryRows.Add((sbyte)message.Data[0]);
    }
}
