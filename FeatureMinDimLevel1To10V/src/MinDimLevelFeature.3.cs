/*
 * Validates and scales a minimum dim level, then stores it as a 16-bit value in memory bank
 * ParameterTable.oe(8) at offset oe(10), and reads it back by reversing the scaling. The queued
 * write unlocks the bank, writes, then relocks it.
 */
using System;
using System.Collections.Generic;

using FeatureGenerics;

using CommLayer;

using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimLevelFeature : FeatureCommandBase {
	public override List<ushort> UsedMemoryBanks() {
		return new List<ushort>() { (ushort)ParameterTable.oe(8) };
	}
	public MinDimLevelFeature(ICommunicationManager commManager)
		: base(commManager) {
	}
	internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node) {
		if (minDimLevel < ParameterTable.oe(9) || minDimLevel > ParameterTable.oe(6)) {
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ScriptStrings.ob(32407), ScriptStrings.ob(32387)));
		} else {
			// Math.Round rounds half to even by default, so a product of 2.5 becomes 2 and 3.5
			// becomes 4.
			int minDimLevelData = (int)Math.Round(minDimLevel * ParameterTable.ut(0));
			FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
			QueueAction(() => WriteMinDimLevelState(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ParameterTable.oe(3), node);
		}
	}
	protected override void ReadMinDimLevelState(NetworkNode node) {
		ReadMemoryBank((ushort)ParameterTable.oe(8), (byte)ParameterTable.oe(10), (byte)ParameterTable.oe(0), readDataCallback, node);
	}
	protected override void WriteMinDimLevelState(int minDimLevel, NetworkNode node) {
		// Convert.ToUInt16 throws OverflowException below 0 or above 65535; GetBytes yields two
		// bytes in machine order, low byte first on little-endian systems.
		byte[] data = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

		UnlockMemoryBank((ushort)ParameterTable.oe(8), node);
		WriteMemoryBank((ushort)ParameterTable.oe(8), (byte)ParameterTable.oe(10), data, node);
		LockMemoryBank((ushort)ParameterTable.oe(8), node);
	}
	/// <summary>
	/// The callback associated with reading the minimum dim level.
	/// </summary>
	/// <param name="message">The communication message received from the device.</param>
	private void readDataCallback(CommunicationMessage message) {
		int minDimLevelRawData = message.Data[ParameterTable.oe(2)];
		// Only the byte at Data[oe(2)] is used; dividing by ut(0) undoes the write's scaling.
		int minDimLevelReceived = (int)Math.Round(minDimLevelRawData / ParameterTable.ut(0));

		readDataCallback(minDimLevelReceived);
	}
}
