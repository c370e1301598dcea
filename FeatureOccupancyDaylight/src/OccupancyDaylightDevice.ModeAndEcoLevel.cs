/*
 * Reads and writes two one-byte settings on a network node, an occupancy mode and an eco level,
 * stored at offsets 0x09 and 0x0d of memory bank 0x420. Each Queue method clears that setting's
 * table and passes a closure to QueueAction, tagged with the feature name, read or write status
 * and node. Reads use one shared callback that sends the returned byte to the right table by
 * address. Writes unlock the bank, write one byte, then lock it again.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using System.Collections.Concurrent;
using static Utility.FeatureSet;

internal class OccupancyDaylightDevice : OccupancySensor
{
    internal OccupancyDaylightDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table has a single byte column named after its feature and is registered in
        // FeatureData under that name, the key the Queue methods and the read callback use.
        DataTable ecoLevelTable = new DataTable(OccupancyDaylight.EcoLevel);
        DataTable occupancyModeTable = new DataTable(OccupancyDaylight.OccupancyMode);
        occupancyModeTable.Columns.Add(OccupancyDaylight.OccupancyMode, typeof(byte));
        ecoLevelTable.Columns.Add(OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(OccupancyDaylight.OccupancyMode, occupancyModeTable);
        FeatureData.Add(OccupancyDaylight.EcoLevel, ecoLevelTable);
    }

    internal void QueueOccupancyRead(NetworkNode node)
    {
        // Clearing before queuing means the table holds no earlier value, and a row appears only
        // once the read callback runs.
        FeatureData[OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => ReadCurrentOccupancyMode(node), OccupancyDaylight.OccupancyMode, ReadWriteStatus.Read, node);
    }

    internal void QueueEcoLevelRead(NetworkNode node)
    {
        FeatureData[OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => ReadCurrentEcoLevel(node), OccupancyDaylight.EcoLevel, ReadWriteStatus.Read, node);
    }

    internal void QueueOccupancyWrite(byte occupancyMode, NetworkNode node)
    {
        FeatureData[OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => SetOccupancyMode(occupancyMode, node), OccupancyDaylight.OccupancyMode, ReadWriteStatus.Write, node);
    }

    internal void QueueEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => SetEcoLevel(ecoLevel, node), OccupancyDaylight.EcoLevel, ReadWriteStatus.Write, node);
    }

    private void ReadCurrentOccupancyMode(NetworkNode node)
    {          
        ReadMemoryBank(0x420, 0x09, 1, ProcessOccupancyModeRead, node);            
    }

    private void ReadCurrentEcoLevel(NetworkNode node)
    {
        // Shares the occupancy callback, which tells the two replies apart by message address.
        ReadMemoryBank(0x420, 0x0d, 1, ProcessOccupancyModeRead, node); 
    }

    private void SetOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The single-byte write is placed between unlocking and relocking the same bank, in that
        // order.
        UnlockMemoryBank(0x420, node);
        WriteMemoryBank(0x420, 0x09, new byte[] { occupancyMode }, node);
        LockMemoryBank(0x420, node);
    }

    private void SetEcoLevel(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank(0x420, node);
        WriteMemoryBank(0x420, 0x0d, new byte[] { ecoLevel }, node);
        LockMemoryBank(0x420, node);
    }

    private void ProcessOccupancyModeRead(CommunicationMessage message)
    {
        switch (message.Addr)
        {
            case 0x09:
                FeatureData[OccupancyDaylight.OccupancyMode].Rows.Add(new object[1] {message.Data[0]});
                break;
            // 13 equals 0x0d, the eco level offset; replies at any other address are ignored, and
            // only the first data byte is stored.
            case 13:
                FeatureData[OccupancyDaylight.EcoLevel].Rows.Add(new object[1] { message.Data[0] });
                break;
        }
    }
}
