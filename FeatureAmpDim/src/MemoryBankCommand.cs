/*
 * Reads and writes a node's amplitude dimming profile and an enabled flag through memory-bank
 * commands. Each entry point clears the matching FeatureData table and then queues a read or a
 * write with QueueAction. A queued action later either reads a memory bank with a callback or
 * writes a command entry. Status replies reach DimmingProfileCallback, which unpacks big-endian
 * 16-bit pairs into voltages and levels and passes them to AmpDimSetup. Enabled replies add one
 * row to the Enabled table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class MemoryBankCommand : FeatureModuleBase
{

	internal MemoryBankCommand(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
		// The Enabled table has a single bool column. HandleEnabledResponse appends one row per
		// reply, and QueueValueRead and QueueEnableWrite clear it beforehand.
		var dtEnabled = new DataTable(FeatureSet.AmpDim.Enabled);

		dtEnabled.Columns.Add(FeatureSet.AmpDim.Enabled, typeof(bool));

		FeatureData.Add(FeatureSet.AmpDim.Enabled, dtEnabled);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> {(ushort)ValueMap.mr(15)};
	}

	internal override void GetVolatile(NetworkNode node)
	{
		// Drops any earlier values before the new status read is queued.
		FeatureData[FeatureSet.AmpDim.Values].Clear();

		this.QueueAction(() => ReadStatusBank(node), FeatureSet.AmpDim.Values, ReadWriteStatus.Read, node);
	}

	internal void QueueValueRead(NetworkNode node)
	{
		FeatureData[FeatureSet.AmpDim.Enabled].Clear();

		this.QueueAction(() => ReadValueBank(node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Read, node);
	}

	internal override void QueueAmplitudeWrite(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
	{
		// All range checks run before anything is cleared or queued, so an ArgumentException
		// leaves the tables and the queue untouched. Both levels must lie between 0 and
		// ValueMap.mr(6) inclusive.
		if (startVoltage < ValueMap.mr(16) || startVoltage > ValueMap.mr(17))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.mo(34590), ResourceLookup.mo(34669)));

		if (stopVoltage < ValueMap.mr(18) || stopVoltage > ValueMap.mr(11))
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.mo(34663), ResourceLookup.mo(34683)));

		if (startlevel > ValueMap.mr(6) || startlevel < 0)
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.mo(34674), ResourceLookup.mo(34631)));

		if (stopLevel > ValueMap.mr(6) || stopLevel < 0)
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.mo(34655), ResourceLookup.mo(34631)));

		FeatureData[FeatureSet.AmpDim.Values].Clear();

		this.QueueAction(() => BuildAmplitudeCommand(startVoltage, stopVoltage, startlevel, stopLevel, node), FeatureSet.AmpDim.Values, ReadWriteStatus.Write, node);
	}

	internal void QueueEnableWrite(bool enabled, NetworkNode node)
	{
		FeatureData[FeatureSet.AmpDim.Enabled].Clear();

		this.QueueAction(() => BuildEnableCommand(enabled, node), FeatureSet.AmpDim.Enabled, ReadWriteStatus.Write, node);
	}

	protected override void ReadStatusBank(NetworkNode node)
	{
		// Reads 8 bytes and sends the reply to DimmingProfileCallback.
		base.ReadMemoryBank((ushort)ValueMap.mr(15), (byte)ValueMap.mr(2), 8, DimmingProfileCallback, node);
	}

	protected virtual void ReadValueBank(NetworkNode node)
	{
		// Reads a single byte, since HandleEnabledResponse looks only at Data[0].
		base.ReadMemoryBank((ushort)ValueMap.mr(19), (byte)ValueMap.mr(20), 1, HandleEnabledResponse, node);
	}

	protected override void BuildAmplitudeCommand(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
	{
		byte[] data = null;
		// Levels are multiplied by ValueMap.mr(6) before packing; DimmingProfileCallback divides
		// by the same value when decoding.
		int scaledLevel = (startlevel * ValueMap.mr(6));
		int scaledStopLevel = (stopLevel * ValueMap.mr(6));

		void BuildPayload() => data = new byte[8];
		// Each value is split big-endian: 300 gives a high byte of 1 and a low byte of 44. Only
		// the low 16 bits of a value are kept by the masks.
		void StopLevelHigh() => data[0] = (byte)(scaledStopLevel >> 8 & 0xFF);
		void StopLevelLow() => data[1] = (byte)(scaledStopLevel & 0xFF);
		void StartLevelHigh() => data[ValueMap.mr(3)] = (byte)(scaledLevel >> 8 & 0xFF);
		void StartLevelLow() => data[ValueMap.mr(4)] = (byte)(scaledLevel & 0xFF);
		void StopVoltageHigh() => data[ValueMap.mr(2)] = (byte)(stopVoltage >> 8 & 0xFF);
		void StopVoltageLow() => data[ValueMap.mr(13)] = (byte)(stopVoltage & 0xFF);
		void StartVoltageHigh() => data[ValueMap.mr(12)] = (byte)(startVoltage >> 8 & 0xFF);
		void StartVoltageLow() => data[ValueMap.mr(20)] = (byte)(startVoltage & 0xFF);
		void WritePayload() => base.WriteCommandEntry((ushort)ValueMap.mr(22), (byte)ValueMap.mr(23), data, node, true);

		// BuildPayload has to run first, or every setter below would index a null array. The write
		// is sent only after all bytes are set.
		BuildPayload();
		StopLevelHigh();
		StopLevelLow();
		StartLevelHigh();
		StartLevelLow();
		StopVoltageHigh();
		StopVoltageLow();
		StartVoltageHigh();
		StartVoltageLow();
		WritePayload();
	}

	protected virtual void BuildEnableCommand(bool enabled, NetworkNode node)
	{
		var data = new byte[ValueMap.mr(3)];
		data[1] = (byte)ValueMap.mr(20);
		// The flag goes into the first byte as 1 or 0. The order of these two assignments has no
		// effect on the result.
		data[0] = (byte)(enabled ? 1 : 0);

		base.WriteCommandEntry((ushort)ValueMap.mr(22), (byte)ValueMap.mr(3), data, node, true);
	}

	protected void AddEnabledRow(bool enabled) => FeatureData[FeatureSet.AmpDim.Enabled].Rows.Add(new object[] {enabled});

	protected virtual void HandleEnabledResponse(CommunicationMessage message)
	{
		// Any bit set under the mask counts as enabled, so a first byte of 0 reads as false.
		var enabled = (message.Data[0] & ValueMap.mr(24)) > 0;
		AddEnabledRow(enabled);
	}

	private void DimmingProfileCallback(CommunicationMessage message)
	{
		int startVoltage, startLevel, stopVoltage, stopLevel;

		void ConvertDimmingProfile()
		{
			startVoltage = ((message.Data[0] << 8) + message.Data[1]);
			stopVoltage = ((message.Data[ValueMap.mr(3)] << 8) + message.Data[ValueMap.mr(4)]);
			// Integer division truncates, so a raw level that is not a multiple of ValueMap.mr(6)
			// rounds down.
			startLevel = ((message.Data[ValueMap.mr(2)] << 8) + message.Data[ValueMap.mr(13)]) / ValueMap.mr(6);
			stopLevel = ((message.Data[ValueMap.mr(12)] << 8) + message.Data[ValueMap.mr(20)]) / ValueMap.mr(6);
		}

		// The four locals are assigned only inside ConvertDimmingProfile, so this call must come
		// before AmpDimSetup reads them.
		ConvertDimmingProfile();
		AmpDimSetup(startVoltage, stopVoltage, startLevel, stopLevel);
	}
}
