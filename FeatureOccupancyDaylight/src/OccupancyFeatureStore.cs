/*
 * Keeps a network node's occupancy mode and eco level as one-byte tables in the inherited
 * FeatureData map, and fills or changes them through queued memory-bank reads and writes. Each
 * public Request or Write method empties the matching table, then queues a private action tagged
 * with the feature key, the read or write status and the node. Reads pass their replies to
 * ReadOccMode, which picks the table by the reply's address. Writes unlock the bank, write one
 * byte and lock it again.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class OccupancyFeatureStore : OccupancySensorDevice
{
    /// <summary>
    /// Registers one table per feature, each named after its feature key and holding one byte
    /// column; the Request and Write methods index FeatureData by these same keys.
    /// </summary>
    internal OccupancyFeatureStore(ICommunicationManager commManager) : base(commManager)
    {
        // intialize data tables for all the FeatureData
        DataTable tblOccDaylight = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        tblOccDaylight.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, tblOccDaylight);

        DataTable tblEcoDaylight = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        tblEcoDaylight.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, tblEcoDaylight);

        return;
    }

    internal void RequestOccupancyMode(NetworkNode node)
    {
        // Emptying the table before queuing means any row present later came from the reply to
        // this read.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => Read_OccupancyMode(node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Read, node);
    }

    internal void RequestEcoLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => Read_EcoLevel(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Read, node);
    }

    internal void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // A write also empties the table, so the old value is dropped and the table holds no row
        // until a later read adds one.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => Write_OccupancyMode(occupancyMode, node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Write, node);
    }

    internal void WriteEcoLevel(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => Write_EcoLevel(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Write, node);
    }

    private void Read_OccupancyMode(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.nq(13), (byte)ConstantPool.nq(15), (byte)ConstantPool.nq(0), ReadOccMode, node);
    }
    private void Read_EcoLevel(NetworkNode node)
    {
        // Eco level shares the ReadOccMode callback; the reply's address routes it to the eco
        // level table.
        ReadMemoryBank((ushort)ConstantPool.nq(13), (byte)ConstantPool.nq(16), (byte)ConstantPool.nq(0), ReadOccMode, node);
    }


    private void Write_OccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // Step 1 - unlock access to see "writable" regiters
        UnlockMemoryBank((ushort)ConstantPool.nq(13), node);

        // Step 2 - write data to "writable" regiters, subject to previous step's unlocking
        byte[] data = new byte[ConstantPool.nq(0)];
        // The mode fills one slot of a newly allocated buffer, whose other bytes stay zero.
        data[ConstantPool.nq(2)] = occupancyMode;
        WriteMemoryBank((ushort)ConstantPool.nq(13), (byte)ConstantPool.nq(15), data, node);

        // Step 3 - lock access to see "writable" regiters
        LockMemoryBank((ushort)ConstantPool.nq(13), node);
    }

    private void Write_EcoLevel(byte ecoLevel, NetworkNode node)
    {
        // Step 1 - unlock access to see "writable" regiters
        UnlockMemoryBank((ushort)ConstantPool.nq(13), node);

        // Step 2 - write data to "writable" regiters, subject to previous step's unlocking
        byte[] data = new byte[ConstantPool.nq(0)];
        data[ConstantPool.nq(2)] = ecoLevel;
        WriteMemoryBank((ushort)ConstantPool.nq(13), (byte)ConstantPool.nq(16), data, node);

        // Step 3 - lock access to see "writable" regiters
        LockMemoryBank((ushort)ConstantPool.nq(13), node);
    }


    /// <summary>
    /// Replies with any other address are ignored; each matching reply appends one row holding one
    /// byte taken from its payload.
    /// </summary>
    private void ReadOccMode(CommunicationMessage message)
    {
        if (message.Addr == ConstantPool.nq(15))
        {
            // Occupancy Mode
            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(message.Data[ConstantPool.nq(2)]);
        }
        else if(message.Addr == ConstantPool.nq(16))
        {
            // Eco Level
            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(message.Data[ConstantPool.nq(2)]);
        }
    }
}
