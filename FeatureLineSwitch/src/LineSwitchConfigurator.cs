/*
 * Reads and writes three line-switch settings (an on/off flag and two 16-bit numbers) on a network
 * node through the base class's memory-bank calls. Results are kept in one DataTable per setting
 * inside FeatureData. Each queue method hands QueueAction a deferred call, tagged with the setting
 * key, read or write status and node. When a queued read runs, it asks for bytes at the setting's
 * address, and a reply handler decodes them and appends a row to that setting's table. When a
 * queued write runs, it encodes the value and writes it between a lock and an unlock of the
 * address space.
 */
using System.Data;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using Utility;

using FeatureGenerics;

internal class LineSwitchConfigurator : LineSwitchDevice
{
    /// <summary>
    /// Registers one single-column table per setting under the same key as its name. The queue
    /// methods and reply handlers index FeatureData by these keys, so the tables must exist before
    /// any of them runs.
    /// </summary>
    internal LineSwitchConfigurator(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable levelTwoDelayTimeDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        DataTable levelTwoValueDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        DataTable levelTwoEnabledDataTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);

        levelTwoEnabledDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        levelTwoValueDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        levelTwoDelayTimeDataTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));

        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoEnabled, levelTwoEnabledDataTable);
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoValue, levelTwoValueDataTable);
        FeatureData.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, levelTwoDelayTimeDataTable);
    }

    internal void QueueEnabledRead(NetworkNode node)
    {
        // Clearing before queuing leaves the table holding only the row the reply handler appends
        // for this read.
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();

        QueueAction(() => GetLevelTwoEnabled(node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnabledWrite2(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Clear();

        QueueAction(() => SetLevelTwoEnabled(enabled, node), FeatureSet.LineSwitch.LevelTwoEnabled, ReadWriteStatus.Write, node);
    }

    internal void QueueDelayTimeRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Clear();

        QueueAction(() => GetLevelTwoDelayTime(node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Read, node);
    }

    internal void QueueValueRead(NetworkNode node)
    {
        FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Clear();

        QueueAction(() => GetLevelTwo(node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Read, node);
    }

    internal void QueueDelayTimeWrite(int levelTwoDelayTime, NetworkNode node)
    {
        QueueAction(() => SetLevelTwoDelayTime(levelTwoDelayTime, node), FeatureSet.LineSwitch.LevelTwoDelayTime, ReadWriteStatus.Write, node);
    }

    internal void QueueLevelTwoWrite(int levelTwo, NetworkNode node)
    {
        QueueAction(() => SetLevelTwo(levelTwo, node), FeatureSet.LineSwitch.LevelTwoValue, ReadWriteStatus.Write, node);
    }

    private void GetLevelTwoEnabled(NetworkNode node)
    {
        // Reads one byte at the enabled address, and the reply goes to the message overload below.
        ReadMemoryBank(StandardConfig.AddressSpaceName, (byte)StandardConfig.LineLevelTwoEnabled, 1, GetLevelTwoEnabled, node);
    }

    private void GetLevelTwoEnabled(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled, so 0, 2 or any other value gives false.
        bool levelTwoEnabled = message.Data[0] == 1;

        FeatureData[FeatureSet.LineSwitch.LevelTwoEnabled].Rows.Add(levelTwoEnabled);
    }

    private void SetLevelTwoEnabled(bool enabled, NetworkNode node)
    {
        byte[] enabledBytes = new byte[] { (byte)(enabled ? (byte)1 : (byte)0) };

        // The write sits between a lock and an unlock of the same address space, in that order.
        LockMemoryBank(StandardConfig.AddressSpaceName, node);
        WriteMemoryBank(StandardConfig.AddressSpaceName, (byte)StandardConfig.LineLevelTwoEnabled, enabledBytes, node);
        UnlockMemoryBank(StandardConfig.AddressSpaceName, node);
    }

    private void SetLevelTwoDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        // Two bytes, high then low: 300 (0x012C) becomes {0x01, 0x2C}. Bits above 16 are dropped,
        // so 70000 is written as 4464.
        byte[] timeBytes = new byte[] 
        {
            (byte)((levelTwoDelayTime >> 8) & 0X00FF),
            (byte)((levelTwoDelayTime) & 0x00FF)
        };

        LockMemoryBank(StandardConfig.AddressSpaceName, node);
        WriteMemoryBank(StandardConfig.AddressSpaceName, (byte)StandardConfig.LineLevelTwoDelayTime, timeBytes, node);
        UnlockMemoryBank(StandardConfig.AddressSpaceName, node);
    }

    private void SetLevelTwo(int levelTwoValue, NetworkNode node)
    {
        // Uses the same high-then-low two-byte encoding as the delay time.
        byte[] percentBytes = new byte[] 
        {
            (byte)((levelTwoValue >> 8) & 0X00FF),
            (byte)((levelTwoValue) & 0x00FF)
        };

        LockMemoryBank(StandardConfig.AddressSpaceName, node);
        WriteMemoryBank(StandardConfig.AddressSpaceName, (byte)StandardConfig.LineLevelTwoValue, percentBytes, node);
        UnlockMemoryBank(StandardConfig.AddressSpaceName, node);
    }

    private void GetLevelTwoDelayTime(NetworkNode node)
    {
        ReadMemoryBank(StandardConfig.AddressSpaceName, (byte)StandardConfig.LineLevelTwoDelayTime, 2, GetLevelTwoDelayTime, node);
    }

    private void GetLevelTwo(NetworkNode node)
    {
        // Shares the delay-time reply handler, which tells the two settings apart by the reply's
        // address.
        ReadMemoryBank(StandardConfig.AddressSpaceName, (byte)StandardConfig.LineLevelTwoValue, 2, GetLevelTwoDelayTime, node);
    }

    private void GetLevelTwoDelayTime(CommunicationMessage message)
    {
        // The target table is chosen from message.Addr, so a reply from any other address adds no
        // row.
        int delayTime = 0;

        if (message.Addr == StandardConfig.LineLevelTwoDelayTime)
        {
            // Rebuilds the value the setters wrote: {0x01, 0x2C} gives 256 + 44 = 300.
            delayTime = (message.Data[0] << 8) + message.Data[1];

            FeatureData[FeatureSet.LineSwitch.LevelTwoDelayTime].Rows.Add(delayTime);
        }
        else if(message.Addr == StandardConfig.LineLevelTwoValue)
        {
            // Decodes the same way as the delay time, but the row goes to the level-two value
            // table.
            delayTime = (message.Data[0] << 8) + message.Data[1];

            FeatureData[FeatureSet.LineSwitch.LevelTwoValue].Rows.Add(delayTime);
        }
    }
}
