/*
 * Reads and writes two byte-sized settings of a node, an occupancy mode and an eco level, which
 * sit in one memory bank at two different addresses. The constructor registers a one-column byte
 * table for each setting in FeatureData. Each Schedule method empties that table and queues a
 * lambda, so the command is built only when the queued action runs. Reads pass
 * ProcessReceivedMessage as the reply callback, and it uses the reply's address to choose which
 * table gets a new row. Writes place a single memory write between an unlock and a lock of the
 * bank.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class OccupancyEcoDevice : OccupancySensorDevice
{
    /// <summary>
    /// Each table, and its single column, is named by the same FeatureSet constant that keys it in
    /// FeatureData, so the Schedule and Process methods find it by that key.
    /// </summary>
    internal OccupancyEcoDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable occ = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        occ.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occ);
        DataTable Eco = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        Eco.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, Eco);
    }

    #region Read
    internal void ScheduleOccupancyRead(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        // Reads are queued with status nq(1) and writes with nq(7), so the two kinds of request
        // carry different ReadWriteStatus tags.
        QueueAction(() => GetReadCommand(node), FeatureSet.OccupancyDaylight.OccupancyMode, (ReadWriteStatus)ProtocolConstants.nq(1), node);
    }
    internal void ScheduleEcoLevelRead(NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => GetReadCommandForEcoLevel(node), FeatureSet.OccupancyDaylight.EcoLevel, (ReadWriteStatus)ProtocolConstants.nq(1), node);
    }
    #endregion

    #region Write

    internal void ScheduleOccupancyWrite(byte occupancyMode, NetworkNode node)
    {
        // Writes also empty the table, and the write path attaches no reply callback, so a write
        // adds no rows here.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => GetWriteCommand(occupancyMode, node), FeatureSet.OccupancyDaylight.OccupancyMode, (ReadWriteStatus)ProtocolConstants.nq(7), node);
    }
    internal void ScheduleEcoLevelWrite(byte ecoLevel, NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => GetWriteCommandForEcoLevel(ecoLevel, node), FeatureSet.OccupancyDaylight.EcoLevel, (ReadWriteStatus)ProtocolConstants.nq(7), node);
    }
    #endregion

    #region Methods

    private void GetReadCommand(NetworkNode node)
    {
        // Both settings use the same bank and differ only in the address argument, nq(15) or
        // nq(16). ProcessReceivedMessage tells the replies apart by these same values.
        ReadMemoryBank((ushort)ProtocolConstants.nq(13), (byte)ProtocolConstants.nq(15), (byte)ProtocolConstants.nq(0), (message) => ProcessReceivedMessage(message), node);
    }
    private void GetReadCommandForEcoLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.nq(13), (byte)ProtocolConstants.nq(16), (byte)ProtocolConstants.nq(0), (message) => ProcessReceivedMessage(message), node);
    }
    private void GetWriteCommand(byte occupancyMode, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolConstants.nq(13), node);
        // The buffer size and index are the same nq values that ProcessReceivedMessage uses, so
        // the written byte sits where a read reply puts it.
        byte[] data = new byte[ProtocolConstants.nq(0)];
        data[ProtocolConstants.nq(2)] = occupancyMode;
        WriteMemoryBank((ushort)ProtocolConstants.nq(13), (byte)ProtocolConstants.nq(15), data, node);
        LockMemoryBank((ushort)ProtocolConstants.nq(13), node);
    }
    private void GetWriteCommandForEcoLevel(byte ecoLevel, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolConstants.nq(13), node);
        byte[] data = new byte[ProtocolConstants.nq(0)];
        data[ProtocolConstants.nq(2)] = ecoLevel;
        WriteMemoryBank((ushort)ProtocolConstants.nq(13), (byte)ProtocolConstants.nq(16), data, node);
        LockMemoryBank((ushort)ProtocolConstants.nq(13), node);
    }
    #endregion

    #region Process

    private void ProcessReceivedMessage(CommunicationMessage message)
    {
        byte Address = message.Addr;

        // A reply whose address matches neither setting is dropped, and neither table changes.
        if (Address == ProtocolConstants.nq(15))
        {
            object[] values = new object[ProtocolConstants.nq(0)];
            // Each reply appends one row rather than replacing one. The table was emptied when the
            // read was scheduled, so it holds only replies that arrived after that.
            values[ProtocolConstants.nq(2)] = message.Data[ProtocolConstants.nq(2)];
            FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(values);
        }
        else if (message.Addr == ProtocolConstants.nq(16))
        {
            object[] values = new object[ProtocolConstants.nq(0)];
            values[ProtocolConstants.nq(2)] = message.Data[ProtocolConstants.nq(2)];
            FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(values);
        }
    }
    #endregion
}
