/*
 * Reads and writes two one-byte settings, occupancy mode and eco level, in a node's memory bank,
 * keeping each in its own single-column byte table in FeatureData. Each queue method clears that
 * setting's table and hands a read or write action to QueueAction. A read asks for one byte and
 * passes the reply to ReceiveMemoryBankData, which chooses the table by the reply's address. A
 * write places one byte between an unlock and a lock of the same bank.
 */
using System;
using System.Data;

using CommLayerInterface;

using NetworkLayout;

internal class OccupancyDaylightDevice : OccupancySensor
{

    internal OccupancyDaylightDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // The table name, its column name and its FeatureData key are all the same feature string,
        // which is how the queue methods and the receive handler find it.
        var occupancyModeTable = new DataTable(Utility.FeatureSet.OccupancyDaylight.OccupancyMode);
        var ecoLevelTable = new DataTable(Utility.FeatureSet.OccupancyDaylight.EcoLevel);

        occupancyModeTable.Columns.Add(Utility.FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(Utility.FeatureSet.OccupancyDaylight.OccupancyMode, occupancyModeTable);
        ecoLevelTable.Columns.Add(Utility.FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(Utility.FeatureSet.OccupancyDaylight.EcoLevel, ecoLevelTable);
    }

    #region "Device Functions"

    internal void QueueOccupancyRead(NetworkNode node)
    {
        // Clearing first keeps a value from an earlier read from sitting beside the new reply.
        FeatureData[Utility.FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => GetOccupancyMode(node), Utility.FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Read, node);
    }

    internal void QueueEcoLevelRead(NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => GetEcoLevel(node), Utility.FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Read, node);
    }

    internal void QueueOccupancyWrite(byte occupancyMode, NetworkNode node)
    {
        // Writes clear the table too, and nothing here adds the written byte, so the table stays
        // empty until a later read.
        FeatureData[Utility.FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => SetOccupancyMode(occupancyMode, node), Utility.FeatureSet.OccupancyDaylight.OccupancyMode, ReadWriteStatus.Write, node);
    }

    internal void QueueEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => SetEcoLevel(ecoLevel, node), Utility.FeatureSet.OccupancyDaylight.EcoLevel, ReadWriteStatus.Write, node);
    }

    private void GetOccupancyMode(NetworkNode node)
    {
        // The length argument is 1, so the reply carries a single byte at the offset looked up for
        // 15.
        ReadMemoryBank((ushort)ConstantLookup.GetValue(13), (byte)ConstantLookup.GetValue(15), (byte)1, ReceiveMemoryBankData, node);
    }

    private void GetEcoLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.GetValue(13), (byte)ConstantLookup.GetValue(16), (byte)1, ReceiveMemoryBankData, node);
    }

    #endregion

    #region "Set Methods"

    private void SetOccupancyMode(byte occupancyMode, NetworkNode node)
    {
        // The write sits between an unlock and a lock of the bank looked up for 13.
        UnlockMemoryBank((ushort)ConstantLookup.GetValue(13), node);
        WriteMemoryBank((ushort)ConstantLookup.GetValue(13), (byte)ConstantLookup.GetValue(15), new byte[] { occupancyMode }, node);
        LockMemoryBank((ushort)ConstantLookup.GetValue(13), node);
    }

    private void SetEcoLevel(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.GetValue(13), node);
        WriteMemoryBank((ushort)ConstantLookup.GetValue(13), (byte)ConstantLookup.GetValue(16), new byte[] { ecoLevel }, node);
        LockMemoryBank((ushort)ConstantLookup.GetValue(13), node);
    }

    private void ReceiveMemoryBankData(CommunicationMessage message)
    {
        // The reply's address picks the table: 15 goes to occupancy mode, 16 to eco level, and any
        // other address adds nothing. Only Data[0] is stored, matching the one-byte reads.
        if (message.Addr == ConstantLookup.GetValue(15))
        {
            FeatureData[Utility.FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(new Object[] { message.Data[0] });
        }

        else if (message.Addr == ConstantLookup.GetValue(16))
        {
            FeatureData[Utility.FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(new Object[] { message.Data[0] });
        }
    }

    #endregion

}
