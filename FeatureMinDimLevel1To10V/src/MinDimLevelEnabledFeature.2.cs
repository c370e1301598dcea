/*
 * Reads and writes two node settings: an enabled flag and a minimum dim level. Each public call
 * clears its FeatureData entry and queues a lambda that later talks to the node. The level is one
 * byte in memory bank ParameterTable.oe(11); the flag is read from bank oe(12) and written through
 * WriteCommandEntry. Reply handlers pull the value from the message and pass it to a
 * readDataCallback overload.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using FeatureGenerics;

using CommLayer;

using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimLevelEnabledFeature : FeatureCommandBase {
	public override List<ushort> UsedMemoryBanks() {
		return new List<ushort>() { (ushort)ParameterTable.oe(11) };
	}
	public MinDimLevelEnabledFeature(ICommunicationManager commManager)
		: base(commManager) {
	}
	internal void ReadEnabled(NetworkNode node) {
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
		QueueAction(() => ReadEnabledState(node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ParameterTable.oe(4), node);
	}
	internal void WriteEnabled(bool enabled, NetworkNode node) {
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
		QueueAction(() => WriteEnabledState(enabled, node), FeatureSet.MinDimLevelOneToTenVolt.Enabled, (ReadWriteStatus)ParameterTable.oe(3), node);
	}
	internal override void SetMinDimLevel(int minDimLevel, NetworkNode node) {
		// Unlike ApplyMinDimLevel, the value is not scaled: it is range-checked and written as
		// given.
		if (minDimLevel < ParameterTable.oe(2) || minDimLevel > ParameterTable.oe(6)) {
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ScriptStrings.ob(32440), ScriptStrings.ob(32436)));
		}
		FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
		QueueAction(() => WriteMinDimLevelState(minDimLevel, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ParameterTable.oe(3), node);
	}
	protected override void ReadMinDimLevelState(NetworkNode node) {
		ReadMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(1), (byte)ParameterTable.oe(0), readDataCallback, node);
	}
	protected override void WriteMinDimLevelState(int minDimLevel, NetworkNode node) {
		byte[] data = new byte[ParameterTable.oe(0)];
		// Only the byte at index oe(2) is set, other bytes stay zero, and the cast keeps just the
		// low 8 bits of minDimLevel.
		data[ParameterTable.oe(2)] = (byte)minDimLevel;

		// Unlock, write and lock on the same bank are issued in this order from one queued action.
		UnlockMemoryBank((ushort)ParameterTable.oe(11), node);
		WriteMemoryBank((ushort)ParameterTable.oe(11), (byte)ParameterTable.oe(1), data, node);
		LockMemoryBank((ushort)ParameterTable.oe(11), node);
	}
	protected virtual void ReadEnabledState(NetworkNode node) {
		ReadMemoryBank((ushort)ParameterTable.oe(12), (byte)ParameterTable.oe(13), (byte)ParameterTable.oe(0), HandleEnabledReply, node);
	}
	protected virtual void WriteEnabledState(bool enabled, NetworkNode node) {
		byte[] data = new byte[ParameterTable.oe(4)];
		data[ParameterTable.oe(2)] = (byte)ParameterTable.oe(3);
		data[ParameterTable.oe(0)] = Convert.ToByte(enabled);
		// Reversing moves the byte at index k to Length-1-k before the buffer is sent.
		Array.Reverse(data);

		WriteCommandEntry((ushort)ParameterTable.oe(14), (byte)ParameterTable.oe(4), data, node, ParameterTable.oe(0) != 0);
	}
	/// <summary>
	/// The callback associated with reading whether the minimum dim level is enabled.
	/// </summary>
	/// <param name="message">The communication message received from the device.</param>
	protected virtual void HandleEnabledReply(CommunicationMessage message) {
		BitArray bits = new BitArray(message.Data);
		// BitArray numbers bits least significant first within each byte, so index i reads bit i%8
		// of Data[i/8].
		bool enabled = bits[ParameterTable.oe(3)];

		readDataCallback(enabled);
	}
	/// <summary>
	/// The callback associated with reading the minimum dim level.
	/// </summary>
	/// <param name="message">The communication message received from the device.</param>
	private void readDataCallback(CommunicationMessage message) {
		int minDimLevelReceived = message.Data[ParameterTable.oe(2)];

		// Resolves to another readDataCallback overload taking an int, not to this method.
		readDataCallback(minDimLevelReceived);
	}
}
