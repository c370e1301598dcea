/*
 * Reads an actual power consumption value from a node's memory bank and stores it as rows of a
 * one-column table in FeatureData, keyed by the feature name. ReadActualPowerConsumption empties
 * that table and queues RequestActualPowerConsumption. The reply reaches
 * ActualPowerConsumptionReceived, which decodes the bytes and appends a row through
 * AddActualPowerConsumptionRow.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using Utility;

internal class MemoryBankDeviceBase : FeatureDeviceBase
{
    public MemoryBankDeviceBase(ICommunicationManager commManager) : base(commManager)
    {
        #region EnergyMeter.ActualPowerConsumption
        {
            System.Data.DataTable dataTable = new System.Data.DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
            dataTable.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));
            FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, dataTable);
        }
        #endregion
    }

    internal void ReadActualPowerConsumption(NetworkNode node)
    {
        // Clearing first keeps rows from an earlier read from mixing with the new result.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        // The request is passed as a delegate, so this method queues the memory bank read instead
        // of sending it itself.
        QueueAction(() => RequestActualPowerConsumption(node), FeatureSet.EnergyMeter.ActualPowerConsumption, (ReadWriteStatus)ProtocolConstants.pp(5), node);
    }

    protected virtual void RequestActualPowerConsumption(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolConstants.pp(6), (byte)ProtocolConstants.pp(14), (byte)ProtocolConstants.pp(5), ActualPowerConsumptionReceived, node);
    }

    protected virtual void ActualPowerConsumptionReceived(CommunicationMessage message)
    {
        // Big-endian: Data[0] is the high byte, so 0x01 then 0x2C gives 300. Only two bytes are
        // used, so the value stays within 0 to 65535 before it goes into the UInt64 column.
        int actualPower = (message.Data[0] << 8) | (message.Data[1]);
        AddActualPowerConsumptionRow(actualPower);
    }

    protected void AddActualPowerConsumptionRow(int actualPowerConsumption)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
}
