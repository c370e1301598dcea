/*
 * Reads and writes a device's relay behavior setting through the base class's memory bank helpers.
 * A read passes MessageCallback, which copies one byte of the device's reply into a new row of the
 * relay behavior feature data table. A write unlocks the bank, writes the given bytes, then locks
 * it again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

class RelaySwitchedOutputBankHandler : FeatureMemoryBankBase
{
	const UInt16 FEATURE_MB = 0x9C00;
	const Byte ENABLED_ADDR = 0x04;

	public RelaySwitchedOutputBankHandler(ICommunicationManager commManager) : base(commManager) { }

	#region Overrides of FeatureMemoryBankBase

	/// <summary>
	/// Reports one address: 0x9C00 + 0x04 = 0x9C04.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<UInt16>
		{
			FEATURE_MB + ENABLED_ADDR
		};
	}

	protected override void OnReadRelayBehavior(NetworkNode node)
	{
		this.ReadMemoryBank((ushort)ConstantLookup.Value(4), (byte)ConstantLookup.Value(3), (byte)ConstantLookup.Value(0), MessageCallback, node);
	}

	protected override void OnWriteRelayBehavior(byte[] relayBehavior, NetworkNode node)
	{
		// Unlock, write and lock all use the same bank argument, with the write between the unlock
		// and the lock.
		this.UnlockMemoryBank((ushort)ConstantLookup.Value(4), node);
		this.WriteMemoryBank((ushort)ConstantLookup.Value(4), (byte)ConstantLookup.Value(3), relayBehavior, node);
		this.LockMemoryBank((ushort)ConstantLookup.Value(4), node);
	}

	#endregion

	/// <summary>
	/// Stores the relay behavior received from the device.
	/// </summary>
	/// <param name="message">Message that was received from the device.</param>
	void MessageCallback(CommunicationMessage message)
	{
		object[] row = new object[ConstantLookup.Value(0)];
		// Only this one cell is filled from the reply; the row's other cells stay null.
		row[ConstantLookup.Value(1)] = message.Data[ConstantLookup.Value(1)];
		this.FeatureData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior].Rows.Add(row);
	}
}
