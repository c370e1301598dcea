using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

/// <summary>
/// Provides a feature that represents a line switch.
/// </summary>
internal class LineSwitchDevice : SwitchDeviceBase
{
	public LineSwitchDevice(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		DataTable enabledTable = new DataTable(Utility.FeatureSet.LineSwitch.Enabled);
		enabledTable.Columns.Add(Utility.FeatureSet.LineSwitch.Enabled, typeof(bool));
		FeatureData.Add(Utility.FeatureSet.LineSwitch.Enabled, enabledTable);
	}

	/// <summary>
	/// Returns what memory banks are used by the node in the event of a cutover to an new firmware.
	/// </summary>
	/// <returns></returns>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>();
	}

	#region Custom Features

	/// <summary>
	/// Sets the line levels and polarity for the node through a command entry.
	/// </summary>
	/// <param name="activeLevel">The new active level (for all lines).</param>
	/// <param name="inactiveLevel">The new inactive level (for all lines).</param>
	/// <param name="polarity">The new polarity.</param>
	/// <param name="node">The node to set the command record on.</param>
	protected override void WriteLevelEntries(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
	{
		byte[] payload = new byte[ConstantLookup.oi(12)];

		payload[ConstantLookup.oi(2)] = (byte)((inactiveLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(0)] = (byte)(inactiveLevel & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(3)] = (byte)polarity;
		payload[ConstantLookup.oi(4)] = (byte)((activeLevel >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
		payload[ConstantLookup.oi(1)] = (byte)(activeLevel & ConstantLookup.oi(13));

		WriteCommandEntry((ushort)ConstantLookup.oi(14), (byte)ConstantLookup.oi(15), payload, node, ConstantLookup.oi(0) != 0);
	}

	/// <summary>
	/// Sets whether line ID mapping is enabled or disabled on the node.
	/// </summary>
	/// <param name="enabled">True for enable, false for disable.</param>
	/// <param name="node">The node to set the command record on.</param>
	protected virtual void WriteEnabledCommand(bool enabled, NetworkNode node)
	{
		byte[] flags = new byte[ConstantLookup.oi(3)];
		flags[ConstantLookup.oi(0)] = (byte)ConstantLookup.oi(8);
		flags[ConstantLookup.oi(2)] = (byte)(enabled ? ConstantLookup.oi(0) : ConstantLookup.oi(2));

		WriteCommandEntry((ushort)ConstantLookup.oi(14), (byte)ConstantLookup.oi(3), flags, node, ConstantLookup.oi(0) != 0);
	}

	/// <summary>
	/// Queues the action to get whether line id mapping is enabled or disabled.
	/// </summary>
	/// <param name="node">The node to read the setting from.</param>
	internal void QueueStatusRead(NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
		QueueAction(
			() =>
			{
				ReadEnabledStatus(node);
			},
			Utility.FeatureSet.LineSwitch.Enabled,
			(CommLayerInterface.ReadWriteStatus)ConstantLookup.oi(3),
			node);
	}

	protected virtual void ReadEnabledStatus(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.oi(16),
			(byte)ConstantLookup.oi(17),
			(byte)ConstantLookup.oi(0), (message) => ApplyReadResponse(message),
			node);
	}

	protected virtual void ApplyReadResponse(CommLayerInterface.CommunicationMessage message)
	{
		bool enabled = (message.Data[ConstantLookup.oi(2)] & ConstantLookup.oi(18)) > ConstantLookup.oi(2);
		AddEnabledRow(enabled);
	}

	protected void AddEnabledRow(bool enabled)
	{
		object[] row = new object[ConstantLookup.oi(0)];
		row[ConstantLookup.oi(2)] = enabled;
		FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Rows.Add(row);
	}

	/// <summary>
	/// Queues the action to set whether line id mapping is enabled or disabled.
	/// </summary>
	/// <param name="enabled">True to enable, false to disable.</param>
	/// <param name="node">The node to write the setting to.</param>
	internal void QueueStatusWrite(bool enabled, NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
		QueueAction(
			()=>
			{
				WriteEnabledCommand(enabled, node);
			},
			Utility.FeatureSet.LineSwitch.Enabled,
			(CommLayerInterface.ReadWriteStatus)ConstantLookup.oi(1),
			node);
	}

	#endregion
}
