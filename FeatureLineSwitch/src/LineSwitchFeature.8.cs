using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

/// <summary>
/// Line switch feature.
/// </summary>
internal class LineSwitchFeature : DeviceCommandBase
{
	/// <summary>
	/// Creates the feature and its data table.
	/// </summary>
	public LineSwitchFeature(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		DataTable _ = new DataTable(FeatureSet.LineSwitch.Enabled);
		_.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.LineSwitch.Enabled, _);
	}

	/// <summary>
	/// Returns the memory banks used by this feature.
	/// </summary>
	public override List<UInt16> UsedMemoryBanks()
	{
		List<UInt16>  _ = new List<UInt16>();
		return _;
	}

	/// <summary>
	/// Reads the line switch state of a node.
	/// </summary>
	protected virtual void ReadLineSwitch(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((UInt16)IntConstants.oi(16),
						(Byte)IntConstants.oi(17),
						(Byte)IntConstants.oi(0), OnLineSwitchRead, node);
	}

	/// <summary>
	/// Writes the line switch state of a node.
	/// </summary>
	protected virtual void WriteLineSwitch(bool enabled, NetworkLayout.NetworkNode node)
	{
		Byte[] commandEntry =
			new Byte[IntConstants.oi(3)];
	
			commandEntry[IntConstants.oi(0)] =
				(Byte)(IntConstants.oi(8));
	
		
		// Insert the enabled state.
			commandEntry[IntConstants.oi(2)] =
				(Byte)(enabled ? IntConstants.oi(0)
				: IntConstants.oi(2));
	
		
		WriteCommandEntry((UInt16)IntConstants.oi(14), (Byte)IntConstants.oi(3),
						commandEntry, node, IntConstants.oi(0) != 0);
	}

	/// <summary>
	/// Handles the memory bank response of a line switch read.
	/// </summary>
	protected virtual void OnLineSwitchRead(CommLayerInterface.CommunicationMessage message)
	{
		bool status =
			(message.Data[IntConstants.oi(2)] & IntConstants.oi(18)) >
			IntConstants.oi(2);

		RecordEnabled(status);
	}

	/// <summary>
	/// Queues a write of the line switch state.
	/// </summary>
	internal void ApplyLineSwitch(bool enabled, NetworkLayout.NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
		QueueAction(() => WriteLineSwitch(enabled, node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Write,
					node);
	}

	/// <summary>
	/// Writes the level settings as a command entry.
	/// </summary>
	protected override void WriteLevelCommands(int activeLevel, int inactiveLevel, int polarity, NetworkLayout.NetworkNode node)
	{
		byte[] _ = new byte[IntConstants.oi(12)];

		// Insert the active level.
			_[IntConstants.oi(1)] =
				(Byte)((activeLevel) & IntConstants.oi(13));
			
		
		// Insert the polarity.
			_[IntConstants.oi(3)] =
				(Byte)(polarity);
			
		
		// Insert the in-active level MSB.
			_[IntConstants.oi(2)] =
				(Byte)((((inactiveLevel) >> IntConstants.oi(7)) &
						IntConstants.oi(13)));
			
		
		// Insert the in-active level.
			_[IntConstants.oi(0)] =
				(Byte)((inactiveLevel) & IntConstants.oi(13));
			
		
		// Insert the active level MSB.
			_[IntConstants.oi(4)] =
				(Byte)(((activeLevel) >> IntConstants.oi(7)) &
						IntConstants.oi(13));
			
		
		WriteCommandEntry((UInt16)IntConstants.oi(14), (Byte)IntConstants.oi(15),
						_, node, IntConstants.oi(0) != 0);
	}

	/// <summary>
	/// Queues a read of the line switch state.
	/// </summary>
	internal void RefreshLineSwitch(NetworkLayout.NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
		QueueAction(() => ReadLineSwitch(node), FeatureSet.LineSwitch.Enabled, ReadWriteStatus.Read,
					node);
	}

	/// <summary>
	/// Records the enabled state in the feature data.
	/// </summary>
	protected void RecordEnabled(bool enabled)
	{
		FeatureData[FeatureSet.LineSwitch.Enabled].Rows.Add(enabled);
	}
}
