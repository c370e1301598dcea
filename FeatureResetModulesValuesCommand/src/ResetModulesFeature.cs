/*
 * Reads a memory bank from a network node through a read callback, writes byte values back to that
 * bank, and turns each reply message into a row of reset values. All three paths use the same bank
 * index.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class ResetModulesFeature : ModuleCommandBase
{

	#region ================ Constructors

	public ResetModulesFeature(ICommunicationManager commManager) : base(commManager)
	{
	}

	#endregion ================

	#region ================ Public Functions (ModuleCommandBase implementation)

	public override List<ushort> UsedMemoryBanks()
	{
		return(new List<ushort> { (ushort) IndexTable.kw(12) });
	}

	#endregion ================

	#region ================ Protected Functions (ModuleCommandBase implementation)

	protected override void ReadAction(NetworkNode node)
	{
		ReadMemoryBank((ushort) IndexTable.kw(12), (byte) IndexTable.kw(10),
					   (byte) IndexTable.kw(2), ReadCallback, node);
	}

	protected override void WriteBankOnNode(byte[] values, NetworkNode node)
	{
		// The write is placed between an unlock and a lock of the same bank, in that order.
		UnlockMemoryBank((ushort) IndexTable.kw(12), node);
		WriteMemoryBank((ushort) IndexTable.kw(12), (byte) IndexTable.kw(10), values, node);
		LockMemoryBank((ushort) IndexTable.kw(12), node);
	}

	protected override void StoreResetValues(CommunicationMessage message)
	{
		// Four message bytes are each shifted and then OR-ed together into one unsigned feature
		// index.
		uint featureIndex = (uint) message.Data[IndexTable.kw(3)] << IndexTable.kw(4) |
							(uint) message.Data[IndexTable.kw(6)] << IndexTable.kw(7) |
							(uint) message.Data[IndexTable.kw(8)] << IndexTable.kw(9) |
							message.Data[IndexTable.kw(10)];

		// Convert.ToBoolean on a byte gives true for any nonzero value.
		bool deviceSupportsFeature = Convert.ToBoolean(message.Data[IndexTable.kw(11)]);

		// Only two slots are filled, so the other entries in the row stay null.
		object[] rowValues = new object[IndexTable.kw(6)];
		rowValues[IndexTable.kw(0)] = featureIndex;
		rowValues[IndexTable.kw(3)] = deviceSupportsFeature;
		// Each stored message adds a new row, and duplicates are not checked.
		FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(rowValues);
	}

	#endregion ================
}
