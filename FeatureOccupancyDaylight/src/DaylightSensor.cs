/*
 * Caches two byte-valued settings of a network node, occupancy mode and eco level, in
 * single-column tables kept in FeatureData, one table per feature. The Load methods clear a table
 * and queue a read of one address in a memory bank. Replies come back through
 * HandleMemoryBankData, which picks the target table by the reply's address. The Set methods clear
 * the same table and queue an unlock, write and lock of that bank. Both settings share one bank
 * and differ only by address.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

internal class DaylightSensor : OccupancyDaylightSensor
{
    /// <summary>
    /// The other methods index FeatureData by these same feature keys, so both tables must be added
    /// here before any of them runs.
    /// </summary>
    internal DaylightSensor(ICommunicationManager commManager) : base(commManager)
    {
        DataTable ecoLevel = null, occupancyMode = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        {
            occupancyMode.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        }
        {
            FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyMode);
        }
        {
            ecoLevel = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        }
        {
            ecoLevel.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        }
        {
            FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevel);
        }
    }

    internal void LoadOccupancyMode (NetworkNode node)
    {
        // Clearing first means the table holds only the row from this read's reply, which
        // HandleMemoryBankData adds later, not this method.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => GetOccupancyModeFromNode(node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.READ, node);
    }

    internal void LoadEcoLevel (NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => GetEcoLevelFromNode(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.READ, node);
    }

    internal void SetOccupancyMode (byte occupancyMode, NetworkNode node)
    {
        // The write path never adds a row, so after a Set the table stays empty until a Load reads
        // the value back.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => SetOccupancyModeOnNode(occupancyMode, node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.WRITE, node);
    }

    internal void SetEcoLevel (byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => SetEcoLevelOnNode(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.WRITE, node);
    }

    private void GetOccupancyModeFromNode (NetworkNode node)
    {
        // The reply goes to HandleMemoryBankData, which tells this read apart from the eco-level
        // read only by its address.
        this.ReadMemoryBank((ushort) ParameterMap.nq(13), (byte) ParameterMap.nq(15), (byte) ParameterMap.nq(0), HandleMemoryBankData, node);
    }

    private void GetEcoLevelFromNode (NetworkNode node)
    {
        this.ReadMemoryBank((ushort) ParameterMap.nq(13), (byte) ParameterMap.nq(16), (byte) ParameterMap.nq(0), HandleMemoryBankData, node);
    }

    private void SetOccupancyModeOnNode (byte occupancyMode, NetworkNode node)
    {
        // The write is placed between an unlock and a lock of the same bank.
        this.UnlockMemoryBank((ushort) ParameterMap.nq(13), node);
        {
            int bank = ParameterMap.nq(13);
            int addr = ParameterMap.nq(15);
            // Only the element at index ParameterMap.nq(2) is set, so every other byte of the
            // buffer is written as zero.
            byte[] data = new byte[ParameterMap.nq(0)];
            data[ParameterMap.nq(2)] = occupancyMode;
            this.WriteMemoryBank((ushort) bank, (byte) addr, data, node);
        }
        this.LockMemoryBank((ushort) ParameterMap.nq(13), node);
    }

    /// <summary>
    /// Same sequence as the occupancy-mode write, but at the eco-level address.
    /// </summary>
    private void SetEcoLevelOnNode (byte ecoLevel, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort) ParameterMap.nq(13), node);
        {
            int bank = ParameterMap.nq(13);
            int addr = ParameterMap.nq(16);
            byte[] data = new byte[ParameterMap.nq(0)];
            data[ParameterMap.nq(2)] = ecoLevel;
            this.WriteMemoryBank((ushort) bank, (byte) addr, data, node);
        }
        this.LockMemoryBank((ushort) ParameterMap.nq(13), node);
    }

    private void HandleMemoryBankData (CommunicationMessage message)
    {
        // A reply whose address matches neither setting adds no row to either table.
        byte addr1 = message.Addr;
        int occupancyModeAddr = ParameterMap.nq(15);
        if (addr1 == occupancyModeAddr)
        {
            object[] row = new object[ParameterMap.nq(0)];
            // Rows.Add with an object array fills columns by position, so the byte taken from the
            // reply lands in the column at this index.
            row[ParameterMap.nq(2)] = message.Data[ParameterMap.nq(2)];
            FeatureData [FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add (row);
            return;
        }
        // This check is reached only when the address did not match the occupancy-mode address.
        if (message.Addr == ParameterMap.nq(16))
        {
            object[] row = new object[ParameterMap.nq(0)];
            row[ParameterMap.nq(2)] = message.Data[ParameterMap.nq(2)];
            FeatureData [FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add (row);
        }
    }
}
