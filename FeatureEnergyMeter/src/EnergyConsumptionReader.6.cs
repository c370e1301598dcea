using System.Data;

using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;


/// <summary>
/// Keeps the consumed and consumed-total unit settings in two separate single-column sbyte tables,
/// so each can be requested and cleared on its own.
/// </summary>
internal class EnergyConsumptionReader : EnergyMeterReaderBase
{
    public EnergyConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        // Create data storage for UnitOfEnergyConsumed
        DataTable dt = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);

        // Create columns for the table
        dt.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));

        // Add table to data
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, dt);

        // Create data storage for UnitOfEnergyConsumedTotal
        DataTable dt2 = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

        // Create columns for the table
        dt2.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));

        // Add table to data
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, dt2);
    }

    /// <summary>
    /// Clears only the consumed table. The total table keeps its last value until its own request.
    /// </summary>
    internal void RequestUnitOfEnergyConsumed(NetworkNode node)
    {
        // Clear out the list (getting new data)
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        // Queue the action
        QueueAction(() => ReadUnitOfEnergyConsumed(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Clearing first means that, while the read is pending, the table is empty rather than holding
    /// an old total.
    /// </summary>
    internal void RequestUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        // Clear out the list (getting new data)
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        // Queue the action
        QueueAction(() => ReadUnitOfEnergyConsumedTotal(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.Read, node);
    }

    protected virtual void ReadUnitOfEnergyConsumed(NetworkNode node)
    {
        // Read the unit of energy consumed
        ReadMemoryBank(Constants.MEMORY_BANK_ONE, ReadWriteConstants.EnergyMeter.UnitOfEnergyConsumedAddress, Constants.DATA_LENGTH_ONE, OnUnitOfEnergyConsumedRead, node);
    }

    protected virtual void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        // Read the unit of energy consumed total
        ReadMemoryBank(Constants.MEMORY_BANK_ONE, ReadWriteConstants.EnergyMeter.UnitOfEnergyConsumedTotalAddress, Constants.DATA_LENGTH_ONE, UnitOfEnergyConsumedTotalReadCallback, node);
    }

    protected virtual void OnUnitOfEnergyConsumedRead(CommunicationMessage message)
    {
        // The byte is read as signed. 0x00 to 0x7F stay 0 to 127, and 0x80 to 0xFF become -128 to
        // -1, so 0xFF reads as -1.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];

        // Store data
        AddUnitOfEnergyConsumedRow(unitOfEnergyConsumed);
    }

    protected virtual void UnitOfEnergyConsumedTotalReadCallback(CommunicationMessage message)
    {
        // This uses the same signed reading as the consumed unit, and only the first byte of the
        // reply is used.
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];

        // Store data
        AddUnitOfEnergyConsumedTotalRow(unitOfEnergyConsumedTotal);
    }

    protected void AddUnitOfEnergyConsumedRow(sbyte unitOfEnergyConsumed)
    {
        // New row for the unit of energy consumed data
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    protected void AddUnitOfEnergyConsumedTotalRow(sbyte unitOfEnergyConsumedTotal)
    {
        // New row for the unit of energy consumed total data
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
}
