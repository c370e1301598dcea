/*
 * Reads a meter's actual power consumption from a node's memory bank and stores it as a
 * single-column row in a feature table. A request first clears the table's old rows and then
 * queues a read. The read's response callback decodes two data elements and adds the result as a
 * row. The virtual read and decode steps let a subclass change the transport or the decoding.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureLayer;
using NetworkLayout;
using Utility;

class ActualPowerConsumptionFeed : MeterDeviceBase
{
    public ActualPowerConsumptionFeed(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its one column share the feature key, so later lookups in FeatureData and
        // Rows.Add both go through that key.
        DataTable actualPowerConsumption = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);

        actualPowerConsumption.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));

        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerConsumption);
    }

    internal void RequestActualPowerConsumption(NetworkNode node)
    {
        // clearing old data
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        // The clear runs at once, but the read only runs when the queue reaches it, so the table
        // stays empty until the response is added.
        QueueAction(() => RequestActualPowerRead(node), FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.Read, node);
    }

    protected virtual void RequestActualPowerRead(NetworkNode node)
    {
        ReadMemoryBank(BankNumber.Bank1, Address.MB9_ActualPowerConsumption_Address, Length.MB9_ActualPowerConsumption_Length, 
                    ReceiveActualPowerConsumptionResponse, node);
    }

    protected virtual void ReceiveActualPowerConsumptionResponse(CommunicationMessage message)
    {
        // Data[0] is the high part, shifted left by Shift.Byte and OR'd with Data[1], so two
        // elements form one value.
        int actualPowerConsumption = ((message.Data[0] << Shift.Byte) | (message.Data[1]));

        AddActualPowerConsumptionRow(actualPowerConsumption);
    }

    protected void AddActualPowerConsumptionRow(int actualPowerConsumption)
    {
        // The int is added to a UInt64 column, and DataTable converts it on insert.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }

}
