/*
 * Ties the FccRed feature to one device memory bank. Reads go through the base class with
 * ProcessReadResponse as callback, writes are wrapped in an unlock and a lock of that bank, and
 * StoreMessageFeatures copies five response entries into the FccRed feature tables.
 */
using System;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using System.Collections.Generic;

internal class FccRedMemoryDevice : MemoryBankDevice
{
    public FccRedMemoryDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {

    }

	public override List<UInt16> UsedMemoryBanks()
    {
		// The list holds one bank, the same one read and written below.
		return new System.Collections.Generic.List<UInt16>() { (UInt16)IndexTable.md(13) };
	}

	protected override void ReadMemoryBank(NetworkNode node)
	{
	    // ProcessReadResponse receives the reply for this bank.
	    base.ReadMemoryBank((UInt16)IndexTable.md(13), (byte)IndexTable.md(5), (byte)IndexTable.md(6), ProcessReadResponse, node);
	}

    protected override void WriteMemoryBankValues(byte[] values, NetworkNode node)
	{
        // Unlock, write and lock run in this order on one bank, so the write falls between them.
        base.UnlockMemoryBank((UInt16)IndexTable.md(13), node);
        base.WriteMemoryBank((UInt16)IndexTable.md(13), (byte)IndexTable.md(5), values, node);
        base.LockMemoryBank((UInt16)IndexTable.md(13), node);
	}

	/// <summary>
	/// Process the Read Response from the CM Device and Update the Feature Specific Dictionaries.
	/// </summary>
    /// <param name="message"> Read response message from the CM device for Group Read request </param>
    protected override void StoreMessageFeatures(CommunicationMessage message)
	{
		// Each response adds a new row to every table.
		FeatureData[FeatureSet.FccRed.FRTExecutionState].Rows.Add(message.Data[IndexTable.md(0)]);
        FeatureData[FeatureSet.FccRed.FRTTestId].Rows.Add(message.Data[IndexTable.md(1)]);
        FeatureData[FeatureSet.FccRed.WirelessInterface].Rows.Add(message.Data[IndexTable.md(3)]);
        FeatureData[FeatureSet.FccRed.Channel].Rows.Add(message.Data[IndexTable.md(4)]);
        FeatureData[FeatureSet.FccRed.LightLevel].Rows.Add(message.Data[IndexTable.md(5)]);
	}
}
