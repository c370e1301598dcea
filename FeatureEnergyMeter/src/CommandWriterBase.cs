/*
 * Keeps the latest actual power consumption reading for a node in a one-column table. A queued
 * read fetches the value from the energy meter memory bank, and the reply handler decodes two
 * bytes and appends the result as a row.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using Utility;
using DeviceLayerInterface;
using NetworkLayout;

internal class CommandWriterBase : EnergyCounterReader
{
    public CommandWriterBase(ICommunicationManager commManager) : base(commManager)
    {
        DataTable ActualPowerConsumptionTable = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);

        ActualPowerConsumptionTable.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));

        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, ActualPowerConsumptionTable);


    }

    internal void QueuePowerConsumptionRead(NetworkNode node)
    {
        // Emptying the rows first leaves the table holding only the reply to this request once the
        // queued read completes.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        QueueAction(() => { ReadPowerConsumption(node); }, FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.Done, node); 
    }

    protected virtual void ReadPowerConsumption(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(MemoryBank.EnergyMeter), Convert.ToByte(EnergyMeter.ActualPowerConsumption), Convert.ToByte(EnergyMeterBankSize.ActualPowerConsumption), OnPowerConsumptionRead, node);
    }

    protected virtual void OnPowerConsumptionRead(CommunicationMessage message)
    {
        // The first byte is the high byte, so 0x01 then 0x2C gives 300, and the result always
        // falls between 0 and 65535.
        int actualPowerConsumption = (message.Data[0] << 0x08) | message.Data[1];

        StorePowerConsumption(actualPowerConsumption);
    }
  
    protected void StorePowerConsumption(int actualPowerConsumption)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
   
}
