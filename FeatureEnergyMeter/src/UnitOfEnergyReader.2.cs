/*
 * Adds two signed single-byte unit readings on top of BasicMeter. The constructor registers one
 * sbyte table for the consumed unit and one for the total. Each reading has its own refresh: it
 * clears its table, then queues a memory-bank read at its own offset. The matching callback
 * reinterprets one reply byte as signed and appends it as a row. The two readings share no state
 * beyond FeatureData, so either can be refreshed alone.
 */
using System.Data;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

internal class UnitOfEnergyReader : BasicMeter
{
    #region Constructor
    public UnitOfEnergyReader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable costPerUnitConsumed, unitOfMeasurePerCostUnit;

        costPerUnitConsumed = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);
        costPerUnitConsumed.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(sbyte));
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, costPerUnitConsumed);

        unitOfMeasurePerCostUnit = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);
        unitOfMeasurePerCostUnit.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(sbyte));
        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, unitOfMeasurePerCostUnit);
    }
    #endregion

    #region Unit Of Energy Consumed
    internal void RefreshUnitOfEnergy(NetworkNode node)
    {
        // DataTable.Clear removes only this table's rows and keeps its column, so the total table
        // is left untouched.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        QueueAction(() => GetConsumedUnit(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumed, (ReadWriteStatus)ConstantPool.pp(5), node);
    }

    protected virtual void GetConsumedUnit(NetworkNode node)
    {
        // The reply goes to OnUnitOfEnergyMessage, so overriding one method changes the bank read
        // and the other changes how the reply is decoded.
        ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(15), (byte)ConstantPool.pp(1), OnUnitOfEnergyMessage, node);
    }

    protected virtual void OnUnitOfEnergyMessage(CommunicationMessage message)
    {
        // In the default unchecked context the cast reinterprets the byte as signed, so 0xFE
        // becomes -2, which fits the sbyte column.
        sbyte unitOfEnergyConsumed = (sbyte)message.Data[ConstantPool.pp(0)];
        AddUnitOfEnergyRow(unitOfEnergyConsumed);
    }

    protected void AddUnitOfEnergyRow(sbyte unitOfEnergyConsumed)
    {
        DataRowCollection rows = FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows;
        rows.Add(unitOfEnergyConsumed);
    }
    #endregion

    #region Unit Of Energy Consumed Total
    internal void RefreshUnitOfEnergyTotal(NetworkNode node)
    {
        // Same clear-then-queue order as the consumed-unit refresh, applied to the total table.
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        QueueAction(() => ReadUnitOfEnergyTotalBank(node), FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, (ReadWriteStatus)ConstantPool.pp(5), node);
    }

    protected virtual void ReadUnitOfEnergyTotalBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.pp(6), (byte)ConstantPool.pp(16), (byte)ConstantPool.pp(1), ConsumedTotalUnit, node);
    }

    protected virtual void ConsumedTotalUnit(CommunicationMessage message)
    {
        // Only one reply byte is read and any others are ignored; bytes above 127 become negative,
        // as in the per-unit reading.
        sbyte unitOfEnergyConsumedTotal = (sbyte)message.Data[ConstantPool.pp(0)];
        AddUnitOfEnergyTotalRow(unitOfEnergyConsumedTotal);
    }

    protected void AddUnitOfEnergyTotalRow(sbyte unitOfEnergyConsumedTotal)
    {
        DataRowCollection rows = FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows;
        rows.Add(unitOfEnergyConsumedTotal);
    }
    #endregion

}
