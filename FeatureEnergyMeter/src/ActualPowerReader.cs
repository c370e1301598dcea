/*
 * Reads a node's actual power consumption and stores it in a one-column table under FeatureData. A
 * public read call empties that table and queues a read of the device's memory bank. When the
 * device answers, HandleActualPowerMessage turns the first two data bytes into a number and adds
 * it as a row.
 */
using System.Data;
using NetworkLayout;
using Utility;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;

internal class ActualPowerReader : EnergyCounterBankReader
{

    /// <summary>
    /// Registers the result table in FeatureData so that the read and the response handler can look
    /// it up by the same key; the column is declared as ulong and receives an int.
    /// </summary>
    public ActualPowerReader(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable actualPowerConsumptionDataTable = new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption);
        actualPowerConsumptionDataTable.Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));
        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, actualPowerConsumptionDataTable);
    }

    #region Feature Properties
    /// <summary>
    /// Clearing before queueing means the table holds only the value from this read once the
    /// response arrives.
    /// </summary>
    internal void ReadActualPowerConsumption(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        QueueAction(() => ReadPowerConsumptionBank(node), FeatureSet.EnergyMeter.ActualPowerConsumption, ReadWriteStatus.Read, node);
    }
    #endregion

    #region Queue Actions

    protected virtual void ReadPowerConsumptionBank(NetworkNode node)
    {
        ReadMemoryBank(FeatureCommand.EnergyMeter.GlobalCommandType, FeatureCommand.EnergyMeter.ActualPowerConsumptionCommand, FeatureCommand.EnergyMeter.Non_TransparentCommunication, HandleActualPowerMessage, node);
    }

    #endregion

    #region DeviceResponse Actions

    /// <summary>
    /// Big-endian decode: Data[0] is the high byte and Data[1] the low byte, since the shift binds
    /// tighter than the OR; for example 0x01 and 0x2C give 256 + 44 = 300.
    /// </summary>
    protected virtual void HandleActualPowerMessage(CommunicationMessage message)
    {
        int data = message.Data[0] << 8 | message.Data[1];
        AddActualPowerConsumptionRow(data);
    }

    #endregion

    #region Local Methods

    protected void AddActualPowerConsumptionRow(int actualPowerConsumption)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
    #endregion
}
