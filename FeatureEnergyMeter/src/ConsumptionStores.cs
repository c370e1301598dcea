/*
 * Two abstract energy-meter script bases read values from a network node and keep the results in
 * named DataTables inside FeatureData. Each constructor registers a one-column table under a
 * FeatureSet key. A Read method clears that table and queues an action that issues a
 * ReadMemoryBank request. The request's callback decodes the reply bytes and passes the value to a
 * Store method, which appends a row. Read and Store look up their table by key, so the constructor
 * must have registered it first.
 */
using CommLayer;
using CommLayerInterface;
using Utility;
using System.Data;
using DeviceLayerInterface;
using NetworkLayout;
using FeatureGenerics;

internal abstract class PowerConsumptionStore : EnergyMeterScript
{
    public PowerConsumptionStore(ICommunicationManager commManager) : base(commManager)
    {
        // Read, Store and the queued callback all look up this table by the same key.
        FeatureData.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, new DataTable(FeatureSet.EnergyMeter.ActualPowerConsumption));
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Columns.Add(FeatureSet.EnergyMeter.ActualPowerConsumption, typeof(ulong));

    }

    internal void ReadPowerConsumption(NetworkNode node)
    {
        // Clearing before the request is queued leaves the table with only the row from this
        // reply, so rows don't build up over repeated reads.
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Clear();
        QueueAction(() => RequestPowerConsumption(node), FeatureSet.EnergyMeter.ActualPowerConsumption, (ReadWriteStatus)EnergyFormatHelper.pp(5), node);
    }

    /// <summary>
    /// Subclasses may override this together with the matching callback, as long as decoded values
    /// still reach StorePowerConsumption.
    /// </summary>
    protected virtual void RequestPowerConsumption(NetworkNode node)
    {
        ReadMemoryBank((ushort)EnergyFormatHelper.pp(6), (byte)EnergyFormatHelper.pp(14), (byte)EnergyFormatHelper.pp(5), OnPowerConsumptionReceived, node);
    }

    protected virtual void OnPowerConsumptionReceived(CommunicationMessage message)
    {
        // The reply must carry at least two bytes. Data[0] is shifted left and OR'ed with Data[1],
        // so the first byte is the high-order part.
        int actualPowerConsumption = (message.Data[0] << EnergyFormatHelper.pp(9) | message.Data[1]);
        StorePowerConsumption(actualPowerConsumption);
    }

    protected void StorePowerConsumption(int actualPowerConsumption)
    {
        FeatureData[FeatureSet.EnergyMeter.ActualPowerConsumption].Rows.Add(actualPowerConsumption);
    }
}

internal abstract class EnergyConsumptionStore : EnergyMeterScript
{
    public EnergyConsumptionStore(ICommunicationManager commManager) : base(commManager)
    {
        // Each unit reading has its own table and key, so the two Read methods clear and fill them
        // independently.
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed));
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal));
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));
    }

    internal void ReadUnitOfEnergyConsumed(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        // Same clear-then-queue order as the power reading, keyed to this table.
        QueueAction(() => RequestUnitOfEnergyConsumed(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, (ReadWriteStatus)EnergyFormatHelper.pp(5), node);
    }

    internal void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        QueueAction(() => RequestUnitOfEnergyConsumedTotal(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, (ReadWriteStatus)EnergyFormatHelper.pp(5), node);
    }

    protected virtual void RequestUnitOfEnergyConsumed(NetworkNode node)
    {
        // The two unit requests differ only in the middle argument and the callback they register.
        ReadMemoryBank((ushort)EnergyFormatHelper.pp(6), (byte)EnergyFormatHelper.pp(15), (byte)EnergyFormatHelper.pp(1), OnUnitOfEnergyConsumedReceived, node);
    }

    protected virtual void RequestUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        ReadMemoryBank((ushort)EnergyFormatHelper.pp(6), (byte)EnergyFormatHelper.pp(16), (byte)EnergyFormatHelper.pp(1), OnUnitOfEnergyConsumedTotalReceived, node);
    }

    protected virtual void OnUnitOfEnergyConsumedReceived(CommunicationMessage message)
    {
        // The cast reads the byte as signed, so 0xFE is stored as -2 rather than 254.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[0];
        StoreUnitOfEnergyConsumed(unitOfEnergyConsumed);
    }

    protected virtual void OnUnitOfEnergyConsumedTotalReceived(CommunicationMessage message)
    {
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[0];
        StoreUnitOfEnergyConsumedTotal(unitOfEnergyConsumedTotal);
    }

    protected void StoreUnitOfEnergyConsumed(sbyte unitOfEnergyConsumed)
    {
        // Each reply that arrives adds one row.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }

    protected void StoreUnitOfEnergyConsumedTotal(sbyte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
}
