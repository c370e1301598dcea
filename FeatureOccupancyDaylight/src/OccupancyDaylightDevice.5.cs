/*
 * Reads and writes two single-byte settings, occupancy mode and eco level, held in a device memory
 * bank, and exposes the results as DataTables in FeatureData. Each public Read or Write method
 * empties the matching table and queues a parameterless delegate through QueueAction. When the
 * queue runs it, the delegate performs the bank access. Read replies come back through
 * OnMemoryBankRead, which picks the table by the reply's address and appends one row, so a table
 * is empty between the request and the reply.
 */
using System.Collections.Concurrent;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class OccupancyDaylightDevice : OccupancySensor
{
    /// <summary>
    /// Each table has one byte column named after its FeatureData key, and every other method looks
    /// the tables up by that same key.
    /// </summary>
    internal OccupancyDaylightDevice(ICommunicationManager commManager) : base(commManager)
    {
        var ecoLvlDt = default(DataTable);
        var occModeDt = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);

        occModeDt.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        ecoLvlDt = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        ecoLvlDt.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));

        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occModeDt);
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLvlDt);
    }

    internal void ReadOccupancyMode(NetworkNode node)
    {
        // QueueAction takes a parameterless delegate, so this object carries the node and device
        // until the queued call runs.
        var static1 = new OccupancyReadState
        {
            node = node,
            device = this
        };

        // The old result is dropped when the request is made, not when the reply arrives, so
        // readers see an empty table until OnMemoryBankRead adds the new row.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(static1.InvokeReadOccupancy, FeatureSet.OccupancyDaylight.OccupancyMode, (ReadWriteStatus)MemoryMap.nq(1), static1.node);
    }

    internal void ReadEcoLevelMode(NetworkNode node)
    {
        var static1 = new EcoLevelReadState
        {
            node = node,
            device = this
        };
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(static1.InvokeReadEcoLevel, FeatureSet.OccupancyDaylight.EcoLevel, (ReadWriteStatus)MemoryMap.nq(1), static1.node);
    }

    internal void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        var static1 = new OccupancyWriteState
        {
            occupancyMode = occupancyMode,
            node = node,
            device = this
        };
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        // Writes pass status nq(7) where reads pass nq(1), and the write path only clears the
        // table without adding a row.
        QueueAction(static1.InvokeWriteOccupancy, FeatureSet.OccupancyDaylight.OccupancyMode, (ReadWriteStatus)MemoryMap.nq(7), static1.node);
    }

    internal void WriteEcoLevelMode(byte ecoLevel, NetworkNode node)
    {
        var static1 = new EcoLevelWriteState
        {
            ecoLevel = ecoLevel,
            node = node,
            device = this
        };
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(static1.InvokeWriteEcoLevel, FeatureSet.OccupancyDaylight.EcoLevel, (ReadWriteStatus)MemoryMap.nq(7), static1.node);
    }

    private void ReadOccupancyModeFromBank(NetworkNode node)
    {
        // The second argument, nq(15), is the address OnMemoryBankRead compares against
        // message.Addr to route this reply to the occupancy table.
        ReadMemoryBank((ushort)MemoryMap.nq(13), (byte)MemoryMap.nq(15), (byte)MemoryMap.nq(0), OnMemoryBankRead, node);
    }

    private void ReadEcoLevelFromBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.nq(13), (byte)MemoryMap.nq(16), (byte)MemoryMap.nq(0), OnMemoryBankRead, node);
    }

    private void WriteOccupancyModeToBank(byte occupancyMode, NetworkNode node)
    {
        // The bank stays unlocked only for this one write and is locked again straight after it,
        // in the order unlock, write, lock.
        UnlockMemoryBank((ushort)MemoryMap.nq(13), node);
        // The buffer length comes from nq(0) and only index nq(2) is set, so every other byte in
        // it stays zero.
        var data = new byte[MemoryMap.nq(0)];
        data[MemoryMap.nq(2)] = occupancyMode;
        WriteMemoryBank((ushort)MemoryMap.nq(13), (byte)MemoryMap.nq(15), data, node);
        LockMemoryBank((ushort)MemoryMap.nq(13), node);
    }

    private void WriteEcoLevelToBank(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryMap.nq(13), node);
        var data = new byte[MemoryMap.nq(0)];
        data[MemoryMap.nq(2)] = ecoLevel;
        // Same sequence as the occupancy write, but at address nq(16), the address
        // OnMemoryBankRead maps to the eco level table.
        WriteMemoryBank((ushort)MemoryMap.nq(13), (byte)MemoryMap.nq(16), data, node);
        LockMemoryBank((ushort)MemoryMap.nq(13), node);
    }

    /// <summary>
    /// Replies whose address matches neither nq(15) nor nq(16) are ignored and change no table.
    /// </summary>
    private void OnMemoryBankRead(CommunicationMessage message)
    {
        byte rwAddr = message.Addr;

        if (rwAddr == MemoryMap.nq(15))
        {
            var occMode = FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode];
            var values = new object[MemoryMap.nq(0)];
            // Only the byte at index nq(2) of the reply is copied into the row, at the same
            // position the write methods use.
            values[MemoryMap.nq(2)] = message.Data[MemoryMap.nq(2)];
            occMode.Rows.Add(values);
        }
        else if (message.Addr == MemoryMap.nq(16))
        {
            var ecoLevel = FeatureData[FeatureSet.OccupancyDaylight.EcoLevel];
            var values = new object[MemoryMap.nq(0)];
            values[MemoryMap.nq(2)] = message.Data[MemoryMap.nq(2)];
            ecoLevel.Rows.Add(values);
        }
    }

    private sealed class OccupancyReadState
    {
        public OccupancyDaylightDevice device;
        public NetworkNode node;

        internal void InvokeReadOccupancy()
        {
            device.ReadOccupancyModeFromBank(node);
        }
    }

    private sealed class EcoLevelReadState
    {
        public OccupancyDaylightDevice device;
        public NetworkNode node;

        internal void InvokeReadEcoLevel()
        {
            device.ReadEcoLevelFromBank(node);
        }
    }

    /// <summary>
    /// The mode is stored when the write is requested, and InvokeWriteOccupancy passes that stored
    /// value to WriteOccupancyModeToBank when the queue runs it.
    /// </summary>
    private sealed class OccupancyWriteState
    {
        public OccupancyDaylightDevice device;
        public byte occupancyMode;
        public NetworkNode node;

        internal void InvokeWriteOccupancy()
        {
            device.WriteOccupancyModeToBank(occupancyMode, node);
        }
    }

    private sealed class EcoLevelWriteState
    {
        public OccupancyDaylightDevice device;
        public byte ecoLevel;
        public NetworkNode node;

        internal void InvokeWriteEcoLevel()
        {
            device.WriteEcoLevelToBank(ecoLevel, node);
        }
    }
}
