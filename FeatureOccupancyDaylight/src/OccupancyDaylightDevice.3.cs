/*
 * Queues reads and writes of two one-byte settings, occupancy mode and eco level, on a network
 * node, and keeps each result in its own one-column DataTable in FeatureData. Each public method
 * clears the matching table, then hands QueueAction a delegate for the actual memory access, a
 * feature key, a status and the node. Reads call ReadMemoryBank with ReadCallback, which uses the
 * reply's address to decide which table gets the value. Writes unlock the bank, write the byte and
 * then lock the bank again.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// A controller of memory read and write access for the Occupancy and Daylight Harvesting feature.
/// </summary>
internal class OccupancyDaylightDevice : OccupancySensorDevice
{
    /// <summary>
    /// Each table's name and column share the feature key, and its column is typed byte because
    /// ReadCallback stores a single reply byte per row.
    /// </summary>
    internal OccupancyDaylightDevice(ICommunicationManager commManager)
        : base(commManager)
    {                                   
        // Populate feature data table with columns whose names match
        // the write variable names and data types match the write data lengths.

        DataTable occupancyModeDataTable = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        occupancyModeDataTable.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyModeDataTable); 

        DataTable ecoLevelDataTable = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        ecoLevelDataTable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevelDataTable);
    }

    internal void QueueEcoLevelRead(NetworkNode node)
    {
        // ReadCallback only appends rows, so clearing first leaves only the value from this read
        // in the table.
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction
            (
                () => ReadEcoLevel(node),
                FeatureSet.OccupancyDaylight.EcoLevel,
                (ReadWriteStatus)ConstantTable.nq(1),
                node
            );
    }
    internal void QueueOccupancyRead(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction
            (
                () => ReadOccupancyMode(node),
                FeatureSet.OccupancyDaylight.OccupancyMode,
                (ReadWriteStatus)ConstantTable.nq(1),
                node
            );
    }


    internal void QueueOccupancyWrite(byte occupancyMode, NetworkNode node)
    {
        // The write path adds no rows, so after a write the table stays empty until a later read
        // fills it.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction
            (
                () => WriteOccupancyMode(occupancyMode, node),
                FeatureSet.OccupancyDaylight.OccupancyMode,
                (ReadWriteStatus)ConstantTable.nq(7),
                node
            );
    }

    internal void QueueEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction
            (
                () => WriteEcoLevel(ecoLevel, node),
                FeatureSet.OccupancyDaylight.EcoLevel,
                (ReadWriteStatus)ConstantTable.nq(7),
                node
            );
    }

    private void ReadOccupancyMode(NetworkNode node)
    {
        // Both settings live in the same memory bank and differ only in the address passed here,
        // which ReadCallback later matches against message.Addr.
        ReadMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(15), (byte)ConstantTable.nq(0), ReadCallback, node);
    }

    private void ReadEcoLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(16), (byte)ConstantTable.nq(0), ReadCallback, node);
    }

    private void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The bank is unlocked before the write and locked again afterwards, so the write sits
        // between the two calls.
        UnlockMemoryBank((ushort)ConstantTable.nq(13), node);

        // The setting goes into a buffer whose size and slot come from the constant table.
        byte[] data = new byte[ConstantTable.nq(0)];
        data[ConstantTable.nq(2)] = occupancyMode;
        WriteMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(15), data, node);

        LockMemoryBank((ushort)ConstantTable.nq(13), node);
    }

    private void WriteEcoLevel(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantTable.nq(13), node);

        byte[] data = new byte[ConstantTable.nq(0)];
        data[ConstantTable.nq(2)] = ecoLevel;
        WriteMemoryBank((ushort)ConstantTable.nq(13), (byte)ConstantTable.nq(16), data, node);

        LockMemoryBank((ushort)ConstantTable.nq(13), node);
    }

    #region Read/write Callbacks

    private void ReadCallback(CommunicationMessage message)
    {
        // A reply whose address matches neither setting's address is ignored and adds no row.
        byte ReadAddr = message.Addr;
        if (ReadAddr == ConstantTable.nq(15))          // Occupancy Mode
        {
            // The row is built in the same slot layout as the write buffer, taking one byte from
            // the reply data.
            object[] row = new object[ConstantTable.nq(0)];
            row[ConstantTable.nq(2)] = message.Data[ConstantTable.nq(2)];
            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(row);
        }
        else if (message.Addr == ConstantTable.nq(16))  // Eco level
        {
            object[] row = new object[ConstantTable.nq(0)];
            row[ConstantTable.nq(2)] = message.Data[ConstantTable.nq(2)];
            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(row);
        }
    }
    #endregion
}
