using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// This class implements the Power Consumption feature.
/// </summary>
internal class MemoryBankReader : EnergyCounterReader
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the MemoryBankReader class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public MemoryBankReader(ICommunicationManager commManager) : base(commManager)
    {
        // The table name, the FeatureData key and the table's single column all use the same
        // feature name.
        var actualPowerConsumption = new System.Data.DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);

        // Each queued read clears this table by the same key, so it keeps only the rows appended
        // since the last read was queued.
        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerConsumption);

        // The callback stores a two-byte value of 0 to 65535, so the int it passes is never
        // negative in this ulong column.
        actualPowerConsumption.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));
    }

    #endregion Constructor

    #region Feature APIs

    /// <summary>
    /// Reads the actual power consumption of the device.
    /// </summary>
    /// <param name="node">The device on which the Actual Power
    /// Consumption should be read from.</param>
    internal void QueueActualPowerRead(
        NetworkNode node)
    {
        // Clear previous values from the feature table.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();

        // Queue the action to read the actual power consumption .
        QueueAction(
                () => RequestActualPower(node),
                FeatureSet.EnergyMeter.ActualPowerConsumption,
                ReadWriteStatus.Read,
                node);
    }

    #endregion Feature APIs

    #region ReadActualPowerConsumption

    /// <summary>
    /// Reads the actual power consumption (Bank 5, Offset 13) on the device.
    /// </summary>
    /// <param name="node">The device on which the actual power consumption should be read.</param>
    protected virtual void RequestActualPower(
        NetworkNode node)
    {
        // Read 4 bytes starting at offset 13.

        ReadMemoryBank(
            5,
            13,
            4,
            ReadActualPowerConsumptionCallback,
            node);
    }

    /// <summary>
    /// Called when the Actual Power Consumption is read from the device.
    /// </summary>
    /// <param name="message">The message containing the response
    /// from the device.</param>
    protected virtual void ReadActualPowerConsumptionCallback(
        CommLayerInterface.CommunicationMessage message)
    {
        // Combine the first two bytes into the actual power consumption.
        int actualPowerConsumption = ((message.Data[0] << 8 | message.Data[1]));

        // The two bytes are read big-endian: 0x01 then 0x2C give 0x012C, which is 300.
        AppendActualPower(actualPowerConsumption);
    }

    /// <summary>
    /// Stores the read actual power consumption in the feature table.
    /// </summary>
    /// <param name="actualPowerConsumption">The actual power consumption
    /// read from the device.</param>
    protected void AppendActualPower(
        int actualPowerConsumption)
    {
        // Rows are only appended here; the table is cleared when the next read is queued.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }

    #endregion ReadActualPowerConsumption
}
