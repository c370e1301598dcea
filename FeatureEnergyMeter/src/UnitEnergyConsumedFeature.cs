using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// This class implements the Energy Consumed feature.
/// </summary>
internal class UnitEnergyConsumedFeature : SecondaryEnergyCounterReader
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the UnitEnergyConsumedFeature class.
    /// </summary>
    /// <param name="commManager">The communication manager.</param>
    public UnitEnergyConsumedFeature(ICommunicationManager commManager) : base(commManager)
    {
        // Both tables are named after the key they are stored under, which is also the name of
        // their single column.
        var unitOfEnergyConsumed = new System.Data.DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        var unitOfEnergyConsumedTotal = new System.Data.DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

        // Separate tables let the unit and the total be read and cleared independently, so
        // clearing one leaves the other's rows in place.
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed);
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal);

        // sbyte matches the signed cast applied to the raw byte in the callbacks.
        unitOfEnergyConsumed.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));
        unitOfEnergyConsumedTotal.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));
    }

    #endregion Constructor

    #region Feature APIs

    /// <summary>
    /// Reads the unit of energy consumed from the device.
    /// </summary>
    /// <param name="node">The device the unit of energy consumed should be read from.</param>
    internal void QueueUnitEnergyConsumedRead(
        NetworkNode node)
    {
        // Clear previous values from the feature table.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        // Queue the action to read the unit of energy consumed.
        QueueAction(
                () => ReadUnitOfEnergyConsumedNode(node),
                FeatureSet.EnergyMeter.UnitOfEnergyConsumed,
                ReadWriteStatus.Read,
                node);
    }

    /// <summary>
    /// Reads the total unit of energy consumed from the device.
    /// </summary>
    /// <param name="node">The device the total unit of energy consumed should be read from.</param>
    internal void QueueUnitEnergyConsumedTotalRead(
        NetworkNode node)
    {
        // Clear previous values from the feature table.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        // Queue the action to read the total unit of energy consumed.
        QueueAction(
                () => RequestUnitEnergyConsumedTotal(node),
                FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal,
                ReadWriteStatus.Read,
                node);
    }

    #endregion Feature APIs

    #region ReadUnitOfEnergyConsumed

    /// <summary>
    /// Reads the unit of energy consumed (Bank 5, Offset 14) on the device.
    /// </summary>
    /// <param name="node">The device on which the unit of energy consumed should be read.</param>
    protected virtual void ReadUnitOfEnergyConsumedNode(
        NetworkNode node)
    {
        // One byte at offset 14; the total sits right after it, at offset 15 in the same bank.
        ReadMemoryBank(
            5,
            14,
            sizeof(byte),
            OnUnitEnergyConsumedReceived,
            node);
    }

    /// <summary>
    /// Reads the total unit of energy consumed
    /// (Bank 5, Offset 15) on the device.
    /// </summary>
    /// <param name="node">The device on which the total unit of energy consumed should be read.</param>
    protected virtual void RequestUnitEnergyConsumedTotal(
        NetworkNode node)
    {
        // Reads the single byte that follows the unit at offset 14.
        ReadMemoryBank(
            5,
            15,
            sizeof(byte),
            ReadUnitOfEnergyConsumedTotalCallback,
            node);
    }

    /// <summary>
    /// Called when the unit of energy consumed is read from the device.
    /// </summary>
    /// <param name="message">The message containing the response
    /// from the device.</param>
    protected virtual void OnUnitEnergyConsumedReceived(
        CommLayerInterface.CommunicationMessage message)
    {
        // The raw byte is read as signed: 0x02 stays 2, while 0xFE becomes -2.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];

        AppendUnitEnergyConsumed(unitOfEnergyConsumed);
    }

    /// <summary>
    /// Called when the total unit of energy consumed
    /// is read from the device.
    /// </summary>
    /// <param name="message">The message containing the response
    /// from the device.</param>
    protected virtual void ReadUnitOfEnergyConsumedTotalCallback(
        CommLayerInterface.CommunicationMessage message)
    {
        // Same signed reading as the unit: bytes from 0x80 upward give negative values, so 0x80
        // gives -128.
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];

        AppendUnitEnergyConsumedTotal(unitOfEnergyConsumedTotal);
    }

    /// <summary>
    /// Stores the read unit of energy consumed in the feature table.
    /// </summary>
    /// <param name="unitOfEnergyConsumed">The unit of energy consumed
    /// read from the device.</param>
    protected void AppendUnitEnergyConsumed(
        sbyte unitOfEnergyConsumed)
    {
        // Rows build up until the next QueueUnitEnergyConsumedRead clears this table.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);

    }
    /// <summary>
    /// Stores the read total unit of energy consumed in the feature table.
    /// </summary>
    /// <param name="unitOfEnergyConsumedTotal">The total unit of energy consumed
    /// read from the device.</param>
    protected void AppendUnitEnergyConsumedTotal(
        sbyte unitOfEnergyConsumedTotal)
    {
        // Only QueueUnitEnergyConsumedTotalRead clears this table, so a unit read never removes
        // the total.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
    #endregion ReadUnitOfEnergyConsumed
}
