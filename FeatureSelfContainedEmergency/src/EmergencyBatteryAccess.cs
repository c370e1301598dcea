using System;
using System.Collections.Generic;

using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class EmergencyBatteryAccess : MemoryBankDevice
{
    const int START_BATTERY_CAPACITY_ADDR = 0x0D; // 13
    const int START_BATTERY_TYPE_ADDR = 0x0C; // 12


    public EmergencyBatteryAccess(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> { (UInt16)MemoryBanks.EMERGENCY };
    }

    protected override void ReadDataFeature(NetworkNode node)
    {
        ReadMemoryBank((UInt16)MemoryBanks.EMERGENCY, (Byte)EmergencyFeatureMemorySections.START_UNIT, 0x0D,
           new Action<CommunicationMessage>(HandleBatteryMessage), node);
    }

    protected override void HandleBatteryMessage(CommunicationMessage message)
    {
        Byte emSupplyStartTime = message.Data[0];
        Byte emSupplyFrequency = message.Data[1];
        Byte emSupplyDuration = message.Data[2];
        Byte emSuppressLoad = message.Data[3];
        Byte emTestFrequency = message.Data[4];
        Byte emBatteryCapacityTest = message.Data[5];
        Byte emBatteryType = message.Data[0x0C];
        Byte emBatteryCapacity = message.Data[0x0D];

        // add row to the table
        this.FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(new object[] {
            emSupplyStartTime,
            emSupplyFrequency,
            emSupplyDuration,
            emSuppressLoad,
            emTestFrequency,
            emBatteryCapacityTest
        });
        this.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(new object[] { emBatteryCapacity });
        this.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(new object[] { emBatteryType });
    }

    protected override void WriteBatteryByte(Byte value, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)MemoryBanks.EMERGENCY, node);
        WriteMemoryBank((UInt16)MemoryBanks.EMERGENCY, START_BATTERY_TYPE_ADDR,
            new Byte[1] { value }, node);
        LockMemoryBank((UInt16)MemoryBanks.EMERGENCY, node);
    }

    protected override void WriteBatteryFlag(Byte value, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)MemoryBanks.EMERGENCY, node);
        WriteMemoryBank((UInt16)MemoryBanks.EMERGENCY, START_BATTERY_CAPACITY_ADDR,
            new Byte[1] { value }, node);
        LockMemoryBank((UInt16)MemoryBanks.EMERGENCY, node);
    }

    protected override void WriteBatteryValues(Byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)MemoryBanks.EMERGENCY, node);
        WriteMemoryBank((UInt16)MemoryBanks.EMERGENCY, (Byte)EmergencyFeatureMemorySections.START_UNIT,
            values, node);
        LockMemoryBank((UInt16)MemoryBanks.EMERGENCY, node);
    }
}
