using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal partial class BatteryBankHandler : MemoryBankCommandBase
{
    public BatteryBankHandler(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.Get(7) };
    }

    protected override void RequestBankRead(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(5), (byte)ConstantTable.Get(8), new Action<CommunicationMessage>(db), node);
    }

    protected override void WriteBankValues(byte[] values, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.Get(7), node);
        base.WriteMemoryBank((ushort)ConstantTable.Get(7), (byte)ConstantTable.Get(5), values, node);
        base.LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    protected override void UpdateBankByte(byte value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.Get(7), node);
        int bank = ConstantTable.Get(7);
        int offset = ConstantTable.Get(9);
        byte[] buffer = new byte[ConstantTable.Get(2)];
        buffer[ConstantTable.Get(1)] = value;
        base.WriteMemoryBank((ushort)bank, (byte)offset, buffer, node);
        base.LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    protected override void UpdateBankByteWithCapacity(byte value, NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)ConstantTable.Get(7), node);
        int bank = ConstantTable.Get(7);
        int offset = ConstantTable.Get(START_BATTERY_CAPACITY_ADDR);
        byte[] buffer = new byte[ConstantTable.Get(2)];
        buffer[ConstantTable.Get(1)] = value;
        base.WriteMemoryBank((ushort)bank, (byte)offset, buffer, node);
        base.LockMemoryBank((ushort)ConstantTable.Get(7), node);
    }

    protected override void ParseEmergencyMessage(CommunicationMessage message)
    {
        byte value1 = message.Data[ConstantTable.Get(1)];
        byte value2 = message.Data[ConstantTable.Get(2)];
        byte value3 = message.Data[ConstantTable.Get(3)];
        byte value4 = message.Data[ConstantTable.Get(4)];
        byte value5 = message.Data[ConstantTable.Get(5)];
        byte value6 = message.Data[ConstantTable.Get(6)];
        byte capacity = message.Data[ConstantTable.Get(0)];
        byte batteryType = message.Data[ConstantTable.Get(START_BATTERY_TYPE_ADDR)];

        DataRowCollection valueRows = base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows;
        object[] valueRow = new object[ConstantTable.Get(0)];
        valueRow[ConstantTable.Get(1)] = value1;
        valueRow[ConstantTable.Get(2)] = value2;
        valueRow[ConstantTable.Get(3)] = value3;
        valueRow[ConstantTable.Get(4)] = value4;
        valueRow[ConstantTable.Get(5)] = value5;
        valueRow[ConstantTable.Get(6)] = value6;
        valueRows.Add(valueRow);

        DataRowCollection capacityRows = base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows;
        object[] capacityRow = new object[ConstantTable.Get(2)];
        capacityRow[ConstantTable.Get(1)] = capacity;
        capacityRows.Add(capacityRow);

        DataRowCollection typeRows = base.FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows;
        object[] typeRow = new object[ConstantTable.Get(2)];
        typeRow[ConstantTable.Get(1)] = batteryType;
        typeRows.Add(typeRow);
    }
}
