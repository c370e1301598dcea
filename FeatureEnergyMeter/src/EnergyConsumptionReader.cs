/*
 * Reads two single-byte energy unit values, consumed and consumed total, from memory bank 3 of a
 * network node and records each in its own SByte DataTable in FeatureData. Each Read method
 * empties its table and then queues a request through the inherited QueueAction. The request reads
 * one byte and passes the reply to a handler, which casts the first data element to SByte and
 * appends it as a row. The two values use separate tables, requests and handlers, so reading one
 * leaves the other's rows untouched.
 */
using CommLayer;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Data;
using Utility;

/// <summary>
/// This class is responsible for requesting unit of energy from the device
/// and recording it
/// </summary>
internal class EnergyConsumptionReader : BasicEnergyReader
{
    public EnergyConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        // Both tables are registered here, and the Read and Store methods index FeatureData by
        // these same keys, so they rely on the entries being present.
        DataTable unitOfEnergyConsumed = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        unitOfEnergyConsumed.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));

        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, unitOfEnergyConsumed);

        DataTable unitOfEnergyConsumedTotal = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
        unitOfEnergyConsumedTotal.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));

        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfEnergyConsumedTotal);
    }

    internal void ReadUnitOfEnergy(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();

        QueueAction(() => RequestUnitOfEnergy(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, Convert.CommStatus.Free, node);
    }

    internal void ReadUnitOfEnergyTotal(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();

        QueueAction(() => RequestUnitOfEnergyTotal(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, Convert.CommStatus.Free, node);
    }

    protected virtual void RequestUnitOfEnergy(NetworkNode node)
    {
        ReadMemoryBank(Convert.Bank3, Convert.Address.UnitOfEnergyConsumed, Convert.ByteLength, OnUnitOfEnergyReceived, node);
    }

    protected virtual void RequestUnitOfEnergyTotal(NetworkNode node)
    {
        ReadMemoryBank(Convert.Bank3, Convert.Address.UnitOfEnergyConsumedTotal, Convert.ByteLength, OnUnitOfEnergyTotalReceived, node);
    }

    protected virtual void OnUnitOfEnergyReceived(CommLayerInterface.CommunicationMessage message)
    {
        // In the default unchecked context the cast keeps the low eight bits as a signed value, so
        // a received 200 is stored as -56.
        SByte data = (SByte)(message.Data[Convert.DataLocation.FirstDataLocation]);
        StoreUnitOfEnergy(data);
    }

    protected virtual void OnUnitOfEnergyTotalReceived(CommLayerInterface.CommunicationMessage message)
    {
        SByte data = (SByte)(message.Data[Convert.DataLocation.FirstDataLocation]);
        StoreUnitOfEnergyTotal(data);
    }
    protected void StoreUnitOfEnergy(SByte unitOfEnergyConsumed)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    protected void StoreUnitOfEnergyTotal(SByte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
}
