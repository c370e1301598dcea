/*
 * Reads and writes a node's emergency battery data in one memory bank, and splits a read reply
 * into rows of the feature's tables. Each write here unlocks the bank, writes, then locks it
 * again. A read hands its reply to bd. StoreEmergencyValues takes single bytes from a reply and
 * adds one row to each of three tables. Bank numbers, offsets, sizes and indexes all come from
 * ValueTable.cv.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

class EmergencyBatteryMemory : MemoryFeatureBase
{
    public EmergencyBatteryMemory(ICommunicationManager commManager)
        : base(commManager) { }

    /// <summary>
    /// Lists only the one bank that every read and write in this class uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.cv(7) };
    }

    protected override void ProcessSpecificationRead(NetworkNode node)
    {
        // The two byte arguments come from cv(5) and cv(8), and bd receives the reply message.
        ReadMemoryBank((ushort)ValueTable.cv(7), (byte)ValueTable.cv(5),
            (byte)ValueTable.cv(8), new Action<CommunicationMessage>(bd), node);
    }

    protected override void WriteBatteryValues(byte[] values, NetworkNode node)
    {
        // The write happens between unlock and lock, so the bank is locked again once it is
        // issued.
        UnlockMemoryBank((ushort)ValueTable.cv(7), node);
        WriteMemoryBank((ushort)ValueTable.cv(7), (byte)ValueTable.cv(5), values, node);
        LockMemoryBank((ushort)ValueTable.cv(7), node);
    }

    protected override void WriteBatteryStatus(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueTable.cv(7), node);
        // A new byte array starts as all zeros, so every byte but the one set here is written as
        // zero.
        byte[] data = new byte[ValueTable.cv(2)];
        data[ValueTable.cv(1)] = value;
        WriteMemoryBank((ushort)ValueTable.cv(7), (byte)ValueTable.cv(9), data, node);
        LockMemoryBank((ushort)ValueTable.cv(7), node);
    }

    protected override void WriteBatteryCapacity(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ValueTable.cv(7), node);
        byte[] data = new byte[ValueTable.cv(2)];
        data[ValueTable.cv(1)] = value;
        // Same steps as the status write, but at the START_BATTERY_CAPACITY_ADDR offset.
        WriteMemoryBank((ushort)ValueTable.cv(7), (byte)ValueTable.cv(START_BATTERY_CAPACITY_ADDR), data, node);
        LockMemoryBank((ushort)ValueTable.cv(7), node);
    }

    protected override void StoreEmergencyValues(CommunicationMessage message)
    {
        // Each byte is read at a cv index, so a reply too short for any index throws
        // IndexOutOfRangeException.
        byte avgBatteryCSE = message.Data[ValueTable.cv(1)];
        byte avgBatterySOH = message.Data[ValueTable.cv(2)];
        byte batteryCapacityValue = message.Data[ValueTable.cv(3)];
        byte batteryTypeValue = message.Data[ValueTable.cv(4)];
        byte conspLbSmBatteries = message.Data[ValueTable.cv(5)];
        byte memEffect = message.Data[ValueTable.cv(6)];
        byte emBatteryCapacity = message.Data[ValueTable.cv(0)];
        byte emBatteryType = message.Data[ValueTable.cv(START_BATTERY_TYPE_ADDR)];

        object[] values = new object[ValueTable.cv(0)];
        values[ValueTable.cv(1)] = avgBatteryCSE;
        values[ValueTable.cv(2)] = avgBatterySOH;
        values[ValueTable.cv(3)] = batteryCapacityValue;
        values[ValueTable.cv(4)] = batteryTypeValue;
        values[ValueTable.cv(5)] = conspLbSmBatteries;
        values[ValueTable.cv(6)] = memEffect;
        // Six values form one Values row, while capacity and type each get a one-cell row in their
        // own tables.
        FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(values);

        object[] capacityRow = new object[ValueTable.cv(2)];
        capacityRow[ValueTable.cv(1)] = emBatteryCapacity;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);

        object[] typeRow = new object[ValueTable.cv(2)];
        typeRow[ValueTable.cv(1)] = emBatteryType;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(typeRow);
    }
}
