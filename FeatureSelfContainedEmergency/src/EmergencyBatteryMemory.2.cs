using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class EmergencyBatteryMemory : MemoryBankHandlerBase
{
    public EmergencyBatteryMemory(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantResolver.mn(7) };
    }

    protected override void RequestMemoryBankValues(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantResolver.mn(7), (byte)ConstantResolver.mn(5), (byte)ConstantResolver.mn(8), new Action<CommunicationMessage>(db), node);
    }

    protected override void WriteMemoryBankValues(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantResolver.mn(7), node);
        base.WriteMemoryBank((ushort)ConstantResolver.mn(7), (byte)ConstantResolver.mn(5), values, node);
        base.LockMemoryBank((ushort)ConstantResolver.mn(7), node);
    }

    protected override void WriteMemoryByte(byte value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantResolver.mn(7), node);
        int bank = ConstantResolver.mn(7);
        int address = ConstantResolver.mn(9);
        byte[] data = new byte[ConstantResolver.mn(2)];
        data[ConstantResolver.mn(1)] = value;
        base.WriteMemoryBank((ushort)bank, (byte)address, data, node);
        base.LockMemoryBank((ushort)ConstantResolver.mn(7), node);
    }

    protected override void WriteMemoryByteAndLock(byte value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantResolver.mn(7), node);
        int bank = ConstantResolver.mn(7);
        int address = ConstantResolver.mn(START_BATTERY_CAPACITY_ADDR);
        byte[] data = new byte[ConstantResolver.mn(2)];
        data[ConstantResolver.mn(1)] = value;
        base.WriteMemoryBank((ushort)bank, (byte)address, data, node);
        base.LockMemoryBank((ushort)ConstantResolver.mn(7), node);
    }

    protected override void ParseStatusMessage(CommunicationMessage message)
    {
        byte status1 = message.Data[ConstantResolver.mn(1)];
        byte status2 = message.Data[ConstantResolver.mn(2)];
        byte status3 = message.Data[ConstantResolver.mn(3)];
        byte status4 = message.Data[ConstantResolver.mn(4)];
        byte status5 = message.Data[ConstantResolver.mn(5)];
        byte status6 = message.Data[ConstantResolver.mn(6)];
        byte batteryCapacity = message.Data[ConstantResolver.mn(0)];
        byte batteryType = message.Data[ConstantResolver.mn(START_BATTERY_TYPE_ADDR)];

        DataRowCollection valueRows = base.FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows;
        object[] valueRow = new object[ConstantResolver.mn(0)];
        valueRow[ConstantResolver.mn(1)] = status1;
        valueRow[ConstantResolver.mn(2)] = status2;
        valueRow[ConstantResolver.mn(3)] = status3;
        valueRow[ConstantResolver.mn(4)] = status4;
        valueRow[ConstantResolver.mn(5)] = status5;
        valueRow[ConstantResolver.mn(6)] = status6;
        valueRows.Add(valueRow);

        DataRowCollection capacityRows = base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows;
        object[] capacityRow = new object[ConstantResolver.mn(2)];
        capacityRow[ConstantResolver.mn(1)] = batteryCapacity;
        capacityRows.Add(capacityRow);

        DataRowCollection typeRows = base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows;
        object[] typeRow = new object[ConstantResolver.mn(2)];
        typeRow[ConstantResolver.mn(1)] = batteryType;
        typeRows.Add(typeRow);
    }
}
