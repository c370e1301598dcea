using CommLayer;
using NetworkLayout;
using CommLayerInterface;
using Utility;
using System.Data;

internal class NodeMemoryLoader : OccupancySensorDevice
{
    /// <summary>
    /// Each feature gets a table and a column named by the same key, holding one byte per read.
    /// </summary>
    internal NodeMemoryLoader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable occupancytable = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        // Adding columns to datatables
        occupancytable.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        // Adding created datatable to Featuredata
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancytable);
        DataTable ecotable = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        // Adding columns to datatables
        ecotable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        // Adding created datatable to Featuredata
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecotable);
    }
    internal void ReadOccupancyMode(NetworkNode node)
    {
        // Cleared before queueing so no stale value is held while the read is pending. The
        // callback adds the new row.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => FetchOccupancyDaylight(node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Read, node);
    }
    internal void ReadEcoLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => FetchEcolevel(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Read, node);
    }
    internal void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // A write queues no callback, so this table stays empty after the write until the next
        // read fills it.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => SetOccupancyMode(occupancyMode, node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Write, node);
    }
    internal void WriteEcoLevel(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => SetEcoLevel(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Write, node);
    }
    private void FetchOccupancyDaylight(NetworkNode node)
    {
        // Reading the occupancy mode from the memory bank
        ReadMemoryBank(FeatureSet.OccupancyDaylight.Bank, FeatureSet.OccupancyDaylight.OccupancyModeAddress, FeatureSet.OccupancyDaylight.OccupancyDaylightSettings, FetchOccupancyCallback, node);
    }
    private void FetchEcolevel(NetworkNode node) 
    { 
        // Reading the eco level from the memory bank
        ReadMemoryBank(FeatureSet.OccupancyDaylight.Bank, FeatureSet.OccupancyDaylight.EcoLevelAddress, FeatureSet.OccupancyDaylight.OccupancyDaylightSettings, FetchOccupancyCallback, node);
    }
    private void SetOccupancyMode(byte occupancyMode, NetworkNode node) 
    { 
        // Unlocking the memory bank 
        UnlockMemoryBank(FeatureSet.OccupancyDaylight.Bank, node);
        // Create the byte array to write
        byte[] dataBytes = new byte[FeatureSet.OccupancyDaylight.OccupancyDaylightSettings];
        // Assigning the occupancy mode to write message
        dataBytes[FeatureSet.OccupancyDaylight.PrimaryData] = occupancyMode;
        // Writing the occupancy mode to memory bank 
        WriteMemoryBank(FeatureSet.OccupancyDaylight.Bank, FeatureSet.OccupancyDaylight.OccupancyModeAddress, dataBytes, node);
        // Locking the memory bank
        LockMemoryBank(FeatureSet.OccupancyDaylight.Bank, node);
    }
    private void SetEcoLevel(byte ecoLevel, NetworkNode node) 
    { 
        // Unlocking the memory bank 
        UnlockMemoryBank(FeatureSet.OccupancyDaylight.Bank, node);
        // Create the byte array to write
        byte[] dataBytes = new byte[FeatureSet.OccupancyDaylight.OccupancyDaylightSettings];
        // Assigning the eco level to write message
        dataBytes[FeatureSet.OccupancyDaylight.PrimaryData] = ecoLevel;
        // Writing the eco level to memory bank 
        WriteMemoryBank(FeatureSet.OccupancyDaylight.Bank, FeatureSet.OccupancyDaylight.EcoLevelAddress, dataBytes, node);
        // Locking the memory bank
        LockMemoryBank(FeatureSet.OccupancyDaylight.Bank, node);
    }
    /// <summary>
    /// Shared by both reads. The reply's address picks the table, and a reply with any other
    /// address adds no row.
    /// </summary>
    private void FetchOccupancyCallback(CommunicationMessage message)
    {
        byte address = message.Addr;
        switch(address)
        {
            case FeatureSet.OccupancyDaylight.OccupancyModeAddress:
                // Only the byte at PrimaryData is kept, as one row in the table's single byte
                // column.
                FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add( message.Data[FeatureSet.OccupancyDaylight.PrimaryData] );
                break;
            case FeatureSet.OccupancyDaylight.EcoLevelAddress:
                FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add( message.Data[FeatureSet.OccupancyDaylight.PrimaryData] );
                break;
        }
    }
}
