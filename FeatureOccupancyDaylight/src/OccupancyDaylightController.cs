using System.Data;
using Utility;

/// <summary>
/// Holds two byte settings, each in its own one-column table stored in FeatureData under the
/// setting's name. Read results reach the right table only through the address check in
/// ReadMemoryBankMessage.
/// </summary>
internal class OccupancyDaylightController : OccupancySensor
{
    #region Construction and initialization

    /// <summary>
    /// CTOR, sets up the data tables.
    /// </summary>
    /// <param name="commManager">Communication interface used for polling the data.</param>
    internal OccupancyDaylightController(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its only column share the feature name, which is also the FeatureData key.
        DataTable occupancyMode = new DataTable(
            FeatureSet.OccupancyDaylight.OccupancyMode);
        occupancyMode.Columns.Add(
            FeatureSet.OccupancyDaylight.OccupancyMode,
            typeof(byte));

        // Occupancy assignment
        this.FeatureData.Add(
            FeatureSet.OccupancyDaylight.OccupancyMode,
            occupancyMode);

        DataTable ecoLevelTable = new DataTable(
            FeatureSet.OccupancyDaylight.EcoLevel);
        ecoLevelTable.Columns.Add(
            FeatureSet.OccupancyDaylight.EcoLevel,
            typeof(byte));

        // Write eco level assignment.
        this.FeatureData.Add(
            FeatureSet.OccupancyDaylight.EcoLevel,
            ecoLevelTable);
    }

    #endregion Construction and initialization

    #region Queued read and write requests

    /// <summary>
    /// Clears the stored occupancy mode and queues reading it from the device.
    /// </summary>
    /// <param name="node">A NetworkNode whose attached node the tag is reading from.</param>
    internal void ReadOccupancyMode(NetworkLayout.NetworkNode node)
    {
        // The table stays empty until the queued read's callback adds a row, so a stale value is
        // never shown while the request is pending.
        this.FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        this.QueueAction(
            () => this.ReadOccupancyModeMemoryBank(node),
            FeatureSet.OccupancyDaylight.OccupancyMode,
            (CommLayerInterface.ReadWriteStatus)Constants.nq(1),
            node);
    }

    /// <summary>
    /// Clears the stored eco level and queues reading it from the device.
    /// </summary>
    /// <param name="node">A NetworkNode whose attached node the tag is reading from.</param>
    internal void ReadEcoLevel(NetworkLayout.NetworkNode node)
    {
        this.FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        this.QueueAction(
            () => this.ReadEcoLevelMemoryBank(node),
            FeatureSet.OccupancyDaylight.EcoLevel,
            (CommLayerInterface.ReadWriteStatus)Constants.nq(1),
            node);
    }

    /// <summary>
    /// Clears the stored occupancy mode and queues writing it to the device.
    /// </summary>
    /// <param name="occupancyMode">Value to set the occupancy mode to.</param>
    /// <param name="node">A NetworkNode whose attached node is written to.</param>
    internal void WriteOccupancyMode(byte occupancyMode, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        // Writes queue a different status than reads.
        this.QueueAction(
            () => this.WriteOccupancyModeMemoryBank(occupancyMode, node),
            FeatureSet.OccupancyDaylight.OccupancyMode,
            (CommLayerInterface.ReadWriteStatus)Constants.nq(7),
            node);
    }

    /// <summary>
    /// Clears the stored eco level and queues writing it to the device.
    /// </summary>
    /// <param name="ecoLevel">Value to set the eco level to.</param>
    /// <param name="node">A NetworkNode whose attached node is written to.</param>
    internal void WriteEcoLevel(byte ecoLevel, NetworkLayout.NetworkNode node)
    {
        this.FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        this.QueueAction(
            () => this.WriteEcoLevelMemoryBank(ecoLevel, node),
            FeatureSet.OccupancyDaylight.EcoLevel,
            (CommLayerInterface.ReadWriteStatus)Constants.nq(7),
            node);
    }

    #endregion Queued read and write requests

    #region Read and write methods

    /// <summary>
    /// Does the actual reading of the occupancy mode memory bank.
    /// </summary>
    /// <param name="node">A NetworkNode whose attached node the tag is reading from.</param>
    private void ReadOccupancyModeMemoryBank(NetworkLayout.NetworkNode node)
    {
        // ReadMemoryBankMessage is the callback and picks the target table from the response
        // address alone.
        this.ReadMemoryBank(
            (ushort)Constants.nq(13),
            (byte)Constants.nq(15),
            (byte)Constants.nq(0),
            this.ReadMemoryBankMessage,
            node);
    }

    /// <summary>
    /// Does the actual reading of the eco level memory bank.
    /// </summary>
    /// <param name="node">A NetworkNode whose attached node the tag is reading from.</param>
    private void ReadEcoLevelMemoryBank(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank(
            (ushort)Constants.nq(13),
            (byte)Constants.nq(16),
            (byte)Constants.nq(0),
            this.ReadMemoryBankMessage,
            node);
    }

    /// <summary>
    /// For writing the occupancy mode on the device.
    /// </summary>
    /// <param name="occupancyMode">Value to set the occupancy mode to.</param>
    /// <param name="node">A NetworkNode whose attached node is written to.</param>
    private void WriteOccupancyModeMemoryBank(byte occupancyMode, NetworkLayout.NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it, so the write must stay
        // between these two calls.
        this.UnlockMemoryBank((ushort)Constants.nq(13), node);

        ushort memoryBank = (ushort)Constants.nq(13);
        // This address must match the one ReadEcoLevelMemoryBank uses and the one
        // ReadMemoryBankMessage checks for occupancy mode. Otherwise a read lands in the wrong
        // table or is dropped.
        byte modeAddress = (byte)Constants.nq(15);
        byte[] data = new byte[Constants.nq(0)];

        // The value goes at the same index the callback reads back from message.Data.
        data[Constants.nq(2)] = occupancyMode;
        this.WriteMemoryBank(memoryBank, modeAddress, data, node);
        this.LockMemoryBank((ushort)Constants.nq(13), node);
    }

    /// <summary>
    /// For writing the eco on the device.
    /// </summary>
    /// <param name="ecoLevel">Value to set the eco level to.</param>
    /// <param name="node">A NetworkNode whose attached node is written to.</param>
    private void WriteEcoLevelMemoryBank(byte ecoLevel, NetworkLayout.NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)Constants.nq(13), node);

        ushort memoryBank = (ushort)Constants.nq(13);
        // This is the eco level address, shared with ReadEcoLevelMemoryBank and the eco branch of
        // ReadMemoryBankMessage.
        byte modeAddress = (byte)Constants.nq(16);
        byte[] data = new byte[Constants.nq(0)];

        data[Constants.nq(2)] = ecoLevel;
        this.WriteMemoryBank(memoryBank, modeAddress, data, node);
        this.LockMemoryBank((ushort)Constants.nq(13), node);
    }

    #endregion Read and write methods

    #region Local methods

    /// <summary>
    /// For writing memory bank results into the property.
    /// </summary>
    /// <param name="message">The reader's response from reading a tag.</param>
    private void ReadMemoryBankMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte addr = message.Addr;
        // Responses for any other address are ignored. Each match appends a row, so a second
        // response before the next Clear leaves two rows.
        if (addr == Constants.nq(15))
        {
            // The array length must equal the table's column count, which the constructor sets to
            // one byte column.
            object[] values = new object[Constants.nq(0)];
            values[Constants.nq(2)] = message.Data[Constants.nq(2)];
            this.FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(values);
        }
        else if (message.Addr == Constants.nq(16))
        {
            object[] values = new object[Constants.nq(0)];
            values[Constants.nq(2)] = message.Data[Constants.nq(2)];
            this.FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(values);
        }
    }

    #endregion Local methods
}
