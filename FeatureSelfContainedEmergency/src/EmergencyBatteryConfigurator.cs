using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

internal class EmergencyBatteryConfigurator : MemoryBankHandlerBase
{
    public EmergencyBatteryConfigurator(ICommunicationManager commManager)
        : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)BankConstants.Get(7) };
    }

    protected override void ReadFeature(NetworkNode node)
    {
        ReadMemoryBank((UInt16)BankConstants.Get(7), (byte)BankConstants.Get(5), (byte)BankConstants.Get(8), SingleDeviceCollectionComplete, node);
    }

    protected override void ApplyBatteryConfiguration(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)BankConstants.Get(7), node);
        WriteMemoryBank((UInt16)BankConstants.Get(7), (byte)BankConstants.Get(5), values, node);
        LockMemoryBank((UInt16)BankConstants.Get(7), node);
    }

    protected override void WriteBatteryValue(byte value, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)BankConstants.Get(7), node);
        byte[] data = new byte[BankConstants.Get(2)];
        data[BankConstants.Get(1)] = value;
        WriteMemoryBank((UInt16)BankConstants.Get(7), (byte)BankConstants.Get(9), data, node);
        LockMemoryBank((UInt16)BankConstants.Get(7), node);
    }

    protected override void WriteBatteryField(byte value, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)BankConstants.Get(7), node);
        byte[] data = new byte[BankConstants.Get(2)];
        data[BankConstants.Get(1)] = value;
        WriteMemoryBank((UInt16)BankConstants.Get(7), (byte)BankConstants.Get(10), data, node);
        LockMemoryBank((UInt16)BankConstants.Get(7), node);
    }

    protected override void ProcessBatteryStatusMessage(CommunicationMessage message)
    {
        byte NodeAddress = message.Data[BankConstants.Get(1)];
        byte Status = message.Data[BankConstants.Get(2)];
        byte EmergencyChargingCurrent = message.Data[BankConstants.Get(3)];
        byte TimeuntilRangeTest = message.Data[BankConstants.Get(4)];
        byte BatteryValue = message.Data[BankConstants.Get(5)];
        byte BatteryField = message.Data[BankConstants.Get(6)];
        byte EmBatteryCapacity = message.Data[BankConstants.Get(0)];
        byte EmBatteryType = message.Data[BankConstants.Get(11)];

        DataRowCollection valueRows = FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows;
        object[] valueRow = new object[BankConstants.Get(0)];
        valueRow[BankConstants.Get(1)] = NodeAddress;
        valueRow[BankConstants.Get(2)] = Status;
        valueRow[BankConstants.Get(3)] = EmergencyChargingCurrent;
        valueRow[BankConstants.Get(4)] = TimeuntilRangeTest;
        valueRow[BankConstants.Get(5)] = BatteryValue;
        valueRow[BankConstants.Get(6)] = BatteryField;
        valueRows.Add(valueRow);

        DataRowCollection capacityRows = FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows;
        object[] capacityRow = new object[BankConstants.Get(2)];
        capacityRow[BankConstants.Get(1)] = EmBatteryCapacity;
        capacityRows.Add(capacityRow);

        DataRowCollection typeRows = FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows;
        object[] typeRow = new object[BankConstants.Get(2)];
        typeRow[BankConstants.Get(1)] = EmBatteryType;
        typeRows.Add(typeRow);
    }
}
