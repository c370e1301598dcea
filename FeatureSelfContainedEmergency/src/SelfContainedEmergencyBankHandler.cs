using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal class SelfContainedEmergencyBankHandler : MemoryBankAccess
{
    public SelfContainedEmergencyBankHandler(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks() => new List<UInt16>() { FeatureMemoryBanks.SelfContainedEmergency };

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node) => ReadMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, (byte)SelfContainedEmergencyAddresses.Features, (byte)SelfContainedEmergencyLengths.Features, db, node);

    protected override void WriteBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, node);
        WriteMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, (byte)SelfContainedEmergencyAddresses.Features, values, node);
        LockMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, node);
    }

    protected override void WriteByteChecked(byte value, NetworkNode node)
    {
        UnlockMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, node);
        WriteMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, START_BATTERY_CAPACITY_ADDR, new byte[1] { value }, node);
        LockMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, node);
    }

    protected override void WriteByteUnchecked(byte value, NetworkNode node)
    {
        UnlockMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, node);
        WriteMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, (byte)SelfContainedEmergencyAddresses.BatteryType, new byte[1] { value }, node);
        LockMemoryBank(FeatureMemoryBanks.SelfContainedEmergency, node);
    }

    protected override void ParseEmergencyMessage(CommunicationMessage message)
    {
        Byte runTime, outputs, batteryMode, batteryChargingCurrent, junctionBoxEmergencyValue, emBatteryCapacity, batteryType;
        byte feature = message.Data[0];
        runTime = message.Data[1];
        batteryMode = message.Data[2];
        outputs = message.Data[3];
        batteryChargingCurrent = message.Data[4];
        junctionBoxEmergencyValue = message.Data[5];
        emBatteryCapacity = message.Data[6];
        batteryType = message.Data[7];
        FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(feature, runTime, batteryMode, outputs, batteryChargingCurrent, junctionBoxEmergencyValue);
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(emBatteryCapacity);
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(batteryType);
    }
}
