/*
 * Reads and writes a node's step-dimming settings in one memory bank: an enabled flag, and a block
 * holding the mode and three dim levels. Read methods request bytes and pass them to private
 * callbacks, which add each decoded value as a row to FeatureData. Write methods pack bytes in the
 * same layout and write them between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

internal class StepDimmingFeature : MemoryBankFeature {
	public StepDimmingFeature(ICommunicationManager commManager) : base(commManager) {
	}
	
	/// <summary>
	/// Lists the single bank that every read and write below uses.
	/// </summary>
	public override List<ushort> UsedMemoryBanks() {
		return new List<ushort> { (ushort)ConstantTable.lq(4) };
	}
	
	protected override void ReadEnabledState(NetworkNode node) {
		// READ the stepDimming.Enabled Memory Bank as System.Boolean in node
		ReadMemoryBank((ushort)ConstantTable.lq(4), (byte)ConstantTable.lq(3), (byte)ConstantTable.lq(1), Receive_0, node);
	}
	
	private void Receive_0(CommunicationMessage message) {
		// The flag comes from comparing one reply byte with constants, not from casting the byte
		// to bool.
		System.Boolean enabled = (message.Data[ConstantTable.lq(0)] < ConstantTable.lq(1) ? 1 : 0) == ConstantTable.lq(0);
		// Each reply adds a row, so reading several nodes builds up rows rather than replacing
		// them.
		FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add(enabled);
	}
	
	protected override void WriteEnabledState(bool enabled, NetworkNode node) {
		byte value = (byte)(enabled ? ConstantTable.lq(1) : ConstantTable.lq(0));
		byte[] values_0 = new byte[ConstantTable.lq(1)];
		values_0[ConstantTable.lq(0)] = value;
		// WRITE the stepDimming.Enabled Memory Bank in node
		UnlockMemoryBank((ushort)ConstantTable.lq(4), node);
		WriteMemoryBank((ushort)ConstantTable.lq(4), (byte)ConstantTable.lq(3), values_0, node);
		LockMemoryBank((ushort)ConstantTable.lq(4), node);
	}
	
	protected override void ReadDimmingMode(NetworkNode node) {
		// READ the stepDimming.Mode and dim level Memory Bank values in node
		ReadMemoryBank((ushort)ConstantTable.lq(4), (byte)ConstantTable.lq(5), (byte)ConstantTable.lq(3), Receive_1, node);
	}
	
	private void Receive_1(CommunicationMessage message) {
		// These indexes must match the ones WriteStepDimmingValues packs.
		FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[ConstantTable.lq(0)]);
		FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ConstantTable.lq(1)]);
		FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ConstantTable.lq(2)]);
		FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ConstantTable.lq(6)]);
	}
	
	protected override void WriteStepDimmingValues(Dictionary<string,byte> values, NetworkNode node) {
		byte[] values_0 = new byte[ConstantTable.lq(3)];
		// The dictionary must contain all four keys, or the indexer throws KeyNotFoundException
		// before anything is written.
		values_0[ConstantTable.lq(0)] = values[FeatureSet.StepDimming.Mode];
		values_0[ConstantTable.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
		values_0[ConstantTable.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
		values_0[ConstantTable.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];
		// WRITE the values_0 byte[] Memory Bank in node    
		UnlockMemoryBank((ushort)ConstantTable.lq(4), node);
		WriteMemoryBank((ushort)ConstantTable.lq(4), (byte)ConstantTable.lq(5), values_0, node);
		LockMemoryBank((ushort)ConstantTable.lq(4), node);
	}
}
