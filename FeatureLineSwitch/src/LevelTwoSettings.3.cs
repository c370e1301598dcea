/*
 * Reads and writes three settings of one memory bank on a network node: an enabled flag, a delay
 * time and a level value. Each internal method clears or keeps that setting's table and hands a
 * lambda to QueueAction with a read or write status. Read lambdas call ReadMemoryBank with a
 * callback that appends one row to the matching table in FeatureData. Write lambdas encode the
 * value, then unlock, write and lock the bank in that order.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using static Utility.PeripheralNetworkEnums;
using static Utility.FeatureSet.LineSwitch;

internal class LevelTwoSettings : ExtendedFadeFeature
{
    /// <summary>
    /// Creates three single-column tables. Each uses the same constant as its FeatureData key,
    /// table name and column name, so later lookups by that constant find the right table.
    /// </summary>
    internal LevelTwoSettings(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        DataTable dataTable;
        DataTable enabledDataTable;
        DataTable delayTimeDataTable;

        enabledDataTable = new DataTable(LevelTwoEnabled);
        enabledDataTable.Columns.Add(LevelTwoEnabled, typeof(bool));
        FeatureData.Add(LevelTwoEnabled, enabledDataTable);

        delayTimeDataTable = new DataTable(LevelTwoDelayTime);
        delayTimeDataTable.Columns.Add(LevelTwoDelayTime, typeof(int));
        FeatureData.Add(LevelTwoDelayTime, delayTimeDataTable);

        dataTable = new DataTable(LevelTwoValue);
        dataTable.Columns.Add(LevelTwoValue, typeof(int));
        FeatureData.Add(LevelTwoValue, dataTable);

    }
#pragma warning disable 1591
    internal void ReadEnabled(NetworkNode node)
    {
        // Clearing before the read is queued leaves the table holding only the row that the
        // callback adds for this read.
        FeatureData[LevelTwoEnabled].Clear();
        QueueAction(() => LoadLevelTwoEnabledUtil(node), LevelTwoEnabled,
            (ReadWriteStatus)Enum.ToObject(typeof(ReadWriteStatus),
            (byte)ReadWriteStatus.Read), node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[LevelTwoEnabled].Clear();
        QueueAction(() => ChangeLevelTwoEnabledUtil(enabled, node), LevelTwoEnabled,
            (ReadWriteStatus)Enum.ToObject(typeof(ReadWriteStatus),
            (byte)ReadWriteStatus.Write), node);
    }

    internal void ReadDelayTime(NetworkNode node)
    {
        FeatureData[LevelTwoDelayTime].Clear();
        QueueAction(() => LoadLevelTwoDelayTimeUtil(node), LevelTwoDelayTime,
            (ReadWriteStatus)Enum.ToObject(typeof(ReadWriteStatus),
            (byte)ReadWriteStatus.Read), node);
    }

    internal void ReadLevelTwoValue(NetworkNode node)
    {
        FeatureData[LevelTwoValue].Clear();
        QueueAction(() => LoadLevelTwoValueUtil(node), LevelTwoValue,
            (ReadWriteStatus)Enum.ToObject(typeof(ReadWriteStatus),
            (byte)ReadWriteStatus.Read), node);
    }

    internal void WriteDelayTime(int levelTwoDelayTime, NetworkNode node)
    {
        QueueAction(() => ChangeLevelTwoDelayTimeUtil(levelTwoDelayTime, node), LevelTwoDelayTime,
            (ReadWriteStatus)Enum.ToObject(typeof(ReadWriteStatus),
            (byte)ReadWriteStatus.Write), node);
    }

    internal void WriteLevelTwoValue(int levelTwo, NetworkNode node)
    {
        QueueAction(() => ChangeLevelTwoValueUtil(levelTwo, node), LevelTwoValue,
           (ReadWriteStatus)Enum.ToObject(typeof(ReadWriteStatus),
           (byte)ReadWriteStatus.Write), node);
    }
#pragma warning restore 1591

    private void LoadLevelTwoValueUtil(NetworkNode node)
    {
        // Reads three bytes at the value address. It shares the delay-time callback, which picks
        // the target table from message.Addr, so the reply still lands in the value table.
        ReadMemoryBank((ushort)Bank.LevelTwo, (byte)LineSwitchLevelTwo.LevelTwoValue, (byte)0x3, UpdateLevelTwoDelayTime, node);
    }

    private void UpdateLevelTwoEnabled(CommunicationMessage message)
    {
        DataRowCollection lineSwitchups = FeatureData[LevelTwoEnabled].Rows;
        // Only a byte equal to 1 becomes true; any other byte is stored as false.
        lineSwitchups.Add(message.Data[0] == 1);
    }

    private void ChangeLevelTwoEnabledUtil(bool enabled, NetworkNode node)
    {
        byte[] data = new[] { (byte)(enabled ? 1 : 0) };
        // The write is bracketed by an unlock and a lock of the same bank; every write helper here
        // keeps this order.
        UnlockMemoryBank((ushort)Bank.LevelTwo, node);
        WriteMemoryBank((ushort)Bank.LevelTwo, (byte)LineSwitchLevelTwo.LevelTwoEnabled, data, node);
        LockMemoryBank((ushort)Bank.LevelTwo, node);
    }

    private void LoadLevelTwoDelayTimeUtil(NetworkNode node)
    {
        ReadMemoryBank((ushort)Bank.LevelTwo, (byte)LineSwitchLevelTwo.LevelTwoDelayTime, (byte)0x3, UpdateLevelTwoDelayTime, node);
    }

    private void UpdateLevelTwoDelayTime(CommunicationMessage message)
    {
        // One callback serves both multi-byte reads, so the reply address decides which table gets
        // the row.
        if(message.Addr== (byte)LineSwitchLevelTwo.LevelTwoDelayTime)
        {
            int levelTwoDelayTime;

            // The first byte holds the upper 7-bit group and the second the lower one; bytes 2 and
            // 44 give (2 << 7) + 44 = 300.
            levelTwoDelayTime = (message.Data[0] << 7) + message.Data[1];
            DataRowCollection lineSwitchups = FeatureData[LevelTwoDelayTime].Rows;
            lineSwitchups.Add(levelTwoDelayTime);
        }
        if (message.Addr == (byte)LineSwitchLevelTwo.LevelTwoValue)
        {
            int levelTwo;
            levelTwo = (message.Data[0] << 7) + message.Data[1];
            DataRowCollection lineSwitchups = FeatureData[LevelTwoValue].Rows;
            lineSwitchups.Add(levelTwo);
        }
    }

    private void ChangeLevelTwoDelayTimeUtil(int secondDelayTime, NetworkNode node)
    {
        byte[] data1 = new byte[3];
        // Splits the value into two 7-bit groups: 300 gives 2 and 44, and the third byte stays
        // zero. Bits above the low 14 are dropped, so only 0 to 16383 survive a write and read
        // back.
        data1[0]=(byte)((secondDelayTime >> 7) & 0x7F);
        data1[1]=(byte)(secondDelayTime & 0x7f);
        UnlockMemoryBank((ushort)Bank.LevelTwo, node);
        WriteMemoryBank((ushort)Bank.LevelTwo, (byte)LineSwitchLevelTwo.LevelTwoDelayTime, data1, node);
        LockMemoryBank((ushort)Bank.LevelTwo, node);
    }

    private void ChangeLevelTwoValueUtil(int levelTwoValue, NetworkNode node)
    {
        byte[] data1 = new byte[3];
        // Same 7-bit split as the delay time, so the shared read callback decodes it the same way.
        data1[0] = (byte)((levelTwoValue >> 7) & 0x7F);
        data1[1] = (byte)(levelTwoValue & 0x7f);
        UnlockMemoryBank((ushort)Bank.LevelTwo, node);
        WriteMemoryBank((ushort)Bank.LevelTwo, (byte)LineSwitchLevelTwo.LevelTwoValue, data1, node);
        LockMemoryBank((ushort)Bank.LevelTwo, node);
    }

    private void LoadLevelTwoEnabledUtil(NetworkNode node)
    {
        // The flag is a single byte, so only one byte is requested.
        ReadMemoryBank((ushort)Bank.LevelTwo, (byte)LineSwitchLevelTwo.LevelTwoEnabled, (byte)0x1, UpdateLevelTwoEnabled, node);
    }
}
