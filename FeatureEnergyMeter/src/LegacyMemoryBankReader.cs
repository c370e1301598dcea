/*
 * Reads an actual power value from a node's memory bank into a single-column UInt64 table
 * registered in FeatureData. A request clears the table and queues the read, and the reply handler
 * combines two bytes into one value that is added as a row.
 */
using System;
using System.Data;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

/// <summary>
/// Reads the Actual Power consumption
/// </summary>
internal class LegacyMemoryBankReader : EnergyCounterReader
{
    /// <summary>
    /// LegacyMemoryBankReader constructor
    /// </summary>
    public LegacyMemoryBankReader(ICommunicationManager commManager) : base(commManager)
    {

        var dataTable = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);


        dataTable.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));

        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption,dataTable);
    }

    internal void RequestActualPowerConsumption(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        QueueAction(() => ReadActualPowerConsumption(node), 
              FeatureSet.EnergyMeter.ActualPowerConsumption, (ReadWriteStatus)ConstantPool.pp(5), node);

    }

    /// <summary>
    /// ReadActualPowerConsumption for Actual Power
    /// </summary>
    protected virtual void ReadActualPowerConsumption(NetworkNode node)
    {
         // Uses the same first memory bank argument as the unit reads in EnergyConsumptionReader;
         // the handler consumes only the first two bytes of the reply.
         ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(14), (byte)ConstantPool.pp(5), OnActualPowerConsumptionReceived, node);
    }

    /// <summary>
    /// OnActualPowerConsumptionReceived for Actual Power
    /// </summary>
    protected virtual void OnActualPowerConsumptionReceived(CommunicationMessage message)
    {
        // The first byte is shifted left and OR'ed with the second, so the first byte forms the
        // more significant part of the value.
        int actualPowerConsumption = message.Data[0] << ConstantPool.pp(9) | message.Data[1];

        AddPowerConsumptionRow(actualPowerConsumption);
    }

    /// <summary>
    /// Adds a row with the ActualPowerConsumption value
    /// </summary>
    protected void AddPowerConsumptionRow(int actualPowerConsumption)
    {
        // The int is stored in a UInt64 column; DataTable converts it to the column type when the
        // row is added.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(
            new object[]
                {
                    actualPowerConsumption
                }); 
    }
}
