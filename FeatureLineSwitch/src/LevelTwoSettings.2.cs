/*
 * Reads and writes three line-switch settings (an enabled flag, a delay time and a value) on a
 * network node and keeps the latest result of each in a one-column DataTable in FeatureData. Each
 * public method passes a device read or write to QueueAction, tagged with the setting's key, the
 * direction and the node. Reads go through ReadMemoryBank with a callback that adds one row to the
 * matching table. Writes unlock the bank, write it and then lock it again.
 */
using System;
using System.Data;
using CommLayerInterface;
using Utility;

internal class LevelTwoSettings : LevelSwitchController
{
    /// <summary>
    /// Each table is stored under the same key as its name and its single column, so the callbacks
    /// can add rows using just that key.
    /// </summary>
    internal LevelTwoSettings(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        var enabledTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        enabledTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, enabledTable);
        var delayTimeTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        delayTimeTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, delayTimeTable);
        var levelTwoValueTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        levelTwoValueTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        base.FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoValueTable);
    }
    internal void RefreshEnabledState(NetworkLayout.NetworkNode node)
    {
        // Clearing before the queued read leaves the table empty until the callback adds a row, so
        // a leftover row is never mistaken for a fresh read.
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        base.QueueAction(() => ReadEnabledFromDevice(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
    }
    internal void SetLevelTwoEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The enabled table is cleared here but not refilled, so it stays empty until the next
        // RefreshEnabledState.
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();
        base.QueueAction(() => WriteEnabledToDevice(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
    }
    internal void WriteDelayTime(int levelTwoDelayTime, NetworkLayout.NetworkNode node)
    {
        base.QueueAction(() => WriteDelayTimeToDevice(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
    }
    internal void RefreshDelayTime(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();
        base.QueueAction(() => ReadDelayTimeFromDevice(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
    }
    internal void RefreshLevelTwoValue(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();
        base.QueueAction(() => ReadLevelTwoValueFromDevice(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
    }
    internal void WriteLevelTwoValue(int levelTwo, NetworkLayout.NetworkNode node)
    {
        base.QueueAction(() => WriteLevelTwoValueToDevice(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
    }

    private void ReadEnabledFromDevice(NetworkLayout.NetworkNode node)
    {
        // Reads a single byte at offset oi(27) in bank oi(9).
        base.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(27), 1, OnEnabledRead, node);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        // Only a byte value of exactly 1 counts as enabled; 0 and every other value give false.
        var enabled = (message.Data[0] == 1);
        base.FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(new Object[] { enabled });
    }

    private void WriteEnabledToDevice(bool enabled, NetworkLayout.NetworkNode node)
    {
        var data = new byte[] { (byte)(enabled ? 1 : 0) };
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(27), data, node);
        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    /// <summary>
    /// Splits the value into two 7-bit bytes, high part first. For example, 300 becomes 2 and 44.
    /// Only values from 0 to 16383 survive the round trip, because higher bits are masked away:
    /// 16384 is written as 0 and 0.
    /// </summary>
    private void WriteDelayTimeToDevice(int secondDelayTime, NetworkLayout.NetworkNode node)
    {
        var data = new byte[2];
        data[0] = (byte)((secondDelayTime >> 7) & 0x7F);
        data[1] = (byte)(secondDelayTime & 0x7F);
        // The write sits between unlock and lock on the same bank, and the order of these three
        // calls is kept in every write method.
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(28), data, node);
        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    private void ReadDelayTimeFromDevice(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(28), 2, OnLevelTwoDataRead, node);
    }

    /// <summary>
    /// Serves both the delay-time read and the value read, choosing the table by message.Addr. A
    /// message from any other address adds nothing.
    /// </summary>
    private void OnLevelTwoDataRead(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.oi(28))
        {
            // Undoes the 7-bit split: bytes 2 and 44 give 2 × 128 + 44 = 300.
            int delayTime = (message.Data[0] << 7) + message.Data[1];
            base.FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(new Object[] { delayTime });
        }
        else if (message.Addr == ConstantTable.oi(29))
        {
            int levelTwoValue = (message.Data[0] << 7) + message.Data[1];
            base.FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(new Object[] { levelTwoValue });
        }
    }

    private void ReadLevelTwoValueFromDevice(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(29), 2, OnLevelTwoDataRead, node);
    }

    /// <summary>
    /// Uses the same 7-bit encoding as WriteDelayTimeToDevice, at offset oi(29).
    /// </summary>
    private void WriteLevelTwoValueToDevice(int levelTwoValue, NetworkLayout.NetworkNode node)
    {
        var data = new byte[2];
        data[0] = (byte)((levelTwoValue >> 7) & 0x7F);
        data[1] = (byte)(levelTwoValue & 0x7F);
        base.UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        base.WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(29), data, node);
        base.LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }
}
