using System;
using System.Data;
using CommLayer;
using NetworkLayout;
using Utility;
using CommLayerInterface;


/// <summary>
/// Keeps two separate tables, each filled by its own queued one-byte read; refreshing one never
/// touches the other.
/// </summary>
internal class EnergyConsumptionReader : EnergyMeterBase
{
    public EnergyConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable unitOfEnergyConsumed = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        // Stored as signed, because the reply byte is cast to SByte before it is added.
        unitOfEnergyConsumed.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));

        DataTable unitOfEnergyConsumedTotal = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
        unitOfEnergyConsumedTotal.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));

        this.FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed);
        this.FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal);
    }

    #region Request/Response Commands

    /// <summary>
    /// Request unit of energy consumed command
    /// </summary>
    /// <param name="node">The address of the node to read unit of energy consumed from</param>
    internal void QueueEnergyRead(NetworkNode node)
    {
        // Only this table is cleared, so the total table keeps whatever value it last held.
        this.FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        this.QueueAction(() => RequestEnergyReading(node),
                         FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.SharedFixed, node);
    }

    /// <summary>
    /// Request unit of energy consumed total command
    /// </summary>
    /// <param name="node">The address of the node to read unit of energy consumed total from</param>
    internal void QueueTotalEnergyRead(NetworkNode node)
    {
        this.FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        this.QueueAction(() => RequestTotalEnergyReading(node),
                         FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.SharedFixed, node);
    }

    /// <summary>
    /// Request unit of energy consumed method
    /// </summary>
    /// <param name="node">The address of the node to read unit of energy consumed from</param>
    protected virtual void RequestEnergyReading(NetworkNode node)
    {
        // This read and the total read differ only in the second argument and in the reply
        // handler; each handler uses just the first data byte.
        this.ReadMemoryBank(0xba1, 0x3f, 0x1, OnEnergyMessageReceived, node);
    }

    /// <summary>
    /// Request unit of energy consumed total method
    /// </summary>
    /// <param name="node">The address of the node to read unit of energy consumed total from</param>
    protected virtual void RequestTotalEnergyReading(NetworkNode node)
    {
        this.ReadMemoryBank(0xba1, 0x40, 0x1, OnTotalEnergyMessageReceived, node);
    }

    /// <summary>
    /// Unit of energy consumed response
    /// </summary>
    /// <param name="message">Message received from the network with the unit of energy consumed</param>
    protected virtual void OnEnergyMessageReceived(CommunicationMessage message)
    {
        // The byte is reinterpreted as signed: outside a checked context, 0xFE becomes -2 and 0x7F
        // stays 127.
        SByte unitOfEnergyConsumed = (SByte)message.Data[0];
        AddEnergySample(unitOfEnergyConsumed);
    }

    /// <summary>
    /// Unit of energy consumed total response
    /// </summary>
    /// <param name="message">Message received from the network with the unit of energy consumed total</param>
    protected virtual void OnTotalEnergyMessageReceived(CommunicationMessage message)
    {
        SByte unitOfEnergyConsumedTotal = (SByte)message.Data[0];
        AddTotalEnergySample(unitOfEnergyConsumedTotal);
    }

    /// <summary>
    /// Unit of energy consumed response method
    /// </summary>
    /// <param name="unitOfEnergyConsumed">The unit of energy consumed</param>
    protected void AddEnergySample(SByte unitOfEnergyConsumed)
    {
        // Appends rather than replaces: the table holds one row per reply since the last Clear in
        // QueueEnergyRead.
        this.FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    /// <summary>
    /// Unit of energy consumed total response method
    /// </summary>
    /// <param name="unitOfEnergyConsumedTotal">The unit of energy consumed total</param>
    protected void AddTotalEnergySample(SByte unitOfEnergyConsumedTotal)
    {
        this.FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }

    #endregion
}
