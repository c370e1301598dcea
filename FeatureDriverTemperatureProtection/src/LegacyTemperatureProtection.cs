/*
 * Maps a driver temperature-protection feature onto one memory bank of a network node, using the
 * read, write, unlock and lock calls inherited from MemoryBankFeature. Reads hand a private
 * handler to ReadMemoryBank, and that handler turns the returned bytes into single-column rows of
 * FeatureData tables keyed by FeatureSet.DriverTemperatureProtection names. Writes take byte
 * values under the same names, place them at fixed offsets of a byte array and send it between an
 * unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using DeviceLayerInterface;
using NetworkLayout;
using CommLayerInterface;
using Utility;

internal class LegacyTemperatureProtection : MemoryBankFeature
{
	internal LegacyTemperatureProtection(CommLayer.ICommunicationManager manager) : base(manager)
	{
	}

	/// <summary>
	/// Every read and write below targets this same BankConstants.mh(6) bank.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>(new ushort[]
		{
			(ushort)BankConstants.mh(6)
		});
	}

	protected override void ReadEnabledFlag(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)BankConstants.mh(6), (byte)BankConstants.mh(7), (byte)BankConstants.mh(1), new Action<CommunicationMessage>(this.OnEnabledFlagRead), node);
	}

	protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
	{
		// The enabled value written here is the one OnEnabledFlagRead tests for when reading back.
		byte value = (byte)(enabled ? BankConstants.mh(1) : BankConstants.mh(0));

		// The write sits between an unlock and a lock of the same bank, so the bank ends up locked
		// again after the flag is stored.
		base.UnlockMemoryBank((ushort)BankConstants.mh(6), node);
		byte[] data = new byte[BankConstants.mh(1)];
		data[BankConstants.mh(0)] = value;
		base.WriteMemoryBank((ushort)BankConstants.mh(6), (byte)BankConstants.mh(7), data, node);
		base.LockMemoryBank((ushort)BankConstants.mh(6), node);
	}

	protected override void ReadProtectionSettings(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)BankConstants.mh(6), (byte)BankConstants.mh(4), (byte)BankConstants.mh(2), new Action<CommunicationMessage>(this.OnProtectionSettingsRead), node);
	}

	protected override void WriteProtectionSettings(Dictionary<string, byte> values, NetworkNode node)
	{
		byte[] array = new byte[BankConstants.mh(2)];

		// A missing key makes the dictionary indexer throw KeyNotFoundException before any bank
		// call is made.
		array[BankConstants.mh(0)] = values[FeatureSet.DriverTemperatureProtection.DimLevel];
		array[BankConstants.mh(1)] = (byte)BankConstants.mh(0);
		array[BankConstants.mh(3)] = values[FeatureSet.DriverTemperatureProtection.StartDim];
		array[BankConstants.mh(8)] = (byte)BankConstants.mh(0);
		array[BankConstants.mh(5)] = values[FeatureSet.DriverTemperatureProtection.StopDim];
		array[BankConstants.mh(4)] = (byte)BankConstants.mh(0);
		array[BankConstants.mh(9)] = values[FeatureSet.DriverTemperatureProtection.ShutDown];
		base.UnlockMemoryBank((ushort)BankConstants.mh(6), node);
		base.WriteMemoryBank((ushort)BankConstants.mh(6), (byte)BankConstants.mh(4), array, node);
		base.LockMemoryBank((ushort)BankConstants.mh(6), node);
	}

	private void OnEnabledFlagRead(CommunicationMessage message)
	{
		// Any byte other than BankConstants.mh(1) is stored as false, so only the exact enabled
		// value reads back as true.
		DataRowCollection rows = this.FeatureData[FeatureSet.DriverTemperatureProtection.Enabled].Rows;
		object[] row = new object[BankConstants.mh(1)];
		row[BankConstants.mh(0)] = message.Data[BankConstants.mh(0)] == BankConstants.mh(1);
		rows.Add(row);
	}

	private void OnProtectionSettingsRead(CommunicationMessage message)
	{
		// These offsets match the ones WriteProtectionSettings fills, so each written setting
		// reads back into its own table.
		this.AddRow(FeatureSet.DriverTemperatureProtection.DimLevel, message.Data[BankConstants.mh(0)]);
		this.AddRow(FeatureSet.DriverTemperatureProtection.StartDim, message.Data[BankConstants.mh(3)]);
		this.AddRow(FeatureSet.DriverTemperatureProtection.StopDim, message.Data[BankConstants.mh(5)]);
		this.AddRow(FeatureSet.DriverTemperatureProtection.ShutDown, message.Data[BankConstants.mh(9)]);
	}

	private void AddRow(string key, byte value)
	{
		// Appends a row rather than replacing one, so repeated reads add rows to the table.
		DataRowCollection rows = this.FeatureData[key].Rows;
		object[] row = new object[BankConstants.mh(1)];
		row[BankConstants.mh(0)] = value;
		rows.Add(row);
	}
}
