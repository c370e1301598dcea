using System;
using System.Data;

using CommLayer;
using CommLayerInterface;

using Utility;

/// <summary>
/// Feature definition for Occupancy mode
/// </summary>
internal class OccupancyDaylightDevice : OccupancySensorSettings
{
    /// <summary>
    /// Constructor for the feature
    /// </summary>
    /// <param name="commManager">Handler to the communication serial port object</param>
    internal OccupancyDaylightDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its single byte column share the setting's name, and each completed read
        // adds one row.
        DataTable occupancyDataTable = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        {
            // Add table columns
            occupancyDataTable.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        }

        FeatureData.Add(FeatureSet.OccupancyDaylight.OccupancyMode, occupancyDataTable);

        DataTable ecoLevelDataTable = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        {
            // Add table columns
            ecoLevelDataTable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        }

        FeatureData.Add(FeatureSet.OccupancyDaylight.EcoLevel, ecoLevelDataTable);
    }

    internal void QueueOccupancyRead(NetworkLayout.NetworkNode node)
    {
        // Clearing before queuing leaves the table holding only the result of this request.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => ReadMemoryBankOccupancy(node),
            FeatureSet.OccupancyDaylight.OccupancyMode,
            (ReadWriteStatus)Constants.Messages.SingleMessage,
            node);
    }

    internal void QueueEcoLevelRead(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => ReadMemoryBankDaylight(node),
            FeatureSet.OccupancyDaylight.EcoLevel,
            (ReadWriteStatus)Constants.Messages.SingleMessage,
            node);
    }

    /// <summary>
    /// Method to queue a command writing the occupancy mode to the node
    /// </summary>
    /// <param name="occupancyMode">Occupancy mode to write</param>
    /// <param name="node">Network node identifier</param>
    internal void QueueOccupancyWrite(byte occupancyMode, NetworkLayout.NetworkNode node)
    {
        // A write clears the stored read result too, so stale values are not shown after the
        // device changes.
        FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Clear();
        QueueAction(() => WriteOccupancyModeMemoryBank(occupancyMode, node),
            FeatureSet.OccupancyDaylight.OccupancyMode,
            (ReadWriteStatus)Constants.Messages.WriteMemoryMessages,
            node);
    }

    /// <summary>
    /// Method to queue a command writing the eco level to the node
    /// </summary>
    /// <param name="ecoLevel">Eco level to write</param>
    /// <param name="node">Network node identifier</param>
    internal void QueueEcoLevelWrite(byte ecoLevel, NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Clear();
        QueueAction(() => WriteEcoLevelMemoryBank(ecoLevel, node),
            FeatureSet.OccupancyDaylight.EcoLevel,
            (ReadWriteStatus)Constants.Messages.WriteMemoryMessages,
            node);
    }

    private void ReadMemoryBankOccupancy(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.OccupancySchedule.Bank, (byte)Constants.OccupancySchedule.MemoryBase, (byte)Constants.OccupancySchedule.ConfigDataLength,
            new Action<CommunicationMessage>(OccupancyModeMemoryBankComplete), node);
    }

    private void ReadMemoryBankDaylight(NetworkLayout.NetworkNode node)
    {
        // The eco level is read from the occupancy bank at its own base address. It returns to the
        // shared callback, which routes it by that address.
        ReadMemoryBank((ushort)Constants.OccupancySchedule.Bank, (byte)Constants.Daylight.MemoryBase, (byte)Constants.OccupancySchedule.ConfigDataLength,
          new Action<CommunicationMessage>(OccupancyModeMemoryBankComplete), node);
    }

    private void WriteOccupancyModeMemoryBank(byte occupancyMode, NetworkLayout.NetworkNode node)
    {
        // The bank is unlocked before the write and locked again after it. Keep this order so the
        // write lands while the bank is open and the bank does not stay unlocked.
        UnlockMemoryBank((ushort)Constants.OccupancySchedule.Bank, node);
        WriteMemoryBank((ushort)Constants.OccupancySchedule.Bank, (byte)Constants.OccupancySchedule.MemoryBase, new byte[] { occupancyMode }, node);
        LockMemoryBank((ushort)Constants.OccupancySchedule.Bank, node);
    }

    private void WriteEcoLevelMemoryBank(byte ecoLevel, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)Constants.OccupancySchedule.Bank, node);
        // The eco level lives in the same bank as the occupancy mode, one byte at the daylight
        // base.
        WriteMemoryBank((ushort)Constants.OccupancySchedule.Bank, (byte)Constants.Daylight.MemoryBase, new byte[] { ecoLevel }, node);
        LockMemoryBank((ushort)Constants.OccupancySchedule.Bank, node);
    }

    /// <summary>
    /// Method to parse the response from the node and store it in the feature data
    /// </summary>
    /// <param name="message">Complete decoded SAP message without SLIP characters</param>
    private void OccupancyModeMemoryBankComplete(CommunicationMessage message)
    {
        // Both reads use this callback, so the reply address decides which table gets the value. A
        // reply from any other address is dropped without a row.
        switch (message.Addr)
        {
            case (byte)Constants.OccupancySchedule.MemoryBase:
                // The setting byte is taken at the ConfigMemBase offset of the reply data, not
                // always at index zero.
                FeatureData[FeatureSet.OccupancyDaylight.OccupancyMode].Rows.Add(new Object[] { message.Data[(byte)Constants.MemoryBank.ConfigMemBase] });
                break;
            case (byte)Constants.Daylight.MemoryBase:
                FeatureData[FeatureSet.OccupancyDaylight.EcoLevel].Rows.Add(new Object[] { message.Data[(byte)Constants.MemoryBank.ConfigMemBase] });
                break;
        }
    }
}
