/*
 * Reads and writes one memory bank on a network node, and turns each received message into a row
 * of the ResetModulesValuesCommand.Values feature table.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet;

internal class MemoryBankAccess : MemoryBankDevice {
	public MemoryBankAccess(ICommunicationManager commManager) : base(commManager) { }

	public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ProtocolConstants.kw(12) };

	override protected void RequestNodeMemory(NetworkNode node) {
		ReadMemoryBank((ushort)ProtocolConstants.kw(12), (byte)ProtocolConstants.kw(10), (byte)ProtocolConstants.kw(2), cl, node);
	}

	override protected void WriteNodeMemory(byte[] values, NetworkNode node) {
		// The write sits between unlocking and relocking the same bank, so the bank is locked
		// again once the values are written.
		UnlockMemoryBank((ushort)ProtocolConstants.kw(12), node);
		WriteMemoryBank((ushort)ProtocolConstants.kw(12), (byte)ProtocolConstants.kw(10), values, node);
		LockMemoryBank((ushort)ProtocolConstants.kw(12), node);
	}

	override protected void HandleMessageReceived(CommunicationMessage message) {
		// ID is built by shifting three message bytes left by kw amounts and OR-ing them with a
		// fourth byte, which is added unshifted.
		var ID = (uint)message.Data[ProtocolConstants.kw(3)] << ProtocolConstants.kw(4) | (uint)message.Data[ProtocolConstants.kw(6)] << ProtocolConstants.kw(7) | (uint)message.Data[ProtocolConstants.kw(8)] << ProtocolConstants.kw(9) | message.Data[ProtocolConstants.kw(10)];
		// Any nonzero byte becomes true.
		var LedTest = Convert.ToBoolean(message.Data[ProtocolConstants.kw(11)]);
		
		// Only two slots are filled below; the other slots stay null.
		var row = new object[ProtocolConstants.kw(6)];
		row[ProtocolConstants.kw(0)] = ID;
		row[ProtocolConstants.kw(3)] = LedTest;
        FeatureData[ResetModulesValuesCommand.Values].Rows.Add(row);
		
	}

}
