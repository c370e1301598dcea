#nullable disable
using System.Data;
using CommLayerInterface;
using Utility;

/// <summary>
/// FastFadeController, which derives from <see cref="DimToOffFeature"/>, provides the Fast Fade
/// functions of the Min Dim Level 1 to 10 V feature.
/// </summary>
/// <seealso cref="DimToOffFeature" />
internal class FastFadeController : DimToOffFeature
{
    /// <summary>
    /// Initializes a new instance of the <see cref="FastFadeController"/> class.
    /// </summary>
    /// <param name="commManager">The communications manager associated with
    /// the Min Dim Level 1 to 10 V feature.</param>
    public FastFadeController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table is keyed and named FastFadeValues, and its columns are the enabled flag and
        // the threshold in the order AppendFadeValuesRow adds them.
        DataTable table = new(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues);

        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledFastFade, typeof(bool));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimtoOffthreshold, typeof(int));
        // The subclass clears and fills this same table through this key, so it must be registered
        // here before any refresh or write is queued.
        this.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues, table);
    }

    /// <summary>
    /// Clears the stored Fast Fade values and queues a read of the desired device.
    /// </summary>
    /// <param name="node">The node to read Fast Fade values from.</param>
    internal void RefreshFadeValues(
        NetworkLayout.NetworkNode node)
    {
        // The table is emptied before the read is queued, so it stays empty until the queued
        // read's callback adds a row.
        this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        this.QueueAction(
            () => this.ReadFadeValuesBank(node),
            FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Clears the stored Fast Fade values and queues a write to the desired device.
    /// </summary>
    /// <param name="values">The array Fast Fade value being sent.</param>
    /// <param name="node">The node to write the Fast Fade values to.</param>
    internal void ClearAndWriteFadeValues(
        byte[] values,
        NetworkLayout.NetworkNode node)
    {
        this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        this.QueueAction(
            () => this.WriteFadeValuesBank(values, node),
            FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Get/Read the Fast Fade values of the desired device.
    /// </summary>
    /// <param name="node">The node to read Fast Fade values from.</param>
    protected void ReadFadeValuesBank(
        NetworkLayout.NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)ConstantLookup.qd(22),
            (byte)ConstantLookup.qd(26),
            2,
            this.AppendFadeValuesRow,
            node);

    /// <summary>
    /// Set/Write the Fast Fade values of the desired device.
    /// </summary>
    /// <param name="values">The array Fast Fade value being sent.</param>
    /// <param name="node">The node to write the Fast Fade values to.</param>
    protected void WriteFadeValuesBank(
        byte[] values,
        NetworkLayout.NetworkNode node)
    {
        // The bank is unlocked only for the duration of this write and locked again right after
        // it. An exception from the write skips the relock.
        this.UnlockMemoryBank(
            (ushort)ConstantLookup.qd(22),
            node);

        this.WriteMemoryBank(
            (ushort)ConstantLookup.qd(22),
            (byte)ConstantLookup.qd(26),
            values,
            node);

        this.LockMemoryBank(
            (ushort)ConstantLookup.qd(22),
            node);
    }

    /// <summary>
    /// Stores the Fast Fade values of a received message.
    /// </summary>
    /// <param name="message">The message holding the Fast Fade values.</param>
    protected void AppendFadeValuesRow(CommunicationMessage message)
    {
        DataTable table = this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues];

        // Only a data byte exactly equal to 1 counts as enabled; every other value reads as false.
        // The second byte is stored unchanged as the threshold.
        table.Rows.Add(
            message.Data[0] == 1,
            message.Data[1]);
    }
}
