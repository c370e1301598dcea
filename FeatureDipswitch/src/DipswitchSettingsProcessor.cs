/*
 * Reads and writes a node's dipswitch settings, which are kept in a single memory bank, through
 * the bank calls of the base script. ApplySettings does not write anything itself; it queues
 * StoreSettings, which unlocks the bank, writes to it and locks it again. Reads go from
 * ReadNodeSettings to RequestSettingsRead, and the read's callback, ParseDipswitchMessage, turns
 * the reply bytes into one row of the Dipswitch settings table.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class DipswitchSettingsProcessor : DipswitchScriptBase
{
	public DipswitchSettingsProcessor(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Reports the one bank this script uses, the same bank id that every read and write below
	/// passes to the base class.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)Flags.mi(33) };
	}

	public override void ApplySettings(byte[] settings, NetworkLayout.NetworkNode node)
	{
		// The write is deferred as a queued action tagged with the Dipswitch settings feature and
		// Write status, so StoreSettings runs only when that queued action is executed.
		QueueAction(() => StoreSettings(settings, node),
					Utility.FeatureSet.Dipswitch.Settings,
					ReadWriteStatus.Write, node);
	}

	public override void StoreSettings(byte[] settings, NetworkLayout.NetworkNode node)
	{
		// The write sits between unlock and lock on the same bank, so it happens while the bank is
		// open and the bank is locked again right after; offset Flags.mi(5) matches the offset
		// RequestSettingsRead reads from.
		base.UnlockMemoryBank((ushort)Flags.mi(33), node);
		base.WriteMemoryBank((ushort)Flags.mi(33), (byte)Flags.mi(5), settings, node);
		base.LockMemoryBank((ushort)Flags.mi(33), node);
	}

	protected override void ReadNodeSettings(NetworkLayout.NetworkNode node)
	{
		RequestSettingsRead(node);
	}

	protected virtual void ParseDipswitchMessage(CommunicationMessage message, NetworkLayout.NetworkNode node)
	{
		// Each value joins two bytes of the reply: the byte at the first index is the high part,
		// shifted left by Flags.mi(2) bits, and the byte at the second index is added as the low
		// part. The pairs are not taken in order, so which bytes form a value depends on what
		// Flags.mi returns. A reply shorter than the largest index read throws before any row is
		// added.
		int deviceId = (message.Data[Flags.mi(3)] << Flags.mi(2)) + message.Data[Flags.mi(1)];
		int switchGroup1 = (message.Data[Flags.mi(0)] << Flags.mi(2)) + message.Data[Flags.mi(4)];
		int switchGroup2 = (message.Data[Flags.mi(5)] << Flags.mi(2)) + message.Data[Flags.mi(6)];
		int switchGroup3 = (message.Data[Flags.mi(7)] << Flags.mi(2)) + message.Data[Flags.mi(8)];
		int switchGroup4 = (message.Data[Flags.mi(2)] << Flags.mi(2)) + message.Data[Flags.mi(10)];
		int switchGroup5 = (message.Data[Flags.mi(11)] << Flags.mi(2)) + message.Data[Flags.mi(12)];
		int switchGroup6 = (message.Data[Flags.mi(13)] << Flags.mi(2)) + message.Data[Flags.mi(14)];
		int switchGroup7 = (message.Data[Flags.mi(15)] << Flags.mi(2)) + message.Data[Flags.mi(16)];
		int switchGroup8 = (message.Data[Flags.mi(9)] << Flags.mi(2)) + message.Data[Flags.mi(18)];
		int switchGroup9 = (message.Data[Flags.mi(19)] << Flags.mi(2)) + message.Data[Flags.mi(20)];
		int switchGroup10 = (message.Data[Flags.mi(21)] << Flags.mi(2)) + message.Data[Flags.mi(22)];
		int switchGroup11 = (message.Data[Flags.mi(23)] << Flags.mi(2)) + message.Data[Flags.mi(24)];
		int switchGroup12 = (message.Data[Flags.mi(25)] << Flags.mi(2)) + message.Data[Flags.mi(26)];
		int switchGroup13 = (message.Data[Flags.mi(27)] << Flags.mi(2)) + message.Data[Flags.mi(28)];
		int switchGroup14 = (message.Data[Flags.mi(29)] << Flags.mi(2)) + message.Data[Flags.mi(30)];
		int switchGroup15 = (message.Data[Flags.mi(31)] << Flags.mi(2)) + message.Data[Flags.mi(32)];
		// Column positions also come from Flags.mi, so each value lands in the column its index
		// yields; the finished array is appended as one new row of the Dipswitch settings table in
		// FeatureData.
		object[] row = new object[Flags.mi(9)];
		row[Flags.mi(3)] = deviceId;
		row[Flags.mi(1)] = switchGroup1;
		row[Flags.mi(0)] = switchGroup2;
		row[Flags.mi(4)] = switchGroup3;
		row[Flags.mi(5)] = switchGroup4;
		row[Flags.mi(6)] = switchGroup5;
		row[Flags.mi(7)] = switchGroup6;
		row[Flags.mi(8)] = switchGroup7;
		row[Flags.mi(2)] = switchGroup8;
		row[Flags.mi(10)] = switchGroup9;
		row[Flags.mi(11)] = switchGroup10;
		row[Flags.mi(12)] = switchGroup11;
		row[Flags.mi(13)] = switchGroup12;
		row[Flags.mi(14)] = switchGroup13;
		row[Flags.mi(15)] = switchGroup14;
		row[Flags.mi(16)] = switchGroup15;
		base.FeatureData[Utility.FeatureSet.Dipswitch.Settings].Rows.Add(row);
	}

	protected virtual void RequestSettingsRead(NetworkLayout.NetworkNode node)
	{
		// Reads Flags.mi(34) bytes from the bank at the same offset StoreSettings writes to, and
		// passes the reply message to ParseDipswitchMessage along with this node.
		base.ReadMemoryBank((ushort)Flags.mi(33), (byte)Flags.mi(5), (byte)Flags.mi(34), (CommunicationMessage message) => ParseDipswitchMessage(message, node), node);
	}
}
