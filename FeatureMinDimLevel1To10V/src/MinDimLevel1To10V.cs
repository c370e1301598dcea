/*
 * Reads and writes a minimum dim level and an enabled flag on network nodes through memory banks
 * and a command entry. The public apply, read and write methods do not talk to the device
 * directly. They check the range, clear the stored feature value and queue a delegate for later.
 * When that delegate runs, it unlocks a bank, writes to it and locks it again. Read replies arrive
 * in callbacks that convert the bytes and pass the result to UpdateFeatureValue. The bank variant
 * stores a 1–10 level scaled by ten in bank 0xD905. The other class keeps a raw 10–100 level in
 * bank 0xD906 and handles the enabled flag through bank 0xD907 and command 0x01A8.
 */
using System;

using System.Collections;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

using System.Collections.Generic;

using System.Linq;

/// <summary>
/// Its apply override repeats the base's range check, scaling and queued write.
/// </summary>
internal class MinDimLevelFeature : MinDimLevelBankFeature
{
	public MinDimLevelFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}
	
	internal override void ApplyMinDimLevelBank(int minDimLevel, NetworkNode node)
	{
		if (minDimLevel < 1)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 1, 10));
		}
		
		if (minDimLevel > 10)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 1, 10));
		}
		
		// Scales the 1–10 level by ten before storing it, so 7 becomes 70.
		int minDimLevelData = (int) Math.Round(minDimLevel * 10.0);
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
		// The delegate captures the scaled value and the node, and the bank write happens only
		// when the queued action is executed.
		QueueAction(delegate() {WriteMinDimLevelBank(minDimLevelData, node);}, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, CommLayerInterface.ReadWriteStatus.Set, node);
	}
}
internal class MinDimLevelBankFeature : FeatureBase
{
	public MinDimLevelBankFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}
	
	/// <summary>
	/// Bank 0xD905 is the only memory bank this feature reports as used.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>{0xD905};
	}
	
	internal override void ApplyMinDimLevelBank(int minDimLevel, NetworkNode node)
	{
		if (minDimLevel < 1)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 1, 10));
		}
		
		if (minDimLevel > 10)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 1, 10));
		}
		
		int minDimLevelData = (int) Math.Round(minDimLevel * 10.0);
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
		QueueAction(delegate() {WriteMinDimLevelBank(minDimLevelData, node);}, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, CommLayerInterface.ReadWriteStatus.Set, node);
	}
	
	protected override void ReadMinDimLevelBank(NetworkNode node)
	{
		base.ReadMemoryBank(0xD905, 0x00, 0x01, OnMinDimLevelMessage, node);
	}
	
	protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
	{
		// Turns the level into a 16-bit value split into two bytes in the machine's byte order,
		// and Convert.ToUInt16 throws OverflowException on negative input.
		byte[] b = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
		// The bank is unlocked before the write and locked again right after it.
		UnlockMemoryBank(0xD905, node);
		WriteMemoryBank(0xD905, 0x00, b, node);
		LockMemoryBank(0xD905, node);
	}
	
	private void OnMinDimLevelMessage(CommLayerInterface.CommunicationMessage message)
	{
		int minDimLevel = message.Data[0x00];
		// Undoes the scaling on read, so a stored 70 gives 7, and 65 gives 6 because Math.Round
		// rounds halves to the even number.
		minDimLevel = (int) Math.Round(minDimLevel / 10.0);
		UpdateFeatureValue(minDimLevel);
	}
}
internal class EnabledFeature : FeatureBase
{
	public EnabledFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}
	
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>{0xD906};
	}
	
	internal void ReadEnabled(NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
		// Clears the stored enabled value before the initial read is queued.
		QueueAction(delegate() {ReadEnabledFlag(node);}, Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, CommLayerInterface.ReadWriteStatus.InitialRead, node);
	}
	
	internal void WriteEnabled(bool enabled, NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].Clear();
		QueueAction(delegate() {WriteEnabledCommand(enabled, node);}, Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled, CommLayerInterface.ReadWriteStatus.Set, node);
	}
	
	/// <summary>
	/// Unlike the bank variant, this path accepts 10–100 and writes the value without scaling.
	/// </summary>
	internal override void WriteMinDimLevelValue(int minDimLevel, NetworkNode node)
	{
		if (minDimLevel < 10)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 10, 100));
		}
		
		if (minDimLevel > 100)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, 10, 100));
		}
		
		FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
		QueueAction(delegate() {WriteMinDimLevelBank(minDimLevel, node);}, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, CommLayerInterface.ReadWriteStatus.Set, node);
	}
	protected override void ReadMinDimLevelBank(NetworkNode node)
	{
		base.ReadMemoryBank(0xD906, 0x0b, 0x01, OnMinDimLevelMessage, node);
	}
	
	protected override void WriteMinDimLevelBank(int minDimLevel, NetworkNode node)
	{
		byte[] data = new byte[0x01];
		// Values outside 10 to 100 are rejected earlier, so the cast to byte keeps the value
		// unchanged.
		data[0x00] = (byte) minDimLevel;
		UnlockMemoryBank(0xD906, node);
		WriteMemoryBank(0xD906, 0x0b, data, node);
		LockMemoryBank(0xD906, node);
	}
	
	protected virtual void ReadEnabledFlag(NetworkNode node)
	{
		base.ReadMemoryBank(0xD907, 0x08, 0x01, OnEnabledMessage, node);
	}
	
	protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		byte[] data = new byte[0x05];
		data[0x00] = (byte) 0x01;
		data[0x01] = Convert.ToByte(enabled);
		// After the reversal the five bytes are {0,0,0,enabled,1}, so a true value sends
		// 0,0,0,1,1.
		Array.Reverse(data);
		WriteCommandEntry(0x01A8 /* 424 */, 0x05, data, node, true);
	}
	
	protected virtual void OnEnabledMessage(CommLayerInterface.CommunicationMessage message)
	{
		BitArray parameters = new BitArray(message.Data);
		// Bit index 1 is the second-lowest bit of the first byte, so a first byte of 0x02 or 0x03
		// reads as enabled and 0x01 as disabled.
		bool enabled = parameters[1];
		UpdateFeatureValue(enabled);
	}
	
	private void OnMinDimLevelMessage(CommLayerInterface.CommunicationMessage message)
	{
		// Passes on the raw byte with no scaling, which matches the 10–100 values this class
		// writes.
		int minDimLevel = message.Data[0x00];
		UpdateFeatureValue(minDimLevel);
	}
}
