/*
 * Keeps the latest occupancy mode and eco level read from a network node, each in its own
 * single-column byte table in the inherited FeatureData. Each public request clears the matching
 * table and hands a delegate to the base QueueAction, along with the feature key, a read or write
 * status and the node. Reads fetch one register from a shared memory bank, and the reply reaches
 * ReceiveCallbacks, which picks the table by register address. Writes unlock the bank, write one
 * value and lock it again.
 */
using System.Data;

using Utility;
using NetworkLayout;
using CommLayerInterface;

internal class OccupancyDaylightReader : OccupancySensorNode
{
    /// <summary>
    /// All addresses, sizes and statuses come from ConstantTable lookups. Both features use this
    /// one bank and differ only by register.
    /// </summary>
    private static ushort MemoryBank => (ushort)ConstantTable.nq(13);
    private static byte OccupancyRegister => (byte)ConstantTable.nq(15);
    private static byte EcoLevelRegister => (byte)ConstantTable.nq(16);
    private static int ValueLength => ConstantTable.nq(0);
    private static int ValueIndex => ConstantTable.nq(2);
    private static ReadWriteStatus ReadStatus => (ReadWriteStatus)ConstantTable.nq(1);
    private static ReadWriteStatus WriteStatus => (ReadWriteStatus)ConstantTable.nq(7);

    internal OccupancyDaylightReader(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table is stored in FeatureData under the same key it is named with. The request
        // methods and ReceiveCallbacks look tables up by these keys.
        DataTable dataTable = new
            DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);

        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, dataTable);

        dataTable.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));

        DataTable ecoLevelTable = new
            DataTable(FeatureSet.OccupancyDaylight.EcoLevel);

        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevelTable);

        ecoLevelTable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
    }

    internal void RequestOccupancyRead(NetworkNode node)
    {
        // Clearing before queuing drops any earlier result, so the table holds only rows from this
        // request.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();

        // The read runs when the queued delegate runs, not during this call.
        QueueAction(() =>
        {
            ReadMode(node);
        }, FeatureSet.OccupancyDaylight.OccupancyMode, 
        ReadStatus, node);
    }

    internal void RequestEcoLevelRead(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();

        QueueAction(() =>
        {
            ReadEcoLevel(node);
        }, FeatureSet.OccupancyDaylight.EcoLevel, 
        ReadStatus, node);
    }

    internal void RequestOccupancyWrite(byte occupancyMode, NetworkNode node)
    {
        // A write also clears the table, and no code shown here adds a row after the write.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();

        QueueAction(() =>
        {
            WriteModeFlags(occupancyMode, node);

        }, FeatureSet.OccupancyDaylight.OccupancyMode,
        WriteStatus, node);
    }

    internal void RequestEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();

        QueueAction(() =>
        {
            WriteEcoLevelFlags(ecoLevel, node);
        }, FeatureSet.OccupancyDaylight.EcoLevel,
        WriteStatus, node);
    }

    private void ReadMode(NetworkNode node)
    {
        // The value does not come back as a return value. ReadMemoryBank is given ReceiveCallbacks
        // to receive the reply.
        ReadMemoryBank(MemoryBank,
               OccupancyRegister,
               (byte)ValueLength,
               ReceiveCallbacks, node);
    }

    private void ReadEcoLevel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank,
              EcoLevelRegister,
               (byte)ValueLength,
               ReceiveCallbacks, node);
    }

    private void WriteModeFlags(byte occupancyMode, NetworkNode node)
    {
        // The write sits between the unlock and lock calls, so the bank is locked again after each
        // write.
        UnlockMemoryBank(MemoryBank, node);

        // The buffer is ValueLength bytes, all zero except the ValueIndex slot, so ValueIndex must
        // be below ValueLength.
        byte[] data = new byte[ValueLength];
        data[ValueIndex] = occupancyMode;

        WriteMemoryBank(MemoryBank,
             OccupancyRegister,
             data,
             node);

        LockMemoryBank(MemoryBank, node);
    }

    private void WriteEcoLevelFlags(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank, node);

        byte[] data = new byte[ValueLength];
        data[ValueIndex] = ecoLevel;

        WriteMemoryBank(MemoryBank,
             EcoLevelRegister,
             data,
             node);

        LockMemoryBank(MemoryBank, node);
    }

    /// <summary>
    /// Both reads share this callback, so the register address decides the table. Replies from any
    /// other address add no row.
    /// </summary>
    private void ReceiveCallbacks(CommunicationMessage message)
    {

        byte addr = message.Addr;

        if (addr == OccupancyRegister)
        {
            // The received byte keeps the same index in the row that it had in the message data.
            object[] row = new object[ValueLength];
            row[ValueIndex] = message.Data[ValueIndex];

            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(row);
        }
        else if (message.Addr == EcoLevelRegister)
        {
            object[] row = new object[ValueLength];
            row[ValueIndex] = message.Data[ValueIndex];

            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(row);
        }
    }
}
