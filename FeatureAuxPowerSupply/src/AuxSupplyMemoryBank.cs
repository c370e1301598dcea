/*
 * Reads and writes one memory bank on a network node through the base class's bank access methods,
 * using the same BankIndexProvider.kv(4) bank index for every operation. Each read reply goes to
 * RecordAuxSupplyVoltage, which appends a row to the AuxSupplyVoltage feature table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class AuxSupplyMemoryBank : MemoryBankAccessBase
{
    #region "Constructor"

    public AuxSupplyMemoryBank( ICommunicationManager commManager ) : base(commManager)
    {
    }

    #endregion

    /// <summary>
    /// Lists only the bank that the read and write paths below use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)BankIndexProvider.kv(4) };
    }

    protected override void __n5af0acca57065538ce20fc86( NetworkNode node )
    {
        this.ReadMemoryBank( (ushort)BankIndexProvider.kv(4), (byte)BankIndexProvider.kv(3), (byte)BankIndexProvider.kv(1), new Action<CommunicationMessage>(RecordAuxSupplyVoltage), node );
    }

    protected override void WriteBankSequence( byte[] values, NetworkNode node )
    {
        // Unlocks, writes and then locks the same bank, in that order.
        this.UnlockMemoryBank((ushort)BankIndexProvider.kv(4), node);
        this.WriteMemoryBank((ushort)BankIndexProvider.kv(4), (byte)BankIndexProvider.kv(3), values, node);
        this.LockMemoryBank((ushort)BankIndexProvider.kv(4), node);
    }

    protected override void RecordAuxSupplyVoltage( CommunicationMessage message )
    {
        DataRowCollection rows = this.FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows;
        // Sizes the row by kv(1), the value also passed to the read call, and fills only the slot
        // at kv(0), taking the reply byte at that same index.
        object[] row = new object[BankIndexProvider.kv(1)];
        row[BankIndexProvider.kv(0)] = message.Data[BankIndexProvider.kv(0)];
        rows.Add(row);
    }
}
