using System;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Keeps one data table per level-two setting: the enabled flag, the delay time and the value.
/// Commands clear the matching table and queue the device call; replies are parsed into the tables.
/// </summary>
class LineSwitchDevice : FadeSwitchController
{
	#region Constructor
	
	// Constructor.
	internal LineSwitchDevice(ICommunicationManager commManager) : 
		base(commManager)
	{
		// Each table and its single column share the feature's name. The parse methods look tables
		// up by that key and add rows with one value of the column's type.
		var levelTwoEnabledDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
		levelTwoEnabledDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabledDataTable);

		var levelTwoDelayTimeDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
		levelTwoDelayTimeDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
		base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTimeDataTable);

		var levelTwoValueDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
		levelTwoValueDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
		base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoValueDataTable);
	}

	#endregion

	#region Commands

	/// <summary>
	/// Reads the level two enabled state from the tag.
	/// </summary>
	/// <param name="node"></param>
	internal void ReadEnabledState(NetworkNode node)
	{
		// Clear data from the data tables
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();

		// Action to read Level Two Enabled
		QueueAction(() => ReadLevelTwoEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Writes the Level two enabled to the tag.
	/// </summary>
	/// <param name="enabled">The enabled.</param>
	/// <param name="node">The node.</param>
	internal void WriteEnabledState2(bool enabled, NetworkNode node)
	{
		// Clear data from the data tables
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();

		// Action to write Level Two Enabled to tag
		QueueAction(() => WriteLevelTwoEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Reads the level two delay time.
	/// </summary>
	/// <param name="node">The node.</param>
	internal void ReadDelayTime(NetworkNode node)
	{
		// Clear data from the data tables
		FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();

		// Action for reading Level two delay time
		QueueAction(() => ReadLevelTwoDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Writes the level two delay time.
	/// </summary>
	/// <param name="levelTwoDelayTime">The level two delay time.</param>
	/// <param name="node">The node.</param>
	internal void WriteDelayTime(int levelTwoDelayTime, NetworkNode node)
	{
		// Action for writing the level two delay time to the tag.
		QueueAction(() => WriteLevelTwoDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Reads the Level Two Value.
	/// </summary>
	/// <param name="node">The node.</param>
	internal void ReadLevelTwoValue(NetworkNode node)
	{
		// Clear data from the data tables
		FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();

		// Action to read the level two value from the tag
		QueueAction(() => ReadLevelTwoValueFromTag(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Writes the level two value.
	/// </summary>
	/// <param name="levelTwo">The level two.</param>
	/// <param name="node">The node.</param>
	internal void WriteLevelTwoValue(int levelTwo, NetworkNode node)
	{
		// Action to write a Level Two value to the tag
		QueueAction(() => WriteLevelTwoValueToTag(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
	}

	#endregion


	#region Action Methods

	/// <summary>
	/// Reads the level two enabled.
	/// </summary>
	/// <param name="node">The node.</param>
	private void ReadLevelTwoEnabled(NetworkNode node)
	{
		// Reads one byte, matching the single byte that WriteLevelTwoEnabled stores.
		ReadMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User,
			CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoEnabled.Addr,
			1,
			ParseReadLevelTwoEnabled, node);
	}


	/// <summary>
	/// Parses the read level two enabled.
	/// </summary>
	/// <param name="message">The message.</param>
	private void ParseReadLevelTwoEnabled(CommunicationMessage message)
	{
		// Assumes the reply holds at least one byte.
		var enabled = message.Data[0] == 1;

		// Each read adds one row; the public read method clears the table first, so one request
		// leaves at most one row.
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(enabled);
	}

	/// <summary>
	/// Writes the level two enabled.
	/// </summary>
	/// <param name="enabled">The enabled.</param>
	/// <param name="node">The node.</param>
	private void WriteLevelTwoEnabled(bool enabled, NetworkNode node)
	{
		// The device stores the flag as one byte, 1 or 0. On read, only exactly 1 counts as
		// enabled; any other byte reads back as false.
		byte[] data = { (byte)(enabled ? 1 : 0) };

		// The user bank is unlocked before the write and locked again after it. The write falls
		// between these two calls and must stay there.
		UnlockMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User, node);
		WriteMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User,
			CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoEnabled.Addr, data, node);
		LockMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User, node);
	}

	/// <summary>
	/// Writes the level two delay time with second delay.
	/// </summary>
	/// <param name="secondDelayTime">The second delay time.</param>
	/// <param name="node">The node.</param>
	private void WriteLevelTwoDelayTime(int secondDelayTime, NetworkNode node)
	{
		var data = new byte[2];

		// Only the low 16 bits are sent, high byte first. For example, 300 becomes 0x01, 0x2C.
		// Values above 65535 or below zero wrap, so the value read back may differ.
		data[0] = (byte)((secondDelayTime >> 8 & 0xff));
		data[1] = (byte) ((secondDelayTime & 0xff));

		// Unlock, write and lock must keep this order so the bank is left locked after the write.
		UnlockMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User, node);
		WriteMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User,
			CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoDelayTime.Addr, data, node);
		LockMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User, node);
	}

	/// <summary>
	/// Writes the level two value.
	/// </summary>
	/// <param name="levelTwoValue">The level two value.</param>
	/// <param name="node">The node.</param>
	private void WriteLevelTwoValueToTag(int levelTwoValue, NetworkNode node)
	{
		var data = new byte[2];

		// Same two-byte, high-byte-first layout as the delay time, so the shared parser can decode
		// both.
		data[0] = (byte)((levelTwoValue >> 8 & 0xff));
		data[1] = (byte)((levelTwoValue & 0xff));

		UnlockMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User, node);
		WriteMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User,
			CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoValue.Addr, data, node);
		LockMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User, node);
	}

	/// <summary>
	/// Reads the level two delay time.
	/// </summary>
	/// <param name="node">The node.</param>
	private void ReadLevelTwoDelayTime(NetworkNode node)
	{
		// Reads two bytes, matching the two-byte write of the delay time.
		ReadMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User,
			CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoDelayTime.Addr,
			2,
			ParseReadLevelTwoDelayTimeValue, node);
	}

	/// <summary>
	/// Reads the level two value.
	/// </summary>
	/// <param name="node">The node.</param>
	private void ReadLevelTwoValueFromTag(NetworkNode node)
	{
		// Uses the same parser as the delay-time read; that parser tells the two replies apart by
		// message.Addr, so the two field addresses must stay distinct.
		ReadMemoryBank(CommandSet.CommunicationManager.MemoryBanks.User,
			CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoValue.Addr,
			2,
			ParseReadLevelTwoDelayTimeValue, node);
	}

	/// <summary>
	/// Parses the read level two delay time value.
	/// </summary>
	/// <param name="message">The message.</param>
	private void ParseReadLevelTwoDelayTimeValue(CommunicationMessage message)
	{
		// If the reply address matches neither field, nothing is added and the table stays empty
		// after the clear.
		var secondDelay = 0;

		// Get the Level Two delay time message.
		if (message.Addr == CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoDelayTime.Addr)
		{
			// Big-endian: the high byte comes first. For example, bytes 0x01, 0x2C give 256 + 44 =
			// 300.
			secondDelay =
				(message.Data[0] << 8) +
				message.Data[1];

			FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(secondDelay);
		}
		// Get the Level Two value message.
		else if (message.Addr == CommandSet.FeatureLineSwitch.MemoryMap.Fields.LevelTwoValue.Addr)
		{
			secondDelay =
				(message.Data[0] << 8) +
				message.Data[1];

			FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(secondDelay);
		}
	}

	#endregion


}
