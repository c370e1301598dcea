/*
 * Reads and writes three line switch settings (an enabled flag, a delay time and a value) on a
 * network node, and collects the results in per-setting data tables. Each public Queue method
 * wraps a private read or write in an action handed to the base class QueueAction, together with
 * the setting key, a status and the node. Reads request bytes from memory bank 8192 and name a
 * callback that decodes the reply and adds a row to the matching table. Writes unlock the bank,
 * write the encoded bytes, then lock it again.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LineSwitchFeature2 : LevelFeature {
	/// <summary>
	/// Registers one single-column table per setting in FeatureData, keyed by the setting name, so
	/// each callback can find its table by that same key.
	/// </summary>
	internal LineSwitchFeature2(ICommunicationManager commManager) : base(commManager) {
		DataTable dataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
		dataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, dataTable);
		DataTable dataTable3 = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
		dataTable3.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
		base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, dataTable3);
		DataTable dataTable2 = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
		dataTable2.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
		base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, dataTable2);
	}

	internal void QueueEnabledRead(NetworkNode node) {
		// Clearing first means the table holds only rows added after this call; reads pass
		// ReceivedPositiveResponse to QueueAction, while writes pass Sent.
		base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
		base.QueueAction(delegate {
			ReadLevelTwoEnabled(node);
		}, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.ReceivedPositiveResponse, node);
	}

	internal void QueueEnabledWrite(bool enabled, NetworkNode node) {
		base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
		base.QueueAction(delegate {
			WriteLevelTwoEnabled(enabled, node);
		}, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Sent, node);
	}

	internal void QueueDelayTimeRead(NetworkNode node) {
		base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
		base.QueueAction(delegate {
			ReadLevelTwoDelayTime(node);
		}, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.ReceivedPositiveResponse, node);
	}

	internal void QueueDelayTimeWrite(int levelTwoDelayTime, NetworkNode node) {
		base.QueueAction(delegate {
			WriteLevelTwoDelayTime(levelTwoDelayTime, node);
		}, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Sent, node);
	}

	internal void QueueValueRead(NetworkNode node) {
		base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
		base.QueueAction(delegate {
			ReadLevelTwoValue(node);
		}, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.ReceivedPositiveResponse, node);
	}

	internal void QueueValueWrite(int levelTwo, NetworkNode node) {
		base.QueueAction(delegate {
			WriteLevelTwoValue(levelTwo, node);
		}, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Sent, node);
	}

	private void ReadLevelTwoEnabled(NetworkNode node) {
		ReadMemoryBank(8192, 28, 1, ProcessMemoryLevelTwoEnabled, node);
	}

	private void ProcessMemoryLevelTwoEnabled(CommunicationMessage message) {
		// Any byte other than 1 is stored as false.
		bool flag = message.Data[0] == 1;
		base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(flag);
	}

	private void WriteLevelTwoEnabled(bool enabled, NetworkNode node) {
		byte[] data = new byte[1] { (byte)(enabled ? 1u : 0u) };
		// The write is wrapped in an unlock and a lock of the same bank, the same three steps
		// every write here uses.
		UnlockMemoryBank(8192, node);
		WriteMemoryBank(8192, 28, data, node);
		LockMemoryBank(8192, node);
	}

	private void ReadLevelTwoDelayTime(NetworkNode node) {
		// The reply is routed by message.Addr, so this callback can fill either the delay time
		// table (address 28) or the value table (address 29).
		ReadMemoryBank(8192, 28, 3, ProcessMemoryLevelTwoValues, node);
	}

	private void ProcessMemoryLevelTwoValues(CommunicationMessage message) {
		if (message.Addr == 28) {
			// Byte 0 holds the high bits and byte 1 the low 7 bits, so bytes 2 and 44 decode to
			// 2*128+44 = 300.
			int value = (message.Data[0] << 7) + message.Data[1];
			base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(value);
		}
		if (message.Addr == 29) {
			int value2 = (message.Data[0] << 7) + message.Data[1];
			base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(value2);
		}
	}

	private void WriteLevelTwoDelayTime(int levelTwoDelayTime, NetworkNode node) {
		byte[] data = new byte[3];
		// Encodes 300 as 300>>7 = 2 and 300&0x7F = 44; the third byte stays zero, and values from
		// 0 to 32767 round-trip.
		data[0] = (byte)((levelTwoDelayTime >> 7) & 0xFF);
		data[1] = (byte)(levelTwoDelayTime & 0x7F);
		UnlockMemoryBank(8192, node);
		WriteMemoryBank(8192, 28, data, node);
		LockMemoryBank(8192, node);
	}

	private void ReadLevelTwoValue(NetworkNode node) {
		ReadMemoryBank(8192, 29, 3, ProcessMemoryLevelTwoValues, node);
	}

	private void WriteLevelTwoValue(int levelTwoValue, NetworkNode node) {
		byte[] data = new byte[3];
		data[0] = (byte)((levelTwoValue >> 7) & 0xFF);
		data[1] = (byte)(levelTwoValue & 0x7F);
		UnlockMemoryBank(8192, node);
		// Uses the same two-byte layout as the delay time, but at address 29.
		WriteMemoryBank(8192, 29, data, node);
		LockMemoryBank(8192, node);
	}
}
