/*
 * Keeps DALI settings for two channels and schedules reads and writes of them. The constructor
 * registers one DataTable per channel in FeatureData: 27 columns each, all byte except a UInt16
 * groups column, and keyed by the same constant used later for lookups. Read requests empty that
 * channel's table and then pass the subclass's read method to QueueAction, with the channel key,
 * Read status and node. Write requests pass the subclass's write method and the caller's byte
 * array to QueueAction the same way, without touching the table.
 */
using System;
using System.Data;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using CommLayer;

abstract class DaliChannelFeatureBase : FeatureScript
{
	/// <summary>
	/// Subclasses implement the actual channel exchange here; in this class they are only reached
	/// through the lambdas the request methods hand to QueueAction.
	/// </summary>
	protected abstract void ReadChannelOne(NetworkNode node);
	protected abstract void ReadChannelTwo(NetworkNode node);

	/// <summary>
	/// The values array arrives exactly as the caller gave it to the write request; nothing here
	/// checks its length or layout against the table columns.
	/// </summary>
	protected abstract void WriteChannelOne(byte[] values, NetworkNode node);
	protected abstract void WriteChannelTwo(byte[] values, NetworkNode node);

	/// <summary>
	/// DALI Communication script comprising of base methods and actions
	/// </summary>
	protected DaliChannelFeatureBase(ICommunicationManager commManager)
		: base(commManager)
	{
		// The table name and the FeatureData key are the same constant, so
		// FeatureData[ChannelOneSettings] in the request methods finds this table.
		var tblChanOne = new DataTable(FeatureSet.Dali102DC.ChannelOneSettings);
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.MinLevel_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.MaxLevel_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.FadeRate_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.FadeTime_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.ShortAddress_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.OperatingMode_1, typeof(byte));
		// GearGroups is the only column that is not a byte, so any row added for this channel must
		// supply a UInt16 here.
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.GearGroups_1, typeof(UInt16));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene0_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene1_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene2_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene3_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene4_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene5_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene6_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene7_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene8_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene9_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene10_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene11_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene12_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene13_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene14_1, typeof(byte));
		tblChanOne.Columns.Add(FeatureSet.Dali102DC.Scene15_1, typeof(byte));
		FeatureData.Add(FeatureSet.Dali102DC.ChannelOneSettings, tblChanOne);

		// Channel two mirrors channel one column for column, differing only in the _2 constants,
		// so both tables have the same 27 columns in the same order.
		var tblChanTwo = new DataTable(FeatureSet.Dali102DC.ChannelTwoSettings);
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.PowerOnLevel_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.SystemFailureLevel_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.MinLevel_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.MaxLevel_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.FadeRate_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.FadeTime_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeBase_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.ExtendedFadeTimeMultiplier_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.ShortAddress_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.OperatingMode_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.GearGroups_2, typeof(UInt16));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene0_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene1_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene2_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene3_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene4_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene5_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene6_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene7_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene8_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene9_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene10_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene11_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene12_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene13_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene14_2, typeof(byte));
		tblChanTwo.Columns.Add(FeatureSet.Dali102DC.Scene15_2, typeof(byte));
		FeatureData.Add(FeatureSet.Dali102DC.ChannelTwoSettings, tblChanTwo);

	}

	public void RequestChannelOneRead(NetworkNode node)
	{
		// DataTable.Clear drops every row but keeps the columns, so rows from an earlier read
		// cannot mix with the new one. The table is emptied at request time, before the queued
		// read runs.
		FeatureData[FeatureSet.Dali102DC.ChannelOneSettings].Clear();
		// The lambda captures node, and the channel key with Read status is passed alongside so
		// the queued entry names the table it concerns.
		QueueAction(() => ReadChannelOne(node),
			FeatureSet.Dali102DC.ChannelOneSettings,
			ReadWriteStatus.Read,
			node);
	}

	public void RequestChannelTwoRead(NetworkNode node)
	{
		// Same clear-then-queue order as channel one, applied to the channel two table.
		FeatureData[FeatureSet.Dali102DC.ChannelTwoSettings].Clear();
		QueueAction(() => ReadChannelTwo(node),
			FeatureSet.Dali102DC.ChannelTwoSettings,
			ReadWriteStatus.Read,
			node);
	}

	/// <summary>
	/// Unlike the read requests, this is internal and leaves the table untouched. The lambda
	/// captures the array reference rather than a copy, so changes made to it before
	/// WriteChannelOne executes are what gets written.
	/// </summary>
	internal void RequestChannelOneWrite(byte[] values, NetworkNode node)
	{
		QueueAction(() => WriteChannelOne(values, node),
			FeatureSet.Dali102DC.ChannelOneSettings,
			ReadWriteStatus.Write,
			node);
	}

	/// <summary>
	/// Same as the channel one write, queued under the channel two key; values is likewise captured
	/// by reference.
	/// </summary>
	internal void RequestChannelTwoWrite(byte[] values, NetworkNode node)
	{
		QueueAction(() => WriteChannelTwo(values, node),
			FeatureSet.Dali102DC.ChannelTwoSettings,
			ReadWriteStatus.Write,
			node);
	}
}
