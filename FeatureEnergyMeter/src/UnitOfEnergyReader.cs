/*
 * Reads two signed one-byte settings of a node, the unit of energy consumed and the unit of the
 * total, each into its own table in FeatureData. Each public read call empties its table and
 * queues a memory bank read for its own command. When the device answers, the matching handler
 * takes the first data byte as a signed value and adds it as a row. The two paths share only the
 * FeatureData dictionary and the queue in the base class, and each handler writes only to its own
 * table.
 */
using System.Data;
using NetworkLayout;

using Utility;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

internal class UnitOfEnergyReader : EnergyMeterReader
{
    /// <summary>
    /// Both tables are created here with a single sbyte column and keyed by their FeatureSet name;
    /// the read methods and the row helpers index FeatureData with these same keys.
    /// </summary>
    public UnitOfEnergyReader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable actualPowerConsumptionDataTable = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        actualPowerConsumptionDataTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, actualPowerConsumptionDataTable);

        DataTable actualPowerConsumptionTotalDataTable = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
        actualPowerConsumptionTotalDataTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, actualPowerConsumptionTotalDataTable);
    }

    #region Feature Properties
    /// <summary>
    /// Clearing before queueing means the table holds only the value from this read once the
    /// response arrives.
    /// </summary>
    internal void ReadUnitOfEnergyConsumed(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        QueueAction(() => ReadUnitOfEnergyBank(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.Read, node);
    }

    internal void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        QueueAction(() => ReadUnitOfEnergyTotalBank(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.Read, node);
    }
    #endregion

    #region Queue Actions

    /// <summary>
    /// Passes the literal 1 in the position where the power reader passes a named FeatureCommand
    /// constant.
    /// </summary>
    protected virtual void ReadUnitOfEnergyBank(NetworkNode node)
    {
        ReadMemoryBank(FeatureCommand.EnergyMeter.GlobalCommandType, FeatureCommand.EnergyMeter.UnitOfEnergyConsumedCommand, 1, HandleUnitOfEnergyMessage, node);
    }

    protected virtual void ReadUnitOfEnergyTotalBank(NetworkNode node)
    {
        ReadMemoryBank(FeatureCommand.EnergyMeter.GlobalCommandType, FeatureCommand.EnergyMeter.UnitOfEnergyConsumedTotalCommand, 1, HandleUnitOfEnergyTotalMessage, node);
    }

    #endregion

    #region DeviceResponse Actions

    /// <summary>
    /// The first data byte is taken as signed, so 0x02 stays 2 and 0xFE becomes -2.
    /// </summary>
    protected virtual void HandleUnitOfEnergyMessage(CommunicationMessage message)
    {
        sbyte data = (sbyte)message.Data[0];
        AddUnitOfEnergyRow(data);
    }
    
    /// <summary>
    /// Same decoding as HandleUnitOfEnergyMessage, but the row goes to the total table.
    /// </summary>
    protected virtual void HandleUnitOfEnergyTotalMessage(CommunicationMessage message)
    {
        sbyte data = (sbyte)message.Data[0];
        AddUnitOfEnergyTotalRow(data);
    }

    #endregion

    #region Local Methods

    protected void AddUnitOfEnergyRow(sbyte unitOfEnergyConsumed)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    protected void AddUnitOfEnergyTotalRow(sbyte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }

    #endregion
}
