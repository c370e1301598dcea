using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;


internal class LineSwitchControl : MemoryBankFeature
{
	public LineSwitchControl(ICommunicationManager commManager) : base(commManager)
	{
		DataTable table = new DataTable(FeatureSet.LineSwitch.Enabled);
		table.Columns.Add(FeatureSet.LineSwitch.Enabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.LineSwitch.Enabled, table);
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>();
	}

	internal void RefreshStatus(NetworkNode node)
	{
		ReadStateAction action = new ReadStateAction();
		action.owner = this;
		action.node = node;
		base.FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
		base.QueueAction(new Action(action.Run), FeatureSet.LineSwitch.Enabled, (ReadWriteStatus)IntConstants.oi(3), action.node);
	}

	internal void ApplyEnabledState(bool enabled, NetworkNode node)
	{
		WriteStateAction action = new WriteStateAction();
		action.owner = this;
		action.enabled = enabled;
		action.node = node;
		base.FeatureData[FeatureSet.LineSwitch.Enabled].Clear();
		base.QueueAction(new Action(action.Run), FeatureSet.LineSwitch.Enabled, (ReadWriteStatus)IntConstants.oi(1), action.node);
	}

	protected override void WriteLevels(int activeLevel, int inactiveLevel, int polarity, NetworkNode node)
	{
		byte[] data = new byte[IntConstants.oi(12)];
		data[IntConstants.oi(2)] = (byte)(inactiveLevel >> IntConstants.oi(7) & IntConstants.oi(13));
		data[IntConstants.oi(0)] = (byte)(inactiveLevel & IntConstants.oi(13));
		data[IntConstants.oi(3)] = (byte)polarity;
		data[IntConstants.oi(4)] = (byte)(activeLevel >> IntConstants.oi(7) & IntConstants.oi(13));
		data[IntConstants.oi(1)] = (byte)(activeLevel & IntConstants.oi(13));
		base.WriteCommandEntry((ushort)IntConstants.oi(14), (byte)IntConstants.oi(15), data, node, IntConstants.oi(0) != 0);
	}

	protected virtual void ReadEnabledState(NetworkNode node)
	{
		base.ReadMemoryBank((ushort)IntConstants.oi(16), (byte)IntConstants.oi(17), (byte)IntConstants.oi(0), new Action<CommunicationMessage>(OnStateRead), node);
	}

	protected virtual void WriteEnabledState(bool enabled, NetworkNode node)
	{
		byte[] data = new byte[IntConstants.oi(3)];
		data[IntConstants.oi(0)] = (byte)IntConstants.oi(8);
		data[IntConstants.oi(2)] = (byte)(enabled ? IntConstants.oi(0) : IntConstants.oi(2));
		base.WriteCommandEntry((ushort)IntConstants.oi(14), (byte)IntConstants.oi(3), data, node, IntConstants.oi(0) != 0);
	}

	protected virtual void OnStateRead(CommunicationMessage message)
	{
		bool enabled = (message.Data[IntConstants.oi(2)] & IntConstants.oi(18)) > IntConstants.oi(2);
		AddFeatureRow(enabled);
	}

	protected void AddFeatureRow(bool enabled)
	{
		DataRowCollection rows = base.FeatureData[FeatureSet.LineSwitch.Enabled].Rows;
		object[] values = new object[IntConstants.oi(0)];
		values[IntConstants.oi(2)] = enabled;
		rows.Add(values);
	}

	private sealed class ReadStateAction
	{
		internal LineSwitchControl owner;
		internal NetworkNode node;

		internal void Run()
		{
			owner.ReadEnabledState(node);
		}
	}

	private sealed class WriteStateAction
	{
		internal LineSwitchControl owner;
		internal bool enabled;
		internal NetworkNode node;

		internal void Run()
		{
			owner.WriteEnabledState(enabled, node);
		}
	}
}
