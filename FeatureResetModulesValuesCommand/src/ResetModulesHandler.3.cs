/*
 * Reads and writes one memory bank for the reset-modules feature, and turns each reset-modules
 * reply into one row of the feature's values table.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

class ResetModulesHandler : MemoryBankHandlerBase
{
	public ResetModulesHandler(ICommunicationManager commManager) :
   base(commManager)
	{
	}

	/// <summary>
	/// Names the same single bank that GetVariables reads and WriteMemoryBankValues writes.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)ConstantLookup.kw(12) };
	}

	protected override void GetVariables(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.kw(12), (byte)ConstantLookup.kw(10), (byte)ConstantLookup.kw(2), cl, node);
	}

	protected override void WriteMemoryBankValues(byte[] values, NetworkNode node)
	{
		// The write is bracketed by an unlock before it and a lock after it, both on the same bank
		// number.
		UnlockMemoryBank((ushort)ConstantLookup.kw(12), node);
		WriteMemoryBank((ushort)ConstantLookup.kw(12), (byte)ConstantLookup.kw(10), values, node);
		LockMemoryBank((ushort)ConstantLookup.kw(12), node);
	}

	protected override void ApplyResetModulesReply(CommunicationMessage message)
	{
		// Builds the node id by OR-ing four bytes of the reply data, each shifted by its own
		// amount.
		uint nodeId = (uint)message.Data[ConstantLookup.kw(3)] << ConstantLookup.kw(4) | (uint)message.Data[ConstantLookup.kw(6)] << ConstantLookup.kw(7) | (uint)message.Data[ConstantLookup.kw(8)] << ConstantLookup.kw(9) | message.Data[ConstantLookup.kw(10)];
		bool disableAck = Convert.ToBoolean(message.Data[ConstantLookup.kw(11)]);
		// Slots other than the node id and the flag stay null in the added row.
		object[] row = new object[ConstantLookup.kw(6)];
		row[ConstantLookup.kw(0)] = nodeId;
		row[ConstantLookup.kw(3)] = disableAck;
		FeatureData[FeatureSet.ResetModulesValuesCommand.Values].Rows.Add(row);
	}
}
