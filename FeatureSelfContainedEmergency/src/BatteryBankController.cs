using System.Collections.Generic;
using NetworkLayout;
using Utility;

internal class BatteryBankController : MemoryBankDevice
{
    public BatteryBankController(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() 
        { return new List<ushort> { (ushort)MemoryMap.Lookup(7) }; }

    protected override void ReadBatteryBank(NetworkLayout.NetworkNode node) 
    {
        base.ReadMemoryBank((ushort)MemoryMap.Lookup(7), (byte)MemoryMap.Lookup(5), (byte)MemoryMap.Lookup(8), ReadValuesHandler, node);
    }

    protected override void WriteBatteryBank(byte[] values, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)MemoryMap.Lookup(7), node);
        base.WriteMemoryBank((ushort)MemoryMap.Lookup(7), (byte)MemoryMap.Lookup(5), values, node);
        base.LockMemoryBank((ushort)MemoryMap.Lookup(7), node);
    }

    protected override void WriteBatteryRegister(byte value, NetworkLayout.NetworkNode node)
    {
        base.UnlockMemoryBank((ushort)MemoryMap.Lookup(7), node);
        var values = new byte[MemoryMap.Lookup(2)];
        values[MemoryMap.Lookup(1)] = value;
        base.WriteMemoryBank((ushort)MemoryMap.Lookup(7), (byte)MemoryMap.Lookup(9), values, node);
        base.LockMemoryBank((ushort)MemoryMap.Lookup(7), node);
    }

    protected override void WriteBatteryCapacity(byte value, NetworkLayout.NetworkNode node) 
    {
        base.UnlockMemoryBank((ushort)MemoryMap.Lookup(7), node);
        var values = new byte[MemoryMap.Lookup(2)];
        values[MemoryMap.Lookup(1)] = value;
        base.WriteMemoryBank((ushort)MemoryMap.Lookup(7), (byte)MemoryMap.Lookup(START_BATTERY_CAPACITY_ADDR), values, node);
        base.LockMemoryBank((ushort)MemoryMap.Lookup(7), node);
    }

    protected override void ParseBatteryMessage(CommLayerInterface.CommunicationMessage message)
    {
        var status = message.Data[MemoryMap.Lookup(1)];
        var state1 = message.Data[MemoryMap.Lookup(2)];
        var state2 = message.Data[MemoryMap.Lookup(3)];
        var charge = message.Data[MemoryMap.Lookup(4)];
        var recordarbleTestsValue = message.Data[MemoryMap.Lookup(5)];
        var activeForcedTestValue = message.Data[MemoryMap.Lookup(6)];
        var batteryCapacity = message.Data[MemoryMap.Lookup(0)];
        var batteryType = message.Data[MemoryMap.Lookup(START_BATTERY_TYPE_ADDR)];
        var valuesRow = new object[MemoryMap.Lookup(0)];
        valuesRow[MemoryMap.Lookup(1)] = status;
        valuesRow[MemoryMap.Lookup(2)] = state1;
        valuesRow[MemoryMap.Lookup(3)] = state2;
        valuesRow[MemoryMap.Lookup(4)] = charge;
        valuesRow[MemoryMap.Lookup(5)] = recordarbleTestsValue;
        valuesRow[MemoryMap.Lookup(6)] = activeForcedTestValue;
        FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(valuesRow);
        var capacityRow = new object[MemoryMap.Lookup(2)];
        capacityRow[MemoryMap.Lookup(1)] = batteryCapacity;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);
        var typeRow = new object[MemoryMap.Lookup(2)];
        typeRow[MemoryMap.Lookup(1)] = batteryType;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(typeRow);
    }
}
