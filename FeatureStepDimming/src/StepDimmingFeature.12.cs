/*
 * Reads and writes step-dimming settings on a network node through one memory bank that the base
 * class accesses by bank number. The two read methods are asynchronous: each asks for a byte range
 * and passes a callback that appends the returned bytes as rows to the base FeatureData tables.
 * Each write unlocks the bank, writes a byte array at an offset and then locks the bank again.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class StepDimmingFeature : FeatureBase
{
	// Methods

	public StepDimmingFeature(ICommunicationManager commManager) : base(commManager) {}

	/// <summary>
	/// This bank number is the same one that every read and write in this class uses.
	/// </summary>
	public override List<ushort> UsedMemoryBanks() { return new List<ushort>() { (ushort)ConstantSource.lq(4) }; }

	// Protected methods

	protected override void ReadEnabledState(NetworkNode node) { base.ReadMemoryBank((ushort)ConstantSource.lq(4), (Byte)ConstantSource.lq(3), (Byte)ConstantSource.lq(1), OnEnabledRead, node); }

	/// <summary>
	/// Encodes the flag as a single byte, choosing one of two constants, and writes it at the same
	/// offset that ReadEnabledState reads.
	/// </summary>
	protected override void __n5af0acca57065538ce20fc86(Boolean enabled, NetworkNode node)
	{
		Boolean on = enabled;
		Byte[] data = new Byte[ConstantSource.lq(1)];
		data[ConstantSource.lq(0)] = (Byte)(on ? ConstantSource.lq(1) : ConstantSource.lq(0));

		// Writes are wrapped in an unlock then a lock, the same order WriteDimmingValues uses.
		base.UnlockMemoryBank((ushort)ConstantSource.lq(4), node);
		base.WriteMemoryBank((ushort)ConstantSource.lq(4), (Byte)ConstantSource.lq(3), data, node);
		base.LockMemoryBank((ushort)ConstantSource.lq(4), node);
	}

	protected override void ReadModeBank(NetworkNode node) { base.ReadMemoryBank((ushort)ConstantSource.lq(4), (Byte)ConstantSource.lq(5), (Byte)ConstantSource.lq(3), OnModeRead, node); }

	/// <summary>
	/// All four keys must be present in values, or the dictionary indexer throws
	/// KeyNotFoundException before anything is sent.
	/// </summary>
	protected override void WriteDimmingValues(Dictionary<String, Byte> values, NetworkNode node)
	{
		Byte[] data = new Byte[ConstantSource.lq(3)];
		data[ConstantSource.lq(0)] = values[FeatureSet.StepDimming.Mode];
		data[ConstantSource.lq(1)] = values[FeatureSet.StepDimming.BiLevelActiveDimLevel];
		data[ConstantSource.lq(2)] = values[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel];
		// The byte positions here match those that OnModeRead reads back, so both must change
		// together.
		data[ConstantSource.lq(6)] = values[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel];

		base.UnlockMemoryBank((ushort)ConstantSource.lq(4), node);
		base.WriteMemoryBank((ushort)ConstantSource.lq(4), (Byte)ConstantSource.lq(5), data, node);
		base.LockMemoryBank((ushort)ConstantSource.lq(4), node);
	}

	// Private methods

	private void OnEnabledRead(CommunicationMessage message) { base.FeatureData[FeatureSet.StepDimming.Enabled].Rows.Add((message.Data[ConstantSource.lq(0)] < ConstantSource.lq(1) ? 1 : 0) == ConstantSource.lq(0)); }

	/// <summary>
	/// Callback for ReadModeBank that appends one row to each of four tables per reply.
	/// </summary>
	private void OnModeRead(CommunicationMessage message)
	{
		base.FeatureData[FeatureSet.StepDimming.Mode].Rows.Add(message.Data[ConstantSource.lq(0)]);
		base.FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(1)]);
		base.FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(2)]);
		base.FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Rows.Add(message.Data[ConstantSource.lq(6)]);
	}
}
