using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

internal class BatteryFeatureHandler : FeatureMemoryHandler
{
    public BatteryFeatureHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryConstants.mn(7) };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryConstants.mn(7), (byte)MemoryConstants.mn(5), (byte)MemoryConstants.mn(8), new Action<CommunicationMessage>(db), node);
    }

    protected override void WriteBatteryBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryConstants.mn(7), node);
        WriteMemoryBank((ushort)MemoryConstants.mn(7), (byte)MemoryConstants.mn(5), values, node);
        LockMemoryBank((ushort)MemoryConstants.mn(7), node);
    }

    protected override void WriteBatteryByte(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryConstants.mn(7), node);
        byte[] data = new byte[MemoryConstants.mn(2)];
        data[MemoryConstants.mn(1)] = value;
        WriteMemoryBank((ushort)MemoryConstants.mn(7), (byte)MemoryConstants.mn(9), data, node);
        LockMemoryBank((ushort)MemoryConstants.mn(7), node);
    }

    protected override void WriteBatteryFlag(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryConstants.mn(7), node);
        byte[] data = new byte[MemoryConstants.mn(2)];
        data[MemoryConstants.mn(1)] = value;
        WriteMemoryBank((ushort)MemoryConstants.mn(7), (byte)MemoryConstants.mn(START_BATTERY_CAPACITY_ADDR), data, node);
        LockMemoryBank((ushort)MemoryConstants.mn(7), node);
    }

    protected override void StoreBatteryMessage(CommunicationMessage message)
    {
        byte EMBATTERYSTATUS = message.Data[MemoryConstants.mn(1)];
        byte EMBATPROTYPESTATUS = message.Data[MemoryConstants.mn(2)];
        byte TESTTRIGSTATUS = message.Data[MemoryConstants.mn(3)];
        byte TESTDURASTATUS = message.Data[MemoryConstants.mn(4)];
        byte TESTRESESTATUS = message.Data[MemoryConstants.mn(5)];
        byte PSUCOMSTATUS = message.Data[MemoryConstants.mn(6)];
        byte BATCAPSTATUS = message.Data[MemoryConstants.mn(0)];
        byte BATTYPESTATUS = message.Data[MemoryConstants.mn(START_BATTERY_TYPE_ADDR)];

        DataRowCollection valueRows = FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows;
        object[] values = new object[MemoryConstants.mn(0)];
        values[MemoryConstants.mn(1)] = EMBATTERYSTATUS;
        values[MemoryConstants.mn(2)] = EMBATPROTYPESTATUS;
        values[MemoryConstants.mn(3)] = TESTTRIGSTATUS;
        values[MemoryConstants.mn(4)] = TESTDURASTATUS;
        values[MemoryConstants.mn(5)] = TESTRESESTATUS;
        values[MemoryConstants.mn(6)] = PSUCOMSTATUS;
        valueRows.Add(values);

        DataRowCollection capacityRows = FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows;
        object[] capacity = new object[MemoryConstants.mn(2)];
        capacity[MemoryConstants.mn(1)] = BATCAPSTATUS;
        capacityRows.Add(capacity);

        DataRowCollection typeRows = FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows;
        object[] type = new object[MemoryConstants.mn(2)];
        type[MemoryConstants.mn(1)] = BATTYPESTATUS;
        typeRows.Add(type);
    }
}
