/*
 * Reads two signed one-byte unit settings from a node's memory bank and stores each in its own
 * single-column table inside the inherited FeatureData collection. Each Request method clears its
 * table and then queues the matching Read method through QueueAction with a status taken from the
 * constant pool. When the queued read runs, ReadMemoryBank hands the reply to the matching
 * On...Received handler, which converts the first byte to sbyte and appends it as a row. The two
 * paths differ only in their table key and in the second memory bank argument.
 */
using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

/// <summary>
/// Reads the Unit of Energy Consumed
/// </summary>
internal class EnergyConsumptionReader : BackupEnergyCounterReader
{
    /// <summary>
    /// EnergyConsumptionReader constructor
    /// </summary>
    public EnergyConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {

        var dataTable = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        var dataTable1 = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);


        // The column is typed SByte to match the handler, which reinterprets the raw reply byte as
        // signed before adding the row.
        dataTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));
        dataTable1.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));

        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed,dataTable);
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal,dataTable1);
    }

    internal void RequestUnitOfEnergyConsumed(NetworkNode node)
    {
        // Clearing before queuing drops rows left by earlier reads, so the row added by this
        // request's callback is not mixed with stale values.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        QueueAction(() => ReadUnitOfEnergyConsumed(node), 
              FeatureSet.EnergyMeter.UnitOfEnergyConsumed, (ReadWriteStatus)ConstantPool.pp(5), node);

    }

    /// <summary>
    /// ReadUnitOfEnergyConsumed for Unit of Energy Consumed
    /// </summary>
    protected virtual void ReadUnitOfEnergyConsumed(NetworkNode node)
    {
         // Shares its first and third memory bank arguments with ReadUnitOfEnergyConsumedTotal;
         // only the second argument differs between the two reads.
         ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(15), (byte)ConstantPool.pp(1), OnUnitOfEnergyConsumedReceived, node);
    }

    internal void RequestUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        QueueAction(() => ReadUnitOfEnergyConsumedTotal(node), 
              FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, (ReadWriteStatus)ConstantPool.pp(5), node);

    }

    /// <summary>
    /// ReadUnitOfEnergyConsumedTotal for Unit of Energy Consumed
    /// </summary>
    protected virtual void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
    {
         ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(16), (byte)ConstantPool.pp(1), OnUnitOfEnergyConsumedTotalReceived, node);
    }

    /// <summary>
    /// OnUnitOfEnergyConsumedReceived for Unit of Energy Consumed
    /// </summary>
    protected virtual void OnUnitOfEnergyConsumedReceived(CommunicationMessage message)
    {
        // Only the first reply byte is used, and the cast reinterprets it as signed, so a raw 0xFF
        // becomes -1 while 0x02 stays 2.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];

        AddUnitOfEnergyConsumedRow(unitOfEnergyConsumed);
    }

    /// <summary>
    /// OnUnitOfEnergyConsumedTotalReceived for Unit of Energy Consumed
    /// </summary>
    protected virtual void OnUnitOfEnergyConsumedTotalReceived(CommunicationMessage message)
    {
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];

        AddUnitOfEnergyConsumedTotalRow(unitOfEnergyConsumedTotal);
    }

    /// <summary>
    /// Adds a row with the UnitOfEnergyConsumed value
    /// </summary>
    protected void AddUnitOfEnergyConsumedRow(sbyte unitOfEnergyConsumed)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(
            new object[]
                {
                    unitOfEnergyConsumed
                }); 
    }

    /// <summary>
    /// Adds a row with the UnitOfEnergyConsumedTotal value
    /// </summary>
    protected void AddUnitOfEnergyConsumedTotalRow(sbyte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(
            new object[]
                {
                    unitOfEnergyConsumedTotal
                }); 
    }
}
