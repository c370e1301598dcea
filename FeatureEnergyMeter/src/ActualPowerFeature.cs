using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class ActualPowerFeature : EnergyCounterReader
{
    public ActualPowerFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table, its column and the FeatureData key share one name, which QueueActualPowerRead
        // and AddActualPowerRow look up.
        DataTable actualPowerConsumptionTable = new DataTable(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption);

        actualPowerConsumptionTable.Columns.Add(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));

        FeatureData.Add(Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerConsumptionTable);
    }

    /// <summary>
    /// Clears the Actual Power Consumption data and queues a read of it from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    internal void QueueActualPowerRead(NetworkNode node)
    {
        // Clearing before queueing means the table holds only the row added when this read's
        // response is handled.
        FeatureData[Utility.FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        QueueAction(() => ReadActualPowerBank(node), Utility.FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.ACTION_COMPLETED, node);
    }

    /// <summary>
    /// Reads Actual Power Consumption from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    protected virtual void ReadActualPowerBank(NetworkNode node)
    {
        ReadMemoryBank(0x001, 0x07, 0x02, OnActualPowerRead, node);
    }

    /// <summary>
    /// Parses the response to a read Actual Power Consumption operation and adds it to the feature's data.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void OnActualPowerRead(CommunicationMessage message)
    {
        // Two bytes, most significant first: Data 0x01, 0x2C gives 300. The result is always
        // 0..65535 and never negative.
        int actualPowerConsumption = (message.Data[0] << 8) | message.Data[1];

        AddActualPowerRow(actualPowerConsumption);
    }

    /// <summary>
    /// Adds Actual Power Consumption data to the feature's data.
    /// </summary>
    /// <param name="actualPowerConsumption"></param>
    protected void AddActualPowerRow(int actualPowerConsumption)
    {
        FeatureData[Utility.FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
}
