using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Keeps two separate one-column tables for the energy unit and the total energy unit, each filled
/// by its own queued read.
/// </summary>
internal class UnitConsumedFeature : PowerConsumptionExtension
{
    #region Constructors and Destructors and CreateDeviceOperationInstance()

    public UnitConsumedFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Both columns are sbyte because each handler stores the first response byte as a signed
        // value.
        DataTable unitOfEnergyConsumed = new DataTable(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed);

        unitOfEnergyConsumed.Columns.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));

        // Add Data Tables to the feature
        FeatureData.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed);

        DataTable unitOfEnergyConsumedTotal = new DataTable(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

        unitOfEnergyConsumedTotal.Columns.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));

        FeatureData.Add(Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal);
    }

    #endregion

    /// <summary>
    /// Reads unit of Energy Consumed for the Unit of Energy Consumed feature from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    internal void QueueUnitConsumedRead(NetworkNode node)
    {
        // Clears only this table, so a pending or earlier total-unit result stays in its own
        // table.
        FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        QueueAction(() => ReadUnitConsumedBank(node), Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.ACTION_COMPLETED, node);
    }

    /// <summary>
    /// Reads unit of Energy Consumed Total for the Unit of Energy Consumed Total feature from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    internal void QueueUnitConsumedTotalRead(NetworkNode node)
    {
        // Same pattern as QueueUnitConsumedRead, but for the total table only.
        FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        QueueAction(() => ReadUnitConsumedTotalBank(node), Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.ACTION_COMPLETED, node);
    }

    /// <summary>
    /// Reads the value of the Unit of Energy Consumed from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    protected virtual void ReadUnitConsumedBank(NetworkNode node)
    {
        ReadMemoryBank(0x001, 0x0F, 0x01, HandleUnitConsumedBank, node);
    }

    /// <summary>
    /// Reads the value of the Unit of Energy Consumed Total from the tag's memory.
    /// </summary>
    /// <param name="node"></param>
    protected virtual void ReadUnitConsumedTotalBank(NetworkNode node)
    {
        ReadMemoryBank(0x001, 0x10, 0x01, HandleUnitConsumedTotalBank, node);
    }

    /// <summary>
    /// Parses the response to a read unit of Energy Consumed operation and adds it to the feature's data.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void HandleUnitConsumedBank(CommunicationMessage message)
    {
        // Only the first byte is used. The cast is unchecked, so bytes above 127 wrap to
        // negatives: 0xFD gives -3.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];

        AddUnitConsumedRow(unitOfEnergyConsumed);
    }

    /// <summary>
    /// Parses the response to a read unit of Energy Consumed Total operation and adds it to the feature's data.
    /// </summary>
    /// <param name="message"></param>
    protected virtual void HandleUnitConsumedTotalBank(CommunicationMessage message)
    {
        // Same conversion as HandleUnitConsumedBank: 0xFD gives -3, and bytes 0..127 keep their
        // value.
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];

        AddUnitConsumedTotalRow(unitOfEnergyConsumedTotal);
    }

    /// <summary>
    /// Adds unit of Energy Consumed data to the unit of Energy Consumed feature's data.
    /// </summary>
    /// <param name="unitOfEnergyConsumed"></param>
    protected void AddUnitConsumedRow(sbyte unitOfEnergyConsumed)
    {
        FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    /// <summary>
    /// Adds unit of Energy Consumed Total data to the unit of Energy Consumed Total feature's data.
    /// </summary>
    /// <param name="unitOfEnergyConsumedTotal"></param>
    protected void AddUnitConsumedTotalRow(sbyte unitOfEnergyConsumedTotal)
    {
        FeatureData[Utility.FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
}
