/*
 * Reads and writes a node's coded mains settings, all kept in the one memory bank numbered by
 * ConstantTable.nd(6). Reads call ReadMemoryBank with a callback, and each response handler
 * appends one row per setting to the matching FeatureData table. Every write path unlocks the
 * bank, writes single bytes and then locks it again, so the lock must come after the last write.
 * The override flag is stored inverted on the node, where 0 means overridden.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using Utility;

class CodedMainsSceneWriter : MemoryBankFeature
{
	public CodedMainsSceneWriter(ICommunicationManager commManager) : base(commManager) { }

	/// <summary>
	/// Returns a one-entry list, and every read and write below uses this same bank number.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>{ (ushort)ConstantTable.nd(6) };
	}

	protected override void ReadEnabledState(NetworkNode node)
	{
		// Reads one byte at offset nd(5). The value is not returned here but handled in
		// ReadEnabledResponse when the message arrives.
		this.ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), (byte)1, (message) => { ReadEnabledResponse(message); }, node);
	}

	protected override void SetEnabledState(bool enabled, NetworkNode node)
	{
		// Enabled maps to 1 and disabled to 0, which ReadEnabledResponse turns back into a bool.
		var on = enabled ? (byte)1 : (byte)0;

		// The write sits between an unlock and a lock of the same bank, in that order.
		this.UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(5), new byte[]{on}, node);
		this.LockMemoryBank((ushort)ConstantTable.nd(6), node);
	}

	protected override void ReadOverrideState(NetworkNode node)
	{
		this.ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), (byte)1, (message) => { ReadIsOverriddenResponse(message); }, node);
	}

	protected override void SetOverrideState(bool isOverridden, NetworkNode node)
	{
		// Inverted on purpose: overridden writes 0 and not overridden writes 1, matching
		// ReadIsOverriddenResponse.
		var on = isOverridden ? (byte)0 : (byte)1;

		this.UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(7), new byte[]{on}, node);
		this.LockMemoryBank((ushort)ConstantTable.nd(6), node);
	}

	protected override void ReadFadeTimes(NetworkNode node)
	{
		// One request reads a block of nd(9) bytes starting at offset nd(8). The block holds the
		// fade times, power-on level and scene levels, and ReadFadeTimesResponse splits it.
		this.ReadMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), (byte)ConstantTable.nd(9), (message) => { ReadFadeTimesResponse(message); }, node);
	}

	/// <summary>
	/// Uses one unlock and lock pair around all the writes rather than one per value. Every listed
	/// key must be present in values, or the dictionary indexer throws KeyNotFoundException.
	/// </summary>
	protected override void WriteSettings(Dictionary<string, byte> values, NetworkNode node)
	{
		this.UnlockMemoryBank((ushort)ConstantTable.nd(6), node);
		WriteFadeTime(values[FeatureSet.CodedMains.FadeTime], node);
		WriteFastFadeTime(values[FeatureSet.CodedMains.FastFadeTime], node);
		WriteFallbackDetectionTime(values[FeatureSet.CodedMains.FallbackDetectionTime], node);
		WritePowerOnLevel(values[FeatureSet.CodedMains.PowerOnLevel], node);
		// Each scene's bank address comes from its own ConstantTable entry, so the nd arguments do
		// not follow the scene number; for example, Scene7 uses nd(9).
		WriteScene(values[FeatureSet.CodedMains.Scene0], (byte)ConstantTable.nd(10), node);
		WriteScene(values[FeatureSet.CodedMains.Scene1], (byte)ConstantTable.nd(11), node);
		WriteScene(values[FeatureSet.CodedMains.Scene2], (byte)ConstantTable.nd(12), node);
		WriteScene(values[FeatureSet.CodedMains.Scene3], (byte)ConstantTable.nd(13), node);
		WriteScene(values[FeatureSet.CodedMains.Scene4], (byte)ConstantTable.nd(14), node);
		WriteScene(values[FeatureSet.CodedMains.Scene5], (byte)ConstantTable.nd(15), node);
		WriteScene(values[FeatureSet.CodedMains.Scene6], (byte)ConstantTable.nd(16), node);
		WriteScene(values[FeatureSet.CodedMains.Scene7], (byte)ConstantTable.nd(9), node);
		WriteScene(values[FeatureSet.CodedMains.Scene8], (byte)ConstantTable.nd(17), node);
		WriteScene(values[FeatureSet.CodedMains.Scene9], (byte)ConstantTable.nd(18), node);
		WriteScene(values[FeatureSet.CodedMains.Scene10], (byte)ConstantTable.nd(19), node);
		WriteScene(values[FeatureSet.CodedMains.Scene11], (byte)ConstantTable.nd(20), node);
		WriteScene(values[FeatureSet.CodedMains.Scene12], (byte)ConstantTable.nd(21), node);
		this.LockMemoryBank((ushort)ConstantTable.nd(6), node);
	}

	private void WriteFadeTime(byte fadeTime, NetworkNode node)
	{
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(8), new byte[]{fadeTime}, node);
	}

	private void WriteFastFadeTime(byte fastFadeTime, NetworkNode node)
	{
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(22), new byte[]{fastFadeTime}, node);
	}

	private void WriteFallbackDetectionTime(byte fallbackDetectionTime, NetworkNode node)
	{
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(23), new byte[]{fallbackDetectionTime}, node);
	}

	private void WritePowerOnLevel(byte dimPercentage, NetworkNode node)
	{
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), (byte)ConstantTable.nd(24), new byte[]{dimPercentage}, node);
	}

	/// <summary>
	/// The single writer for all thirteen scene slots, with the caller supplying the bank address.
	/// </summary>
	private void WriteScene(byte dimPercentage, byte address, NetworkNode node)
	{
		this.WriteMemoryBank((ushort)ConstantTable.nd(6), address, new byte[]{dimPercentage}, node);
	}

	private void ReadEnabledResponse(CommLayerInterface.CommunicationMessage message)
	{
		// True only when the byte equals 1, so any other value, such as 2, reads as false.
		this.FeatureData[FeatureSet.CodedMains.Enabled].Rows.Add(message.Data[0] == 1);
	}

	private void ReadIsOverriddenResponse(CommLayerInterface.CommunicationMessage message)
	{
		// Reverses the inversion in SetOverrideState: a stored 0 becomes true.
		this.FeatureData[FeatureSet.CodedMains.Override].Rows.Add(message.Data[0] == 0);
	}

	private void ReadFadeTimesResponse(CommLayerInterface.CommunicationMessage message)
	{
		// Indices count from the start of the block read by ReadFadeTimes, so they are positions
		// in the response rather than the bank addresses WriteSettings writes to. Fade time is at
		// index 0 because the block starts at its address nd(8).
		this.FeatureData[FeatureSet.CodedMains.FadeTime].Rows.Add(message.Data[0]);
		this.FeatureData[FeatureSet.CodedMains.FastFadeTime].Rows.Add(message.Data[1]);
		this.FeatureData[FeatureSet.CodedMains.FallbackDetectionTime].Rows.Add(message.Data[ConstantTable.nd(4)]);
		this.FeatureData[FeatureSet.CodedMains.PowerOnLevel].Rows.Add(message.Data[ConstantTable.nd(25)]);
		this.FeatureData[FeatureSet.CodedMains.Scene0].Rows.Add(message.Data[ConstantTable.nd(5)]);
		this.FeatureData[FeatureSet.CodedMains.Scene1].Rows.Add(message.Data[ConstantTable.nd(7)]);
		this.FeatureData[FeatureSet.CodedMains.Scene2].Rows.Add(message.Data[ConstantTable.nd(8)]);
		this.FeatureData[FeatureSet.CodedMains.Scene3].Rows.Add(message.Data[ConstantTable.nd(22)]);
		this.FeatureData[FeatureSet.CodedMains.Scene4].Rows.Add(message.Data[ConstantTable.nd(23)]);
		this.FeatureData[FeatureSet.CodedMains.Scene5].Rows.Add(message.Data[ConstantTable.nd(24)]);
		this.FeatureData[FeatureSet.CodedMains.Scene6].Rows.Add(message.Data[ConstantTable.nd(10)]);
		this.FeatureData[FeatureSet.CodedMains.Scene7].Rows.Add(message.Data[ConstantTable.nd(11)]);
		this.FeatureData[FeatureSet.CodedMains.Scene8].Rows.Add(message.Data[ConstantTable.nd(12)]);
		this.FeatureData[FeatureSet.CodedMains.Scene9].Rows.Add(message.Data[ConstantTable.nd(13)]);
		this.FeatureData[FeatureSet.CodedMains.Scene10].Rows.Add(message.Data[ConstantTable.nd(14)]);
		this.FeatureData[FeatureSet.CodedMains.Scene11].Rows.Add(message.Data[ConstantTable.nd(15)]);
		this.FeatureData[FeatureSet.CodedMains.Scene12].Rows.Add(message.Data[ConstantTable.nd(16)]);
	}
}
