/*
 * Exposes three line-switch settings of a network node as single-column tables in FeatureData: an
 * on/off flag, a delay time and a value, each stored at its own address in one memory bank. The
 * public Refresh, Set and Write methods only queue work through QueueAction. The private Read
 * methods then issue memory-bank reads whose replies land in callbacks that append a row. The
 * private write helpers wrap each bank write in an unlock and a lock. The two integer settings are
 * stored as two bytes, split by shifting and masking on write and rejoined by the matching shift
 * and add on read.
 */
using System;
using Utility;
using System.Data;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;
using DeviceLayerInterface;
using CommLayerInterface;

internal class LineSwitchDevice : ExtendedFadeFeature {
  internal LineSwitchDevice(ICommunicationManager commManager) : base(commManager) {
    // Each table and its single column are both named by the feature key, so callers find the
    // table and its column by the same name.
    var dataTable1 = new System.Data.DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
    DataTable value;
    DataTable dataTable2;
    dataTable1.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(Boolean));
    FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, dataTable1);
    dataTable2 = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
    dataTable2.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(Int32));
    FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, dataTable2);
    value = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
    value.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(Int32));
    FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, value);
  }

  internal void RefreshEnabled(NetworkNode node) {
    // Clearing first leaves the table empty until OnEnabledRead appends the new reading, so an
    // empty table means no reply has been handled yet.
    FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
    QueueAction(() => ReadEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, (ReadWriteStatus)ConstantLookup.oi(3), node);
  }

  internal void SetEnabled(Boolean enabled, NetworkNode node) {
    FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
    // The write does not put a row back, so the enabled table stays empty until a later
    // RefreshEnabled reads it again.
    QueueAction(() => WriteEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, (ReadWriteStatus)ConstantLookup.oi(1), node);
  }

  internal void RefreshDelayTime(NetworkNode node) {
    FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
    QueueAction(() => ReadDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, (ReadWriteStatus)ConstantLookup.oi(3), node);
  }

  internal void RefreshValue(NetworkNode node) {
    FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
    QueueAction(() => ReadValue(node), FeatureSet.LineSwitch.LevelTwoValue, (ReadWriteStatus)ConstantLookup.oi(3), node);
  }

  internal void WriteDelayTime(Int32 levelTwoDelayTime, NetworkNode node) {
    // Unlike SetEnabled, this keeps the cached delay-time row, so the table can show the old value
    // until the next RefreshDelayTime.
    QueueAction(() => StoreDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, (ReadWriteStatus)ConstantLookup.oi(1), node);
  }

  internal void WriteValue(Int32 levelTwo, NetworkNode node) {
    QueueAction(() => StoreValue(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, (ReadWriteStatus)ConstantLookup.oi(1), node);
  }

  private void ReadEnabled(NetworkNode node) {
    ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(27), (byte)ConstantLookup.oi(0), OnEnabledRead, node);
  }

  private void OnEnabledRead(CommunicationMessage message) {
    // The flag is true only when the checked reply byte equals the constant that WriteEnabled
    // stores for true. Any other byte reads as disabled.
    var enabled = message.Data[ConstantLookup.oi(2)] == ConstantLookup.oi(0);

    FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(enabled);
  }

  private void WriteEnabled(Boolean enabled, NetworkNode node) {
    Byte[] data = new Byte[ConstantLookup.oi(0)];
    data[ConstantLookup.oi(2)] = (Byte)(enabled ? ConstantLookup.oi(0) : ConstantLookup.oi(2));
    // The bank is unlocked just before the write and locked again right after it, the same bracket
    // each write helper uses.
    UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
    WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(27), data, node);
    LockMemoryBank((ushort)ConstantLookup.oi(9), node);
  }

  private void StoreDelayTime(Int32 secondDelayTime, NetworkNode node) {
    Byte[] data = new Byte[ConstantLookup.oi(3)];

    // The integer is split into a high part, shifted down then masked, and a low part, masked, in
    // two bytes. OnLevelTwoRead rejoins them with the same shift, so bits outside the two masked
    // parts are not kept.
    data[ConstantLookup.oi(2)] = (Byte)((secondDelayTime >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
    data[ConstantLookup.oi(0)] = (Byte)(secondDelayTime & ConstantLookup.oi(13));

    UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
    WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(28), data, node);
    LockMemoryBank((ushort)ConstantLookup.oi(9), node);
  }

  private void StoreValue(Int32 levelTwoValue, NetworkNode node) {
    Byte[] data = new Byte[ConstantLookup.oi(3)];

    // Same two-byte split as StoreDelayTime, written at the value's address instead of the
    // delay-time address.
    data[ConstantLookup.oi(2)] = (Byte)((levelTwoValue >> ConstantLookup.oi(7)) & ConstantLookup.oi(13));
    data[ConstantLookup.oi(0)] = (Byte)(levelTwoValue & ConstantLookup.oi(13));

    UnlockMemoryBank((ushort)ConstantLookup.oi(9), node);
    WriteMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(29), data, node);
    LockMemoryBank((ushort)ConstantLookup.oi(9), node);
  }

  private void ReadDelayTime(NetworkNode node) {
    // Delay time and value are read with the same length and share one callback, which tells them
    // apart by the reply's address.
    ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(28), (byte)ConstantLookup.oi(3), OnLevelTwoRead, node);
  }

  private void ReadValue(NetworkNode node) {
    ReadMemoryBank((ushort)ConstantLookup.oi(9), (byte)ConstantLookup.oi(29), (byte)ConstantLookup.oi(3), OnLevelTwoRead, node);
  }

  private void OnLevelTwoRead(CommunicationMessage message) {
    // Dispatch depends on message.Addr matching the address passed to ReadMemoryBank. A reply with
    // any other address adds no row.
    if (message.Addr == ConstantLookup.oi(28)) {
      // Inverse of StoreDelayTime: the high byte shifted back up, plus the low byte.
      var secondDelayTime = ((message.Data[ConstantLookup.oi(2)] << ConstantLookup.oi(7)) + message.Data[ConstantLookup.oi(0)]);

      FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(secondDelayTime);
    } else if (message.Addr == ConstantLookup.oi(29)) {
      var levelTwoValue = ((message.Data[ConstantLookup.oi(2)] << ConstantLookup.oi(7)) + message.Data[ConstantLookup.oi(0)]);

      FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(levelTwoValue);
    }
  }
}
