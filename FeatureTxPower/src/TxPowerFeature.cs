using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using CommLayer;
using Utility;
using NetworkLayout;

/// <summary>
/// Reads and writes go through the same memory bank that UsedMemoryBanks reports, so the three
/// places must stay in step.
/// </summary>
internal class TxPowerFeature : FeatureBase
{
	public TxPowerFeature(CommLayer.ICommunicationManager commManager)
		: base(commManager) 
	{			
	}

    /// <summary>
    /// Used memory bank
    /// </summary>
    /// <returns>memory bank</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)LayoutConstants.kz(4) };
    }

    /// <summary>
    /// Read memory bank
    /// </summary>
    /// <param name="node">hardware module</param>
    protected override void ReadBankValues(NetworkLayout.NetworkNode node)
    {
        // The reply is handled asynchronously by the co callback, not returned here, so the row
        // appears only after the module answers.
        ReadMemoryBank((UInt16)LayoutConstants.kz(4),
                                    (byte)LayoutConstants.kz(3),
                                    (byte)LayoutConstants.kz(1),
                                    new Action<CommLayerInterface.CommunicationMessage>(co), node);                                        
    }

    /// <summary>
    /// write memory bank
    /// </summary>
    /// <param name="values">data</param>
    /// <param name="node">hardware module</param>
    protected override void WriteBankValues(Byte[] values, NetworkLayout.NetworkNode node)
    {
        // Unlock memory bank for writing.
        UnlockMemoryBank((UInt16)LayoutConstants.kz(4), node);

        // Write values
        WriteMemoryBank((UInt16)LayoutConstants.kz(4),
                                    (byte)LayoutConstants.kz(3),
                                    values, node);

        // Lock memory bank.
        LockMemoryBank((UInt16)LayoutConstants.kz(4), node);
    }

    /// <summary>
    /// Adds the received Tx power to the feature data
    /// </summary>
    /// <param name="message">Message</param>
    protected override void AddTxPowerRow(CommLayerInterface.CommunicationMessage message)
    {
        DataRowCollection rows = this.FeatureData[FeatureSet.TxPower.TxPower].Rows;
        // The array length must not exceed the table's column count, or DataRowCollection.Add
        // throws.
        Object[] row = new Object[LayoutConstants.kz(1)];
        // The first data byte is cast to a signed byte, so the stored value keeps its sign in the
        // table column.
        row[LayoutConstants.kz(0)] = (SByte)message.Data[LayoutConstants.kz(0)];
        rows.Add(row);
    }
}
