/*
 * Reads and writes two one-byte settings, occupancy mode and eco level, on a network node through
 * one memory bank at two different starting bytes. Each Queue method clears the matching feature
 * table, then hands a read or write closure to the base class queue along with a read/write
 * status. Reads pass ReceivedData as the callback, which files each reply into the table whose
 * starting byte equals the message address. Writes place the byte between an unlock and a lock of
 * the bank.
 */
using CommLayerInterface;
using NetworkLayout;
using Utility;
using static Sar.MemoryBankCommandDefinitions;

internal class OccupancyDaylightDevice : OccupancySensor
{
    internal OccupancyDaylightDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table is keyed in FeatureData by its feature name and has one byte column of the
        // same name; ReceivedData appends rows to them.
        var ecoLevelDataTable = new System.Data.DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        ecoLevelDataTable.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, ecoLevelDataTable);

        var occupancyModelDataTable = new System.Data.DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        occupancyModelDataTable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, occupancyModelDataTable);
    }

    internal void QueueOccupancyModeRead(NetworkNode node)
    {
        // Clearing before queuing keeps rows from an earlier read or write out of the table, so it
        // only fills from replies to this request.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => ReadOccupancyMode(node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.ReadWriteMultiFrameResponse, node);
    }

    internal void QueueEcoLevelRead(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => ReadEcoLevel(node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.ReadWriteMultiFrameResponse, node);
    }

    internal void QueueOccupancyModeWrite(byte occupancyMode, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        // The table is cleared on a write too, and the write is queued as a single frame with no
        // response, so nothing refills it.
        QueueAction(() => WriteOccupancyMode(occupancyMode, node), FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.WriteSingleFrameNoResponse, node);
    }

    internal void QueueEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => WriteEcoLevel(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.WriteSingleFrameNoResponse, node);
    }

    private void ReadOccupancyMode(NetworkNode node)
    {
        ReadMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, startingByte: (byte)EnumMemoryBankStartingByte.OccupancyDaylightMemoryBank,
            totalBytes: sizeof(byte), processResult: ReceivedData, node: node);
    }

    private void ReadEcoLevel(NetworkNode node)
    {
        // This uses the same bank as the occupancy mode read; only the starting byte differs, and
        // ReceivedData relies on that byte to tell the two replies apart.
        ReadMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, startingByte: (byte)EnumMemoryBankStartingByte.EcoMemoryBank,
            totalBytes: sizeof(byte), processResult: ReceivedData, node: node);
    }

    private void WriteOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The steps run as unlock, write, lock, so the bank is left locked again after the byte is
        // written.
        UnlockMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, node: node);
        // The payload is one byte long, with the value at the First offset.
        var messageBytes = new byte[sizeof(byte)];
        messageBytes[(byte)EnumMemoryBankOffsets.First] = occupancyMode;
        WriteMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, startingByte: (byte)EnumMemoryBankStartingByte.OccupancyDaylightMemoryBank, dataBytes: messageBytes, node: node);
        LockMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, node: node);
    }

    private void WriteEcoLevel(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, node: node);
        var messageBytes = new byte[sizeof(byte)];
        messageBytes[(byte)EnumMemoryBankOffsets.First] = ecoLevel;
        WriteMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, startingByte: (byte)EnumMemoryBankStartingByte.EcoMemoryBank, dataBytes: messageBytes, node: node);
        LockMemoryBank(memoryBank: (ushort)EnumOccupancyDaylightMemoryBanks.OccupancyModeLevel, node: node);
    }

    private void ReceivedData(CommunicationMessage message)
    {
        var address = message.Addr;
        // The message address is matched against the two starting bytes; a reply that matches
        // neither is dropped and adds no row.
        if (address == (byte)EnumMemoryBankStartingByte.OccupancyDaylightMemoryBank)
        {
            var dataRows = FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows;
            // Only the byte at the First offset is kept, one row per reply, so repeated replies
            // before the next clear add more rows.
            dataRows.Add(new object[] { message.Data[(byte)EnumMemoryBankOffsets.First] });
        }
        else if (message.Addr == (byte)EnumMemoryBankStartingByte.EcoMemoryBank)
        {
            var dataRows = FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows;
            dataRows.Add(new object[] { message.Data[(byte)EnumMemoryBankOffsets.First] });
        }
    }
}
