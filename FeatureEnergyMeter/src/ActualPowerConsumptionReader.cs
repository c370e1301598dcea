using System.Data;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;


/// <summary>
/// Keeps the latest power reading in a one-column table keyed by the feature name.
/// </summary>
internal class ActualPowerConsumptionReader : EnergyMeterBase
{
    public ActualPowerConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        // Create data storage for ActualPowerConsumption
        DataTable dt = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);

        // Create columns for the table
        dt.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));

        // Add table to data
        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, dt);
    }

    /// <summary>
    /// Rows are cleared before the read is queued, so the table stays empty until this request's
    /// callback adds the new value.
    /// </summary>
    internal void RequestActualPowerConsumption(NetworkNode node)
    {
        // Clear out the list (getting new data)
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        // Queue the action
        QueueAction(() => ReadActualPowerConsumption(node), FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadActualPowerConsumption(NetworkNode node)
    {
        // Read the actual power consumption
        ReadMemoryBank(Constants.MEMORY_BANK_ONE, ReadWriteConstants.EnergyMeter.ActualPowerConsumptionAddress, Constants.DATA_LENGTH_TWO, ActualPowerConsumptionReadCallback, node);
    }

    protected virtual void ActualPowerConsumptionReadCallback(CommunicationMessage message)
    {
        // The first byte is the high byte. With an eight-bit shift, bytes 0x01 and 0x2C give 300,
        // and results stay within 0 to 65535.
        int actualPowerConsumption = ((message.Data[0] << Constants.SHIFT_EIGHT_BITS) | (message.Data[1]));

        // Store data
        AddActualPowerConsumptionRow(actualPowerConsumption);
    }

    protected void AddActualPowerConsumptionRow(int actualPowerConsumption)
    {
        // New row for the actual power consumption data
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
}
