using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal partial class EmergencyMemoryHandler : MemoryBankHandler
{
    public EmergencyMemoryHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)Constants.mn(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)Constants.mn(7), (byte)Constants.mn(5), (byte)Constants.mn(8), new Action<CommunicationMessage>(db), node);
    }

    protected override void WriteEmergencyBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)Constants.mn(7), node);
        WriteMemoryBank((ushort)Constants.mn(7), (byte)Constants.mn(5), values, node);
        LockMemoryBank((ushort)Constants.mn(7), node);
    }

    protected override void WriteEmergencyByte(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)Constants.mn(7), node);
        byte[] data = new byte[Constants.mn(2)];
        data[Constants.mn(1)] = value;
        WriteMemoryBank((ushort)Constants.mn(7), (byte)Constants.mn(9), data, node);
        LockMemoryBank((ushort)Constants.mn(7), node);
    }

    protected override void WriteEmergencyByteSequence(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)Constants.mn(7), node);
        byte[] data = new byte[Constants.mn(2)];
        data[Constants.mn(1)] = value;
        WriteMemoryBank((ushort)Constants.mn(7), (byte)Constants.mn(START_BATTERY_CAPACITY_ADDR), data, node);
        LockMemoryBank((ushort)Constants.mn(7), node);
    }

    protected override void ApplyEmergencyMessage(CommunicationMessage message)
    {
        byte value1 = message.Data[Constants.mn(1)];
        byte value2 = message.Data[Constants.mn(2)];
        byte value3 = message.Data[Constants.mn(3)];
        byte value4 = message.Data[Constants.mn(4)];
        byte value5 = message.Data[Constants.mn(5)];
        byte value6 = message.Data[Constants.mn(6)];
        byte batteryCapacity = message.Data[Constants.mn(0)];
        byte batteryType = message.Data[Constants.mn(START_BATTERY_TYPE_ADDR)];

        DataRowCollection valueRows = FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows;
        object[] valueRow = new object[Constants.mn(0)];
        valueRow[Constants.mn(1)] = value1;
        valueRow[Constants.mn(2)] = value2;
        valueRow[Constants.mn(3)] = value3;
        valueRow[Constants.mn(4)] = value4;
        valueRow[Constants.mn(5)] = value5;
        valueRow[Constants.mn(6)] = value6;
        valueRows.Add(valueRow);

        DataRowCollection capacityRows = FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows;
        object[] capacityRow = new object[Constants.mn(2)];
        capacityRow[Constants.mn(1)] = batteryCapacity;
        capacityRows.Add(capacityRow);

        DataRowCollection typeRows = FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows;
        object[] typeRow = new object[Constants.mn(2)];
        typeRow[Constants.mn(1)] = batteryType;
        typeRows.Add(typeRow);
    }
}
