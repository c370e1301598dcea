/*
 * Keeps a node's fade-on time, switch-off delay and fade-off time in a three-column table
 * registered in FeatureData. ResetFadeValues clears the table and queues three memory-bank reads,
 * whose replies arrive at OnFadeValueRead, which fills the fields. The third reply adds one row
 * built from the three fields. SetFadeValues checks ranges before queueing a write, which goes
 * through the virtual WriteFadeSettings. LineSwitchControl overrides that write and the level and
 * enabled-state accessors with unlock, write and lock sequences on one memory bank.
 */
using System.Data;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayer;
using Utility;
using System;
using NetworkLayout;
using CommLayerInterface;
using DeviceLayerInterface;

internal class FadeSettingsBase : LineSwitchController
{
	/// <summary>
	/// Hold the values from earlier read replies until the fade-off reply arrives and the row is
	/// built.
	/// </summary>
	private int _fadeOnTime;
	private int _switchOffDelayTime;
	private int _fadeOffTime;

	#region Constructors
	public FadeSettingsBase(ICommunicationManager commManager) : base(commManager)
	{
		// The table is stored under the same FadeValues key that the reset and row-add code look
		// up later, so both must use that key.
		var dataTable = new DataTable(Utility.FeatureSet.LineSwitch.FadeValues);
		var c = dataTable.Columns;
		c.Add(SimpleIntStrings.LineSwitch_FadeOnTimeHeader, typeof(int));
		c.Add(SimpleIntStrings.LineSwitch_SwitchOffDelayTimeHeader, typeof(int));
		c.Add(SimpleIntStrings.LineSwitch_FadeOffTimeHeader, typeof(int));

		FeatureData.Add(Utility.FeatureSet.LineSwitch.FadeValues, dataTable);
	}
	#endregion

	/// <summary>
	/// Reports the one bank that the fade reads and writes below address.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{ return new List<ushort> { (ushort)ConstantTable.oi(9) }; }

	#region Update methods
	internal void ResetFadeValues(NetworkLayout.NetworkNode node)
	{
		Action readAction =
			delegate
			{
				ReadFadeValues(node);
			};
		// Clear data table first
		FeatureData[FeatureSet.LineSwitch.FadeValues].Clear();
		// The queued read refills the cleared table through OnFadeValueRead, so a completed read
		// leaves one row.
		QueueAction(readAction, FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Read, node);
	}

	internal void SetFadeValues(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkLayout.NetworkNode node)
	{
		Action writeAction =
			delegate
			{
				WriteFadeSettings(fadeOnTime, switchOffDelayTime, fadeOffTime, node);
			};
		// Checks run before queueing, so an out-of-range argument throws ArgumentException and
		// nothing is queued. Both fade times share one upper bound, and the delay has its own.
		if (fadeOnTime < 0 || fadeOnTime > ConstantTable.oi(19))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.of(37944), cb.of(37931)));
		}
		if (switchOffDelayTime < 0 || switchOffDelayTime > ConstantTable.oi(20))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.of(37932), cb.of(38086)));
		}
		if (fadeOffTime < 0 || fadeOffTime > ConstantTable.oi(19))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cb.of(38093), cb.of(37931)));
		}
		QueueAction(writeAction, FeatureSet.LineSwitch.FadeValues, ReadWriteStatus.Write, node);
	}

	protected virtual void WriteFadeSettings(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkLayout.NetworkNode node)
	{
		var writeBytes = new byte[ConstantTable.oi(12)];
		// The delay is split into a shifted, masked high part and a masked low part in bytes 1 and
		// 2. It sits between the one-byte fade-off and fade-on values.
		writeBytes[0] = (byte)fadeOffTime;
		writeBytes[1] = (byte)(switchOffDelayTime >> ConstantTable.oi(7) & ConstantTable.oi(13));
		writeBytes[2] = (byte)(switchOffDelayTime & ConstantTable.oi(13));
		writeBytes[3] = (byte)fadeOnTime;
		// The byte at this table-given index is set to 1, after the four value bytes are written.
		writeBytes[ConstantTable.oi(1)] = 1;
		WriteCommandEntry((ushort)ConstantTable.oi(14), (byte)ConstantTable.oi(21), writeBytes, node, true);
	}
	#endregion
	#region Read methods
	private void ReadFadeValues(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), 1, OnFadeValueRead, node);
		ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), 2, OnFadeValueRead, node);
		ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), 1, OnFadeValueRead, node);
	}
	private void OnFadeValueRead(CommunicationMessage message)
	{
		// Dispatches on the reply's address, so replies can share this one callback.
		if (message.Addr == ConstantTable.oi(22))
		{
			_fadeOnTime = message.Data[0];
		}
		else if (message.Addr == ConstantTable.oi(23))
		{
			// The first byte forms the more significant part, matching the big-endian order that
			// LineSwitchControl uses to write this address.
			_switchOffDelayTime = (message.Data[0] << ConstantTable.oi(7)) + message.Data[1];
		}
		else if (message.Addr == ConstantTable.oi(24))
		{
			_fadeOffTime = message.Data[0];
			// The row combines whatever the two fields hold when this reply arrives, so it
			// reflects earlier replies only if they were handled first.
			AddFadeRow(_fadeOnTime, _switchOffDelayTime, _fadeOffTime);
		}
	}
	#endregion
	private void AddFadeRow(int fadeOnTime, int switchOffDelayTime, int fadeOffTime)
	{
		object[] values = new object[3];
		values[0] = fadeOnTime;
		values[1] = switchOffDelayTime;
		values[2] = fadeOffTime;
		FeatureData[FeatureSet.LineSwitch.FadeValues].Rows.Add(values);
	}
}

internal class LineSwitchControl : FadeSettingsBase
{
	internal LineSwitchControl(ICommunicationManager commManager) : base(commManager)
	{
	}
	#region Update methods

	protected override void WriteLevelSettings2(int activeLevel, int inactiveLevel, int polarity, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
		// Each override brackets its writes between unlocking and locking the same bank. Values
		// wider than a byte are written as two big-endian bytes, and polarity as one byte.
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(1), Conversion.ToBigEndianByteArray((ushort)activeLevel), node);
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(8), Conversion.ToBigEndianByteArray((ushort)inactiveLevel), node);
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(7), new byte[] { (byte)polarity }, node);
		LockMemoryBank((ushort)ConstantTable.oi(9), node);
	}

	protected override void WriteFadeSettings(int fadeOnTime, int switchOffDelayTime, int fadeOffTime, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(22), new byte[] { (byte)fadeOnTime }, node);
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(23), Conversion.ToBigEndianByteArray((ushort)switchOffDelayTime), node);
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(24), new byte[] { (byte)fadeOffTime }, node);
		LockMemoryBank((ushort)ConstantTable.oi(9), node);
	}

	protected override void WriteEnabledState(bool enabled, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
		WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), new byte[] { Conversion.ToByte(enabled) }, node);
		LockMemoryBank((ushort)ConstantTable.oi(9), node);
	}
	#endregion
	#region Read methods

	protected override void ReadEnabledState(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(25), 1, OnEnabledStateRead, node);
	}

	protected override void ReadLevelSettings(NetworkLayout.NetworkNode node)
	{
		// Reads a single byte from a different bank than the fade values and passes it to
		// HandleLevelReply.
		ReadMemoryBank((ushort)ConstantTable.oi(26), (byte)ConstantTable.oi(1), 1, HandleLevelReply, node);
	}

	protected override void OnEnabledStateRead(CommunicationMessage message)
	{
		// Convert.ToBoolean maps a zero byte to false and any other value to true.
		RecordEnabledState(Convert.ToBoolean(message.Data[0]));
	}

	protected void HandleLevelReply(CommunicationMessage message)
	{
		RecordLevel(message.Data[0]);
	}
	#endregion
}
