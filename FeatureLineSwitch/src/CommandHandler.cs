/*
 * Queues reads and writes of three level-two line switch settings on a network node and stores
 * read results as rows in the per-setting tables of FeatureData. Each Queue or Reload method
 * clears its setting's table, then hands a read or write closure to QueueAction, tagged with the
 * setting key and the direction. Reads go through ReadMemoryBank with a callback that decodes the
 * reply bytes and adds one row. Writes encode the value and wrap WriteMemoryBank between
 * UnlockMemoryBank and LockMemoryBank on the same bank. Delay time and value share one callback,
 * which tells them apart by the reply address.
 */
using System.Data;
using Utility;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;

/// <summary>
/// Line Switch
/// </summary>
internal partial class CommandHandler : LevelSettingsFeature
{
	/// <summary>
	/// Write Level 2
	/// </summary>
	internal void QueueEnabledWrite(bool enabled, NetworkNode node)
	{
		// Clearing first means the table holds only the result of this request; a write adds no
		// row itself, so the table stays empty until a reload.
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
		QueueAction(() => { WriteLevelTwoEnabled(enabled, node); }, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Read Level 2
	/// </summary>
	internal void ReloadEnabled(NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
		QueueAction(() => { ReadLevelTwoEnabled(node); }, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Write second Delay Time
	/// </summary>
	internal void QueueDelayTimeWrite(int levelTwoDelayTime, NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
		QueueAction(() => { WriteSecondDelayTime(levelTwoDelayTime, node); }, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Read second Delay Time
	/// </summary>
	internal void ReloadDelayTime(NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
		QueueAction(() => { ReadLevelTwoDelayTime(node); }, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Write Level two
	/// </summary>
	internal void QueueValueWrite(int levelTwo, NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
		QueueAction(() => { WriteLevelTwoValue(levelTwo, node); }, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
	}

	/// <summary>
	/// Read Level two
	/// </summary>
	internal void ReloadValue(NetworkNode node)
	{
		FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
		QueueAction(() => { ReadLevelTwoValue(node); }, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
	}

	/// <summary>
	/// Read Level 2
	/// </summary>
	private void ReadLevelTwoEnabled(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(27), 1, OnLevelTwoEnabledRead, node);
	}

	/// <summary>
	/// Process the read Level 2
	/// </summary>
	private void OnLevelTwoEnabledRead(CommunicationMessage message)
	{
		// Only a byte of exactly 1 counts as enabled; 0 or any other value is stored as false.
		bool levelTwoEnabled = message.Data[0] == 1; // 0: Level 2 disabled 1: Level 2 enabled

		DataRowCollection dr = FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows;
		dr.Add(new object[] { levelTwoEnabled });
	}

	/// <summary>
	/// Write Level 2
	/// </summary>
	private void WriteLevelTwoEnabled(bool enabled, NetworkNode node)
	{
		byte[] levelTwoEnabled = new byte[] { enabled ? (byte)1 : (byte)0 };
		// Every write is bracketed by an unlock and then a lock of the same bank, in that order.
		UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
		WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(27), levelTwoEnabled, node);
		LockMemoryBank((ushort)ConstantLookup.oi(9), node);
	}

	/// <summary>
	/// Write second Delay Time
	/// </summary>
	private void WriteSecondDelayTime(int secondDelayTime, NetworkNode node)
	{
		byte[] data = new byte[2];
		// Splits the value into two 7-bit bytes, high part first: 300 gives 2 (300 >> 7) and 44
		// (300 & 0x7F). Only 0 to 16383 survive the round trip, because higher bits are dropped.
		data[0] = (byte)((secondDelayTime >> 7) & 0x7F); //high byte
		data[1] = (byte)(secondDelayTime & 0x7F); //low byte

		UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
		WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(28), data, node);
		LockMemoryBank((ushort)ConstantLookup.oi(9), node);
	}

	/// <summary>
	/// Write value for level 2
	/// </summary>
	private void WriteLevelTwoValue(int levelTwoValue, NetworkNode node)
	{
		byte[] data = new byte[2];
		data[0] = (byte)((levelTwoValue >> 7) & 0x7F); //high byte
		data[1] = (byte)(levelTwoValue & 0x7F); //low byte

		UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
		WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(29), data, node);
		LockMemoryBank((ushort)ConstantLookup.oi(9), node);
	}

	/// <summary>
	/// Read time value for level 2
	/// </summary>
	private void ReadLevelTwoDelayTime(NetworkNode node)
	{
		// Both two-byte reads share OnFunctionRead, which picks the target table from the reply
		// address.
		ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(28), 2, OnFunctionRead, node);
	}

	/// <summary>
	/// Read value for level 2
	/// </summary>
	private void ReadLevelTwoValue(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(29), 2, OnFunctionRead, node);
	}

	/// <summary>
	/// Read Function
	/// </summary>
	private void OnFunctionRead(CommunicationMessage message)
	{
		// A reply whose address matches neither setting adds no row.
		if (message.Addr == ConstantLookup.oi(28))
		{
			// Reverses the 7-bit split: bytes 2 and 44 give (2 << 7) + 44 = 300.
			int value = (message.Data[0] << 7) + message.Data[1];
			DataRowCollection dr = FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows;
			dr.Add(new object[] { value });
		}
		else if (message.Addr == ConstantLookup.oi(29))
		{
			int value = (message.Data[0] << 7) + message.Data[1];
			DataRowCollection dr = FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows;
			dr.Add(new object[] { value });
		}
	}
}
