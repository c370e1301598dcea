#nullable disable
using System.Data;
using CommLayerInterface;
using Utility;

/// <summary>
/// DimLevelController, which derives from <see cref="FastFadeController"/>, provides all functions
/// associated with the Min Dim Level 1 to 10 V feature.
/// </summary>
/// <seealso cref="FastFadeController" />
internal class DimLevelController : FastFadeController
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DimLevelController"/> class.
    /// </summary>
    /// <param name="commManager">The communications manager associated with
    /// the Min Dim Level 1 to 10 V feature.</param>
    public DimLevelController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Both the Minimum Dim Level and its enable flag share this one table, so each read result
        // becomes a single row holding both values.
        DataTable table = new(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel);

        this.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, table);
        // The second key maps to the same table as the first. Clearing through either key empties
        // both columns, and a table added under a key already present would throw.
        this.FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, table);
        // The column order must match AppendDimLevelRow, which adds the combined level first and
        // the enable byte second.
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel, typeof(int));
        table.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel, typeof(int));
    }

    /// <summary>
    /// Clears the stored Minimum Dim Level values and queues a read of the desired device.
    /// </summary>
    /// <param name="node">the node to read the Minimum Dim Level from.</param>
    internal void RefreshDimLevels(
        NetworkLayout.NetworkNode node)
    {
        // Both keys point to one table, so this line already empties it and the next line clears
        // it again without effect.
        this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel].Clear();
        this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.EnableMinDimCurrentLevel].Clear();
        // The table is cleared now but filled only when the queued read runs, so readers in
        // between see an empty table rather than stale values.
        this.QueueAction(
            () => this.ReadDimLevelBank(node),
            FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Set/Write the Fast Fade values of the desired devices.
    /// </summary>
    /// <param name="values">The array Fast Fade value being sent.</param>
    /// <param name="node">The node to write the Fast Fade values to.</param>
    internal void ClearAndWriteFastFade(
        byte[] values,
        NetworkLayout.NetworkNode node)
    {
        // This clears the table that FastFadeController created under the FastFadeValues key, so a
        // later refresh starts empty.
        this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues].Clear();
        this.QueueAction(
            () => this.WriteFastFadeBank(values, node),
            FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Set/Write the Minimum Dim Level values of the desired device.
    /// </summary>
    /// <param name="values">The array of Minimum Dim Level values being sent.</param>
    /// <param name="writeNode">The node to write the Minimum Dim Level values to.</param>
    internal void QueueWriteDimLevels(
        byte[] values,
        NetworkLayout.NetworkNode writeNode)
    {
        // Unlike the other entry points, this leaves the stored values in place; they stay as they
        // were until a refresh clears them.
        this.QueueAction(
            () => this.WriteDimLevelBank(values, writeNode),
            FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel,
            ReadWriteStatus.Write,
            writeNode);
    }

    /// <summary>
    /// Same unlock, write, relock sequence as the Fast Fade write, but aimed at the Minimum Dim
    /// Level offset of the same bank.
    /// </summary>
    private void WriteDimLevelBank(
        byte[] values,
        NetworkLayout.NetworkNode writeNode)
    {
        // The bank must be unlocked before the write below and is relocked afterwards. If the
        // write throws, the relock is not reached.
        this.UnlockMemoryBank(
            (ushort)ConstantLookup.qd(22),
            writeNode);

        this.WriteMemoryBank(
            (ushort)ConstantLookup.qd(22),
            (byte)ConstantLookup.qd(25),
            values,
            writeNode);

        this.LockMemoryBank(
            (ushort)ConstantLookup.qd(22),
            writeNode);
    }

    /// <summary>
    /// Get/Read the Fast Fade values of the desired device.
    /// </summary>
    /// <param name="node">The node to read Fast Fade values from.</param>
    protected void ReadFastFadeBank(
        NetworkLayout.NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)ConstantLookup.qd(22),
            (byte)ConstantLookup.qd(26),
            2,
            this.AppendFastFadeRow,
            node);

    /// <summary>
    /// Get/Read the Minimum Dim Level of the desired device.
    /// </summary>
    /// <param name="node">the node to read the Minimum Dim Level from.</param>
    protected void ReadDimLevelBank(
        NetworkLayout.NetworkNode node) =>
        this.ReadMemoryBank(
            (ushort)ConstantLookup.qd(22),
            (byte)ConstantLookup.qd(25),
            (byte)ConstantLookup.qd(14),
            this.AppendDimLevelRow,
            node);

    /// <summary>
    /// Set/Write the Fast Fade values of the desired device.
    /// </summary>
    /// <param name="values">The array Fast Fade value being sent.</param>
    /// <param name="node">The node to write the Fast Fade values to.</param>
    protected void WriteFastFadeBank(
        byte[] values,
        NetworkLayout.NetworkNode node)
    {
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
    protected void AppendFastFadeRow(CommunicationMessage message)
    {
        DataTable table = this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.FastFadeValues];

        table.Rows.Add(
            message.Data[0] == 1,
            message.Data[1]);
    }

    /// <summary>
    /// Stores the Minimum Dim Level values of a received message.
    /// </summary>
    /// <param name="message">The message holding the Minimum Dim Level values.</param>
    protected void AppendDimLevelRow(CommunicationMessage message)
    {
        // The first data byte is the high part of the level, shifted up and then added to the
        // second byte. For example, with a shift of 8, bytes 0x01 and 0x2C give 0x12C, which is
        // 300.
        int value = message.Data[0] << ConstantLookup.qd(15);
        value += message.Data[1];
        DataTable table = this.FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimCurrentLevel];

        // The third data byte is stored as the enable value, so the message must carry at least
        // three data bytes.
        table.Rows.Add(value, message.Data[2]);
    }
}
