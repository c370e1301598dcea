using System;
using System.Data;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;


/// <summary>
/// Keeps the latest power reading of a node in the ActualPowerConsumption table, which holds one
/// row per reply received since the last queued read.
/// </summary>
internal class PowerConsumptionReader : PowerMeterBase
{
    public PowerConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable actualPowerConsumption = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
        actualPowerConsumption.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(UInt64));

        this.FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerConsumption);
    }

    #region Request/Response Commands

    /// <summary>
    /// Request actual power consumption command
    /// </summary>
    /// <param name="node">The addrees of the node to read actual power consumption from</param>
    internal void QueuePowerRead(NetworkNode node)
    {
        // Emptied before queuing, so while the request is pending no stale value can be read; the
        // table stays empty until a reply arrives.
        this.FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        this.QueueAction(() => RequestPowerReading(node),
                         FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.SharedFixed, node);
    }

    /// <summary>
    /// Request actual power consumption method
    /// </summary>
    /// <param name="node">The address of the node to read actual power consumption from</param>
    protected virtual void RequestPowerReading(NetworkNode node)
    {
        this.ReadMemoryBank(0xba1, 0x3b, 0x2, OnPowerMessageReceived, node);
    }

    /// <summary>
    /// Actual power consumption response
    /// </summary>
    /// <param name="message">Message received from the network with the actual power consumption</param>
    protected virtual void OnPowerMessageReceived(CommunicationMessage message)
    {
        // The first byte is the high byte, e.g. 0x01, 0x2C gives 300.
        int actualPowerConsumption = (message.Data[0] << 8) | message.Data[1];
        AddPowerSample(actualPowerConsumption);
    }

    /// <summary>
    /// Actual power consumed response method
    /// </summary>
    /// <param name="actualPowerConsumption">The actual power consumed</param>
    protected void AddPowerSample(int actualPowerConsumption)
    {
        // The int is converted to the column's UInt64 type when the row is added.
        this.FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }

    #endregion
}
