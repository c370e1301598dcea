using System.Data;
using NetworkLayout;
using CommLayer;
using Utility;
using CommLayerInterface;
using DeviceLayerInterface;

internal class OccupancyDaylightSensor : OccupancySensorDriver
{
    /// <summary>
    /// Method to add the columns to the feature data dictionary
    /// </summary>
    internal OccupancyDaylightSensor(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table has one byte column named like its FeatureData key, and the handler adds one
        // row per reply.
        DataTable occupancyMode = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        occupancyMode.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyMode);
        DataTable ecoLevel = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        ecoLevel.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevel);
    }
    /// <summary>
    /// Method to request the occupancy mode from the device
    /// </summary>
    /// <param name="node">Instance of the network node</param>
    internal void RefreshOccupancy(NetworkNode node)
    {
        // Clearing first leaves the table empty until the device replies, so no stale value shows
        // while the read is pending.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => ReadOccupancyMode(node), FeatureSet.OccupancyDaylight.OccupancyMode,
            ReadWriteStatus.Pending, node);
    }
    /// <summary>
    /// Method to request the eco level from the device
    /// </summary>
    /// <param name="node">Instance of the network node</param>
    internal void RefreshEcoLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => ReadEcoLevel(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Pending, node);
    }
    /// <summary>
    /// Method to write the occupancy mode to the device
    /// </summary>
    /// <param name="occupancyMode">Value of occupancy mode which is needed to be set on the device</param>
    /// <param name="node">Instance of the network node</param>
    internal void SetOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The table is emptied on write too. It is filled only by a later read, never by the value
        // written here.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => WriteOccupancyMode(occupancyMode, node), FeatureSet.OccupancyDaylight.OccupancyMode,
            ReadWriteStatus.WritePending, node);
    }
    /// <summary>
    /// Method to write the eco level to the device
    /// </summary>
    /// <param name="ecoLevel">Value of eco level which is needed to be set on the device</param>
    /// <param name="node">Instance of the network node</param>
    internal void SetEcoLevel(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => WriteEcoLevel(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel,
            ReadWriteStatus.WritePending, node);
    }
    /// <summary>
    /// Method to read the occupancy mode from the device
    /// </summary>
    /// <param name="node">Instance of the network node</param>
    private void ReadOccupancyMode(NetworkNode node)
    {
        ReadMemoryBank((ushort)Rows.DimmingOccupancyMode, (byte)Columns.DimmingOccupancyMode, 1, ReadMessageHandler, node);
    }
    /// <summary>
    /// Method to read the eco level from the device
    /// </summary>
    /// <param name="node">Instance of the network node</param>
    private void ReadEcoLevel(NetworkNode node)
    {
        // This is the same row as occupancy mode; only the column differs.
        ReadMemoryBank((ushort)Rows.DimmingOccupancyMode, (byte)Columns.EcoLevel, 1, ReadMessageHandler, node);
    }
    /// <summary>
    /// Method to write the occupancy mode
    /// </summary>
    /// <param name="occupancyMode">Value of occupancy mode which is needed to be set on the device</param>
    /// <param name="node">Instance of the network node</param>
    private void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The write sits between unlocking and relocking the same row. Keep this order so the row
        // is open only for this one-byte write.
        UnlockMemoryBank((ushort)Rows.DimmingOccupancyMode, node);
        ushort rowIndex = (ushort)Rows.DimmingOccupancyMode;
        byte columnIndex = (byte)Columns.DimmingOccupancyMode;
        byte[] data = new byte[1];
        data[0] = occupancyMode;
        WriteMemoryBank(rowIndex, columnIndex, data, node);
        LockMemoryBank((ushort)Rows.DimmingOccupancyMode, node);
    }
    /// <summary>
    /// Method to write the eco level
    /// </summary>
    /// <param name="ecoLevel">Value of Eco level which is needed to be set on the module</param>
    /// <param name="node">Instance of the network node</param>
    private void WriteEcoLevel(byte ecoLevel, NetworkNode node)
    {
        // Eco level lives in the occupancy mode row, so this unlock also opens the occupancy mode
        // column until the lock below.
        UnlockMemoryBank((ushort)Rows.DimmingOccupancyMode, node);
        ushort rowIndex = (ushort)Rows.DimmingOccupancyMode;
        byte columnIndex = (byte)Columns.EcoLevel;
        byte[] data = new byte[1];
        data[0] = ecoLevel;
        WriteMemoryBank(rowIndex, columnIndex, data, node);
        LockMemoryBank((ushort)Rows.DimmingOccupancyMode, node);
    }
    /// <summary>
    /// Both values sit in the same row and share this handler, so the reply address is matched
    /// against the column index to pick the table. Replies for any other address are ignored.
    /// </summary>
    private void ReadMessageHandler(CommunicationMessage message)
    {
        var addr = message.Addr;
        // Only the first data byte is kept, because each read asks for exactly one byte.
        if (addr == (byte) Columns.DimmingOccupancyMode)
            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add
                (message.Data[0]);
        else if (message.Addr == (byte) Columns.EcoLevel)
            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(
                message.Data[0]);
    }
}
