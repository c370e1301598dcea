using Utility;

using System.Collections.Generic;





using CommLayerInterface;

using CommLayer;

using NetworkLayout;

using DeviceLayerInterface;



internal class SelfContainedEmergencyDevice : MemoryBankDevice

{

    public SelfContainedEmergencyDevice(ICommunicationManager commManager)

        : base(commManager)

    { }

    public override List<ushort> UsedMemoryBanks()

    {

        return new List<ushort>()

        {

            (ushort)ConstantTable.mn(7)

        };

    }



    protected override void Readback(NetworkNode node)

    {

        base.ReadMemoryBank((ushort)ConstantTable.mn(7), (byte)ConstantTable.mn(5), (byte)ConstantTable.mn(8), db, node);

    }



    protected override void WriteBatteryBank(byte[] values, NetworkNode node)

    {

        base.UnlockMemoryBank((ushort)ConstantTable.mn(7), node);

        base.WriteMemoryBank((ushort)ConstantTable.mn(7), (byte)ConstantTable.mn(5), values, node);

        base.LockMemoryBank((ushort)ConstantTable.mn(7), node);

    }

    protected override void SetBatteryTypeByte(byte value, NetworkNode node)

    {

        base.UnlockMemoryBank((ushort)ConstantTable.mn(7), node);

        ushort bank = (ushort)ConstantTable.mn(7);

        byte var = (byte)ConstantTable.mn(9);

        byte[] WriteVal = new byte[ConstantTable.mn(2)];

        WriteVal[ConstantTable.mn(1)] = value;

        base.WriteMemoryBank(bank, var, WriteVal, node);

        base.LockMemoryBank((ushort)ConstantTable.mn(7), node);

    }

    protected override void SetBatteryCapacityByte(byte value, NetworkNode node)

    {

        base.UnlockMemoryBank((ushort)ConstantTable.mn(7), node);

        ushort bank = (ushort)ConstantTable.mn(7);

        byte dur = (byte)ConstantTable.mn(10);

        byte[] WriteVal = new byte[ConstantTable.mn(2)];

        WriteVal[ConstantTable.mn(1)] = value;

        base.WriteMemoryBank(bank, dur, WriteVal, node);

        base.LockMemoryBank((ushort)ConstantTable.mn(7), node);

    }




    protected override void ProcessBatteryMessage(CommunicationMessage message)
    {
        byte values1 = message.Data[ConstantTable.mn(1)];
        byte values2 = message.Data[ConstantTable.mn(2)];
        byte values3 = message.Data[ConstantTable.mn(3)];
        byte values4 = message.Data[ConstantTable.mn(4)];
        byte values5 = message.Data[ConstantTable.mn(5)];
        byte values6 = message.Data[ConstantTable.mn(6)];
        byte batteryCapacity = message.Data[ConstantTable.mn(0)];
        byte batteryType = message.Data[ConstantTable.mn(11)];

        object[] values = new object[ConstantTable.mn(0)];
        values[ConstantTable.mn(1)] = values1;
        values[ConstantTable.mn(2)] = values2;
        values[ConstantTable.mn(3)] = values3;
        values[ConstantTable.mn(4)] = values4;
        values[ConstantTable.mn(5)] = values5;
        values[ConstantTable.mn(6)] = values6;
        base.FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(values);

        object[] capacityRow = new object[ConstantTable.mn(2)];
        capacityRow[ConstantTable.mn(1)] = batteryCapacity;
        base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);

        object[] typeRow = new object[ConstantTable.mn(2)];
        typeRow[ConstantTable.mn(1)] = batteryType;
        base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(typeRow);
    }
}
