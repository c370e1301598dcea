/*
 * Follows the same bank-based flow as the settings processor: ApplySettings queues StoreSettings,
 * which unlocks one bank, writes to it and locks it again, and ReadNodeSettings issues a read
 * whose callback parses the reply into a row of the Dipswitch settings table. The read here
 * requests Flags.mi(9) bytes, and only a device id and seven switch groups are decoded.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class DipswitchSettingsSynchronizer : DipswitchScriptBase
{
	public DipswitchSettingsSynchronizer(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)Flags.mi(33) };
	}

	public override void ApplySettings(byte[] settings, NetworkLayout.NetworkNode node)
	{
		QueueAction(() => StoreSettings(settings, node),
					Utility.FeatureSet.Dipswitch.Settings,
					ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// The steps run in the order unlock, write at offset Flags.mi(5), lock, so the write happens
	/// only while the bank is open and the bank ends up locked.
	/// </summary>
	public override void StoreSettings(byte[] settings, NetworkLayout.NetworkNode node)
	{
		base.UnlockMemoryBank((ushort)Flags.mi(33), node);
		base.WriteMemoryBank((ushort)Flags.mi(33), (byte)Flags.mi(5), settings, node);
		base.LockMemoryBank((ushort)Flags.mi(33), node);
	}

	protected override void ReadNodeSettings(NetworkLayout.NetworkNode node)
	{
		RequestSettingsRead(node);
	}

	protected virtual void RequestSettingsRead(NetworkLayout.NetworkNode node)
	{
		// Requests Flags.mi(9) bytes from the same bank and offset that StoreSettings writes to,
		// and hands the reply message to ParseDipswitchMessage for this node.
		base.ReadMemoryBank((ushort)Flags.mi(33), (byte)Flags.mi(5), (byte)Flags.mi(9), (CommunicationMessage message) => ParseDipswitchMessage(message, node), node);
	}

	protected virtual void ParseDipswitchMessage(CommunicationMessage message, NetworkLayout.NetworkNode node)
	{
		// Each value is a high byte shifted left by Flags.mi(2) bits plus a low byte, using
		// scattered Flags.mi indices; a reply shorter than the largest index read throws before
		// the row is built.
		int deviceId = (message.Data[Flags.mi(3)] << Flags.mi(2)) + message.Data[Flags.mi(1)];
		int switchGroup1 = (message.Data[Flags.mi(0)] << Flags.mi(2)) + message.Data[Flags.mi(4)];
		int switchGroup2 = (message.Data[Flags.mi(5)] << Flags.mi(2)) + message.Data[Flags.mi(6)];
		int switchGroup3 = (message.Data[Flags.mi(7)] << Flags.mi(2)) + message.Data[Flags.mi(8)];
		int switchGroup4 = (message.Data[Flags.mi(2)] << Flags.mi(2)) + message.Data[Flags.mi(10)];
		int switchGroup5 = (message.Data[Flags.mi(11)] << Flags.mi(2)) + message.Data[Flags.mi(12)];
		int switchGroup6 = (message.Data[Flags.mi(13)] << Flags.mi(2)) + message.Data[Flags.mi(14)];
		int switchGroup7 = (message.Data[Flags.mi(15)] << Flags.mi(2)) + message.Data[Flags.mi(16)];
		// Values are placed at column positions derived from Flags.mi, and the array is added as
		// one new row to the Dipswitch settings table of FeatureData.
		object[] row = new object[Flags.mi(2)];
		row[Flags.mi(3)] = deviceId;
		row[Flags.mi(1)] = switchGroup1;
		row[Flags.mi(0)] = switchGroup2;
		row[Flags.mi(4)] = switchGroup3;
		row[Flags.mi(5)] = switchGroup4;
		row[Flags.mi(6)] = switchGroup5;
		row[Flags.mi(7)] = switchGroup6;
		row[Flags.mi(8)] = switchGroup7;
		base.FeatureData[Utility.FeatureSet.Dipswitch.Settings].Rows.Add(row);
	}
}
