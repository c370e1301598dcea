using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Adds the min dim level table on top of the fast fade table registered by FastFadeLayer, so one
/// instance serves both features.
/// </summary>
internal class MinDimCurrentLayer : FastFadeLayer {
    public MinDimCurrentLayer(ICommunicationManager commManager)
        : base(commManager) {
        // One table with an int level column and an int enable column holds every min dim read
        // result.
        DataTable dtMinDimLevelOneToTenValueVoltAction =
            new DataTable(MinDimLevelOneToTenVolt.MinDimCurrentLevel);
        dtMinDimLevelOneToTenValueVoltAction.Columns.Add(
            MinDimLevelOneToTenVolt.MinDimCurrentLevel,
            typeof(int));
        dtMinDimLevelOneToTenValueVoltAction.Columns.Add(
            MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel,
            typeof(int));
        // The same DataTable instance is registered under two keys, so clearing or filling it
        // through either key changes what the other key sees.
        FeatureData.Add(
            MinDimLevelOneToTenVolt.MinDimCurrentLevel,
            dtMinDimLevelOneToTenValueVoltAction);
        FeatureData.Add(
            MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel,
            dtMinDimLevelOneToTenValueVoltAction);
    }

    /// <summary>
    /// Clears the stored min dim level and queues a read of the MinDimMemoryBank
    /// </summary>
    /// <param name="node">The NetworkNode to read from</param>
    internal void ResetAndReadLevel(NetworkNode node) {
        // Both keys point at one table, so this line already empties the rows that line 40 clears
        // again.
        FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        FeatureData[MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        // Rows are cleared before queuing so the read handler's appended rows are not mixed with
        // results from an earlier read.
        QueueAction(
            () => ReadMinDimLevels(node),
            MinDimLevelOneToTenVolt.MinDimCurrentLevel,
            (ReadWriteStatus)DeviceConstants.Get(13),
            node);
    }

    /// <summary>
    /// Clears the stored fast fade values and queues a write of the FastFadeMemoryBank
    /// </summary>
    /// <param name="values">The data to write</param>
    /// <param name="node">The NetworkNode to the write to</param>
    internal void WriteFastFadeValues(byte[] values, NetworkNode node) {
        // Stale fast fade rows are dropped before the write, so the table holds nothing until a
        // later read refills it.
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(
                () => WriteFlagBank(values, node),
                MinDimLevelOneToTenVolt.FastFadeValues,
                (ReadWriteStatus)DeviceConstants.Get(10),
                node);
    }

    /// <summary>
    /// Queues a write of the MinDimMemoryBank
    /// </summary>
    /// <param name="values">The data to write</param>
    /// <param name="writeNode">The NetworkNode to the write to</param>
    internal void WriteMinDimLevel(
            byte[] values,
            NetworkNode writeNode) {
        // Unlike the other entry points, this leaves existing rows in the level table untouched.
        QueueAction(
            () => WriteMinDimLevelBank(values, writeNode),
            MinDimLevelOneToTenVolt.MinDimCurrentLevel,
            (ReadWriteStatus)DeviceConstants.Get(10),
            writeNode);
    }

    private void WriteMinDimLevelBank(byte[] values, NetworkNode writeNode) {
        // The bank is unlocked before writing and locked again afterwards. Without the unlock, the
        // write is issued to a locked bank; without the lock, the bank is left unlocked.
        UnlockMemoryBank(
            (ushort)DeviceConstants.Get(22),
            writeNode);
        WriteMemoryBank(
            (ushort)DeviceConstants.Get(22),
            (byte)DeviceConstants.Get(25),
            values,
            writeNode);
        LockMemoryBank(
            (ushort)DeviceConstants.Get(22),
            writeNode);
    }

    /// <summary>
    /// Asynchronously Retrieves FastFadeValue Status from Devices
    /// </summary>
    /// <param name="node">The NetworkNode to read from</param>
    protected void ReadEnableFlags(NetworkNode node) {
        // Reads the same bank, offset and length as ReadFastFadeValues, but hands the response to
        // AddEnableRow.
        ReadMemoryBank(
            (ushort)DeviceConstants.Get(22),
            (byte)DeviceConstants.Get(26),
            (byte)DeviceConstants.Get(13),
            AddEnableRow,
            node);

    }

    /// <summary>
    /// Asynchronously reads the MinDimMemoryBank
    /// </summary>
    /// <param name="node">The target node</param>
    protected void ReadMinDimLevels(NetworkNode node) {
        // Same bank as the fast fade read, at a different offset and read length, handled by
        // AddLevelRow.
        ReadMemoryBank(
            (ushort)DeviceConstants.Get(22),
            (byte)DeviceConstants.Get(25),
            (byte)DeviceConstants.Get(14),
            AddLevelRow,
            node);
    }

    /// <summary>
    /// Writes the FastFadeMemoryBank
    /// </summary>
    /// <param name="values">The data to write</param>
    /// <param name="node">The NetworkNode to write to</param>
    protected void WriteFlagBank(byte[] values, NetworkNode node) {
        UnlockMemoryBank(
            (ushort)DeviceConstants.Get(22),
            node);
        WriteMemoryBank(
            (ushort)DeviceConstants.Get(22),
            (byte)DeviceConstants.Get(26),
            values,
            node);
        LockMemoryBank(
            (ushort)DeviceConstants.Get(22),
            node);
    }

    /// <summary>
    /// Response handler for the fast fade read
    /// </summary>
    /// <param name="message">CommunicationMessage containing the response data</param>
    protected void AddEnableRow(CommunicationMessage message) {
        DataRowCollection rows =
            FeatureData[MinDimLevelOneToTenVolt.FastFadeValues]
            .Rows;
        // The array length must not exceed the table's column count, or DataRowCollection.Add
        // throws.
        object[] nGroups =
            new object[DeviceConstants.Get(13)];
        // The first column is typed bool, so it stores the result of a comparison rather than the
        // raw byte.
        nGroups[DeviceConstants.Get(9)] =
            message.Data[DeviceConstants.Get(9)] == DeviceConstants.Get(7);
        nGroups[DeviceConstants.Get(7)] =
            message.Data[DeviceConstants.Get(7)];
        rows.Add(nGroups);
    }

    /// <summary>
    /// Response handler for the min dim level read
    /// </summary>
    /// <param name="message">CommunicationMessage containing the response data</param>
    protected void AddLevelRow(CommunicationMessage message) {
        // The first response byte is shifted left and the second added, giving one int level from
        // two bytes. With a shift of 8, bytes 0x01 and 0x2C would give 300.
        int value = (message.Data[DeviceConstants.Get(9)] << DeviceConstants.Get(15))
            + message.Data[DeviceConstants.Get(7)];
        DataRowCollection rows =
            FeatureData[MinDimLevelOneToTenVolt.MinDimCurrentLevel]
            .Rows;
        object[] nGroups =
            new object[DeviceConstants.Get(13)];
        nGroups[DeviceConstants.Get(9)] = value;
        // The enable column takes the byte after the two level bytes, so the response must be at
        // least that long or indexing throws.
        nGroups[DeviceConstants.Get(7)] = message.Data[DeviceConstants.Get(13)];
        rows.Add(nGroups);
    }
}
