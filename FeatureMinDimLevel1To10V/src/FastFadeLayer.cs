using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Owns the fast fade table and its read and write queueing. MinDimCurrentLayer builds on it and
/// writes the same table through its own handlers.
/// </summary>
internal class FastFadeLayer : DimToOffFeature {
    public FastFadeLayer(ICommunicationManager commManager)
        : base(commManager) {
        // The column order here fixes the positions that AddFastFadeRow fills by index: the bool
        // flag first, then the int threshold.
        DataTable dtFastFadeValues =
            new DataTable(MinDimLevelOneToTenVolt.FastFadeValues);
        dtFastFadeValues.Columns.Add(
            MinDimLevelOneToTenVolt.EnabledFastFade,
            typeof(bool));
        dtFastFadeValues.Columns.Add(
            MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold,
            typeof(int));
        FeatureData.Add(
            MinDimLevelOneToTenVolt.FastFadeValues,
            dtFastFadeValues);
    }

    /// <summary>
    /// Clears the stored fast fade values and queues a read of the FastFadeMemoryBank
    /// </summary>
    /// <param name="node">The NetworkNode to read from</param>
    internal void ReadFastFadeFlags(NetworkNode node) {
        // Clearing first keeps the table limited to rows from this read, because the handler only
        // appends.
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(
            () => ReadFastFadeValues(node),
            MinDimLevelOneToTenVolt.FastFadeValues,
            (ReadWriteStatus)DeviceConstants.Get(13),
            node);
    }

    /// <summary>
    /// Clears the stored fast fade values and queues a write of the FastFadeMemoryBank
    /// </summary>
    /// <param name="values">The data to write</param>
    /// <param name="node">The NetworkNode to the write to</param>
    internal void WriteFastFadeSettings(
        byte[] values,
        NetworkNode node) {
        // The table is emptied on write because its rows no longer reflect the device once new
        // values go out.
        FeatureData[MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        QueueAction(
            () => WriteFadeBank(values, node),
            MinDimLevelOneToTenVolt.FastFadeValues,
            (ReadWriteStatus)DeviceConstants.Get(10),
            node);
    }

    /// <summary>
    /// Asynchronously Retrieves FastFadeValue Status from Devices
    /// </summary>
    /// <param name="node">The NetworkNode to read from</param>
    protected void ReadFastFadeValues(NetworkNode node) {
        ReadMemoryBank(
            (ushort)DeviceConstants.Get(22),
            (byte)DeviceConstants.Get(26),
            (byte)DeviceConstants.Get(13),
            AddFastFadeRow,
            node);

    }

    /// <summary>
    /// Writes the FastFadeMemoryBank
    /// </summary>
    /// <param name="values">The data to write</param>
    /// <param name="node">The NetworkNode to write to</param>
    protected void WriteFadeBank(byte[] values, NetworkNode node) {
        // The unlock, write and lock order matters. The write sits between unlock and lock so the
        // bank is only open for this one call.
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
    protected void AddFastFadeRow(CommunicationMessage message) {
        DataRowCollection rows =
            FeatureData[MinDimLevelOneToTenVolt.FastFadeValues]
            .Rows;
        object[] nGroups =
            new object[DeviceConstants.Get(13)];
        // The stored value is true only when the first data byte equals the compared constant; any
        // other byte gives false.
        nGroups[DeviceConstants.Get(9)] =
            message.Data[DeviceConstants.Get(9)] == DeviceConstants.Get(7);
        // The second byte is stored as is in the int threshold column.
        nGroups[DeviceConstants.Get(7)] =
            message.Data[DeviceConstants.Get(7)];
        rows.Add(nGroups);
    }
}
