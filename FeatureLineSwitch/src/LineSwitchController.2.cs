/*
 * Reads and writes three level-two line switch settings (an enabled flag, a delay time and a
 * value) on a network node through one memory bank. The constructor registers one single-column
 * DataTable per setting in FeatureData. The Queue methods hand a closure to QueueAction, tagged
 * with the feature key, read or write status and node. Reads call ReadMemoryBank with a callback
 * that appends the decoded result as a row to the matching table. Writes encode the value into
 * bytes and bracket the memory write with an unlock and a lock of the same bank.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LineSwitchController : LineSwitchConfig
{
    /// <summary>
    /// The Queue methods and read callbacks index FeatureData by these same three keys, so they
    /// rely on the constructor having registered every table first.
    /// </summary>
    internal LineSwitchController(ICommunicationManager commManager) : base(commManager)
    {
        DataTable levelTwo, levelTwoDelayTime;
        DataTable levelTwoEnabled = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);

        levelTwoEnabled.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));

        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabled);

        levelTwoDelayTime = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        levelTwoDelayTime.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));

        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTime);

        levelTwo = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        levelTwo.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));

        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwo);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        // Clearing before queuing means that once the read callback runs, the table holds only the
        // row from this read.
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();

        QueueAction(() => { ReadLevelTwoUsageEnabled(node); }, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledWrite(
        bool enabled,
        NetworkNode node)
    {
        // The write also empties the enabled table, so an earlier readback is not left behind as
        // the current state.
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();

        QueueAction(() => { WriteLevelTwoUsageEnabled(enabled, node); }, FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
    }

    internal void QueueDelayTimeRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();

        QueueAction(() => { ReadLevelTwoDelayTime(node); }, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
    }

    internal void QueueValueRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();

        QueueAction(() => { ReadLevelTwoValue(node); }, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
    }

    internal void QueueDelayTimeWrite(
        int levelTwoDelayTime,
        NetworkNode node)
    {
        QueueAction(() => { WriteDelayTime(levelTwoDelayTime, node); }, FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
    }

    internal void QueueValueWrite(
        int levelTwo,
        NetworkNode node)
    {
        QueueAction(() => { WriteLevelTwo(levelTwo, node); }, FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
    }

    private void ReadLevelTwoUsageEnabled(NetworkNode node)
    {
        // The result is delivered to OnLevelTwoUsageEnabledRead rather than returned here, so the
        // table stays empty until that callback runs.
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(27), (byte)ConstantTable.oi(0), OnLevelTwoUsageEnabledRead, node);
    }

    private void OnLevelTwoUsageEnabledRead(CommunicationMessage message)
    {
        // True only when the byte at index oi(2) equals oi(0); any other byte reads as disabled.
        bool levelTwoEnable = message.Data[ConstantTable.oi(2)] == ConstantTable.oi(0);
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(new object[] { levelTwoEnable });
    }

    private void WriteLevelTwoUsageEnabled(
      bool enabled,
      NetworkNode node)
    {
        // Encodes enabled as oi(0) and disabled as oi(2), so the comparison against oi(0) in the
        // read callback maps a written flag back to the same bool.
        var enable = new byte[] {
            (byte)(enabled ? ConstantTable.oi(0) : ConstantTable.oi(2)) };

        // Unlock, write and lock all target bank oi(9), and the write is issued only after the
        // unlock.
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);

        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(27), enable, node);

        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    private void WriteDelayTime(
        int secondDelayTime,
        NetworkNode node)
    {
        var delayTimeData = new byte[ConstantTable.oi(3)];
        // Splits the int into a shifted, masked high part at index oi(2) and a masked low part at
        // index oi(0). Any bits kept by neither mask are dropped, so a large input can read back
        // smaller.
        delayTimeData[ConstantTable.oi(2)] = (byte)((secondDelayTime >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        delayTimeData[ConstantTable.oi(0)] = (byte)(secondDelayTime & ConstantTable.oi(13));
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(28), delayTimeData, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    private void WriteLevelTwo(
        int levelTwoValue,
        NetworkNode node)
    {
        var levelTwoData = new byte[ConstantTable.oi(3)];
        // Uses the same split as WriteDelayTime but targets address oi(29), which the read
        // callback maps to the value table.
        levelTwoData[ConstantTable.oi(2)] = (byte)((levelTwoValue >> ConstantTable.oi(7)) & ConstantTable.oi(13));
        levelTwoData[ConstantTable.oi(0)] = (byte)(levelTwoValue & ConstantTable.oi(13));
        UnlockMemoryBank((ushort)ConstantTable.oi(9), node);
        WriteMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(29), levelTwoData, node);
        LockMemoryBank((ushort)ConstantTable.oi(9), node);
    }

    private void ReadLevelTwoDelayTime(NetworkNode node)
    {
        // Both word reads share OnLevelTwoWordRead, which tells them apart only by the address
        // echoed in the message.
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(28), (byte)ConstantTable.oi(3), OnLevelTwoWordRead, node);
    }

    private void ReadLevelTwoValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.oi(9), (byte)ConstantTable.oi(29), (byte)ConstantTable.oi(3), OnLevelTwoWordRead, node);
    }

    private void OnLevelTwoWordRead(CommunicationMessage message)
    {
        int timeValue;
        // A reply whose address matches neither oi(28) nor oi(29) adds no row to either table.
        if (message.Addr == ConstantTable.oi(28))
        {
            // Reverses the write-side split by shifting the part at index oi(2) back up and adding
            // the part at index oi(0).
            timeValue = (message.Data[ConstantTable.oi(2)] << ConstantTable.oi(7)) + message.Data[ConstantTable.oi(0)];
            FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(new object[] { timeValue });
        }
        else if (message.Addr == ConstantTable.oi(29))
        {
            timeValue = (message.Data[ConstantTable.oi(2)] << ConstantTable.oi(7)) + message.Data[ConstantTable.oi(0)];
            FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(new object[] { timeValue });
        }
    }
}
