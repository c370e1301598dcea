/*
 * Keeps two signed unit values read from the energy meter memory bank, one for energy consumed and
 * one for the total, each in its own one-column table. A queue call empties that table and
 * schedules a read, and the matching reply handler takes the first data byte as a signed value and
 * appends it as a row. The two paths share the memory bank and read length and differ only in
 * offset, handler and table.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using Utility;
using DeviceLayerInterface;
using NetworkLayout;

internal class EnergyConsumptionReader : SecondaryEnergyReader
{
    public EnergyConsumptionReader(ICommunicationManager commManager) : base(commManager)
    {
        DataTable UnitOfEnergyConsumedTable = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumed);

        DataTable UnitOfEnergyConsumedTotalTable = new DataTable(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal);

        // The columns are SByte so a stored unit can be negative, matching the cast in the reply
        // handlers.
        UnitOfEnergyConsumedTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, typeof(SByte));

        UnitOfEnergyConsumedTotalTable.Columns.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, typeof(SByte));

        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumed, UnitOfEnergyConsumedTable);

        FeatureData.Add(FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, UnitOfEnergyConsumedTotalTable);


    }

    internal void QueueUnitOfEnergyConsumedRead(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Clear();
        QueueAction(()=>{ReadUnitOfEnergyConsumed(node);}, FeatureSet.EnergyMeter.UnitOfEnergyConsumed, ReadWriteStatus.Done, node);
    }
    internal void QueueUnitOfEnergyConsumedTotalRead(NetworkNode node)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Clear();
        QueueAction(()=>{ReadUnitOfEnergyConsumedTotal(node);}, FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal, ReadWriteStatus.Done, node);
    }

    protected virtual void ReadUnitOfEnergyConsumedTotal(NetworkNode node)
    {
        // This read uses the same length as the plain unit read, so both replies are decoded from
        // a single leading byte.
        ReadMemoryBank(Convert.ToUInt16(MemoryBank.EnergyMeter), Convert.ToByte(EnergyMeter.UnitOfEnargyConsumedTotal), Convert.ToByte(EnergyMeterBankSize.UnitOfEnergyConsumed), OnUnitOfEnergyConsumedTotalRead, node);
    }

    protected virtual void ReadUnitOfEnergyConsumed(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(MemoryBank.EnergyMeter), Convert.ToByte(EnergyMeter.UnitOfEnergyConsumed), Convert.ToByte(EnergyMeterBankSize.UnitOfEnergyConsumed), OnUnitOfEnergyConsumedRead, node);
    }

    protected virtual void OnUnitOfEnergyConsumedRead(CommunicationMessage message)
    {
        // Only the first byte is decoded, and the cast reinterprets it as signed, so 0xFD becomes
        // -3 while 0x05 stays 5.
        SByte unitOfEnergyConsumed = (SByte)message.Data[0];

        StoreUnitOfEnergyConsumed(unitOfEnergyConsumed);
    }

    protected virtual void OnUnitOfEnergyConsumedTotalRead(CommunicationMessage message)
    {
        SByte unitOfEnergyConsumedTotal = (SByte)message.Data[0];

        StoreUnitOfEnergyConsumedTotal(unitOfEnergyConsumedTotal);
    }
    /// <summary>
    /// These store methods are not virtual, so overrides of the reply handlers still append to the
    /// same table.
    /// </summary>
    protected void StoreUnitOfEnergyConsumed(SByte unitOfEnergyConsumed)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumed].Rows.Add(unitOfEnergyConsumed);
    }
    protected void StoreUnitOfEnergyConsumedTotal(SByte unitOfEnergyConsumedTotal)
    {
        FeatureData[FeatureSet.EnergyMeter.UnitOfEnergyConsumedTotal].Rows.Add(unitOfEnergyConsumedTotal);
    }
}
