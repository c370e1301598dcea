using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class EmergencyBatteryDevice : MemoryBankDeviceBase
{
    public EmergencyBatteryDevice(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)bn.mn(7) };
    }
    protected override void ReadBatteryData(NetworkNode node)
    {
        ReadMemoryBank((ushort)bn.mn(7), (byte)bn.mn(5), (byte)bn.mn(8), new Action<CommunicationMessage>(db), node);
    }

    protected override void WriteBatteryData(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)bn.mn(7), node);
        WriteMemoryBank((ushort)bn.mn(7), (byte)bn.mn(5), values, node);
        LockMemoryBank((ushort)bn.mn(7), node);

    }

    protected override void WriteBatteryCapacityByte(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)bn.mn(7), node);
        byte[] data = new byte[bn.mn(2)];
        data[bn.mn(1)] = value;
        WriteMemoryBank((ushort)bn.mn(7), (byte)bn.mn(9), data, node);
        LockMemoryBank((ushort)bn.mn(7), node);
    }

    protected override void WriteBatteryTypeByte(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)bn.mn(7), node);
        byte[] data = new byte[bn.mn(2)];
        data[bn.mn(1)] = value;
        WriteMemoryBank((ushort)bn.mn(7), (byte)bn.mn(START_BATTERY_CAPACITY_ADDR), data, node);
        LockMemoryBank((ushort)bn.mn(7), node);
    }

    protected override void ParseStatusMessage(CommunicationMessage message)
    {
        byte batteryType, capacity;
        byte value1, value2, value3, value4, value5, value6;

        value1 = message.Data[bn.mn(1)];
        value2 = message.Data[bn.mn(2)];
        value3 = message.Data[bn.mn(3)];
        value4 = message.Data[bn.mn(4)];
        value5 = message.Data[bn.mn(5)];
        value6 = message.Data[bn.mn(6)];
        capacity = message.Data[bn.mn(0)];
        batteryType = message.Data[bn.mn(START_BATTERY_TYPE_ADDR)];

        object[] values = new object[bn.mn(0)];
        values[bn.mn(1)] = value1;
        values[bn.mn(2)] = value2;
        values[bn.mn(3)] = value3;
        values[bn.mn(4)] = value4;
        values[bn.mn(5)] = value5;
        values[bn.mn(6)] = value6;
        FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(values);

        object[] capacityRow = new object[bn.mn(2)];
        capacityRow[bn.mn(1)] = capacity;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);

        object[] typeRow = new object[bn.mn(2)];
        typeRow[bn.mn(1)] = batteryType;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(typeRow);
    }

}
