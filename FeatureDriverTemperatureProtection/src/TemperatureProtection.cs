/*
 * Keeps the protection feature's read and write flow but sends all traffic to the
 * BankConstants.mh(10) bank with its own offsets. Each bank method of LegacyTemperatureProtection
 * is overridden, so only the constructor and the MemoryBankFeature plumbing are reused. The
 * settings layout writes the four values alone, without the extra constant bytes the legacy layout
 * stores beside them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using DeviceLayerInterface;
using NetworkLayout;
using CommLayerInterface;
using Utility;

internal class TemperatureProtection : LegacyTemperatureProtection
{
	public TemperatureProtection(CommLayer.ICommunicationManager manager) : base(manager)
	{
	}

	/// <summary>
	/// Replaces the base list instead of adding to it, so callers see only the BankConstants.mh(10)
	/// bank.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(new ushort[]
		{
			(ushort)BankConstants.mh(10)
		});
	}

	protected override void ReadEnabledFlag(NetworkNode node)
	{
		// Passes this class's own OnEnabledFlagRead; the base's private handler of the same name
		// is a separate method and is not called from here.
		base.ReadMemoryBank((ushort)BankConstants.mh(10), (byte)BankConstants.mh(11), (byte)BankConstants.mh(1), new Action<CommunicationMessage>(this.OnEnabledFlagRead), node);
	}

	protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
	{
		byte value = (byte)(enabled ? BankConstants.mh(1) : BankConstants.mh(0));

		// Same unlock, write, lock order as the base, applied to this class's bank.
		base.UnlockMemoryBank((ushort)BankConstants.mh(10), node);
		byte[] data = new byte[BankConstants.mh(1)];
		data[BankConstants.mh(0)] = value;
		base.WriteMemoryBank((ushort)BankConstants.mh(10), (byte)BankConstants.mh(11), data, node);
		base.LockMemoryBank((ushort)BankConstants.mh(10), node);
	}

	protected override void ReadProtectionSettings(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)BankConstants.mh(10), (byte)BankConstants.mh(5), (byte)BankConstants.mh(5), new Action<CommunicationMessage>(this.OnProtectionSettingsRead), node);
	}

	protected override void WriteProtectionSettings(Dictionary<string, byte> values, NetworkNode node)
	{
		byte[] array = new byte[BankConstants.mh(5)];
		// A missing key throws KeyNotFoundException here, before the bank is unlocked.
		array[BankConstants.mh(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
		array[BankConstants.mh(1)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
		array[BankConstants.mh(3)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
		array[BankConstants.mh(8)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];

		base.UnlockMemoryBank((ushort)BankConstants.mh(10), node);
		base.WriteMemoryBank((ushort)BankConstants.mh(10), (byte)BankConstants.mh(5), array, node);
		base.LockMemoryBank((ushort)BankConstants.mh(10), node);
	}

	private void OnEnabledFlagRead(CommunicationMessage message)
	{
		DataRowCollection rows = this.FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows;
		object[] row = new object[BankConstants.mh(1)];
		row[BankConstants.mh(0)] = message.Data[BankConstants.mh(0)] == BankConstants.mh(1);
		rows.Add(row);
	}

	private void OnProtectionSettingsRead(CommunicationMessage message)
	{
		// Offsets match those WriteProtectionSettings uses, so values round-trip to the same
		// FeatureData tables.
		this.AddRow(FeatureSet.DriverTemperatureProtection.DimLevel, message.Data[BankConstants.mh(0)]);
		this.AddRow(FeatureSet.DriverTemperatureProtection.StartDim, message.Data[BankConstants.mh(1)]);
		this.AddRow(FeatureSet.DriverTemperatureProtection.StopDim, message.Data[BankConstants.mh(3)]);
		this.AddRow(FeatureSet.DriverTemperatureProtection.ShutDown, message.Data[BankConstants.mh(8)]);
	}

	private void AddRow(string key, byte value)
	{
		// Duplicates the base's AddRow, which this class cannot call because it is private there;
		// each read appends a new row.
		DataRowCollection rows = this.FeatureData[key].Rows;
		object[] row = new object[BankConstants.mh(1)];
		row[BankConstants.mh(0)] = value;
		rows.Add(row);
	}
}
