using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet.SelfContainedEmergency;

/// <remarks>
/// Diese Feature erlaubt es Konfigurationsparameter des Self-Contained-Emergency
/// Features zu setzen.
/// </remarks>
internal class EmergencyBatteryMemoryHandler : MemoryBankHandler
{
    public EmergencyBatteryMemoryHandler(ICommunicationManager commManager)
        : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() =>
        new List<ushort>() { (ushort)ConstantLookup.mn(7) };

    protected override void OnGetValues(NetworkNode node) =>
        ReadMemoryBank(
            (ushort)ConstantLookup.mn(7),
            (byte)ConstantLookup.mn(5), (byte)ConstantLookup.mn(8),
            db,
            node);

    protected override void ApplyBankWrite(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.mn(7), node);
        WriteMemoryBank((ushort)ConstantLookup.mn(7), (byte)ConstantLookup.mn(5), values, node);
        LockMemoryBank((ushort)ConstantLookup.mn(7), node);
    }

    protected override void ProcessBankCommand(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.mn(7), node);
        byte[] data = new byte[ConstantLookup.mn(2)];
        data[ConstantLookup.mn(1)] = value;
        WriteMemoryBank((ushort)ConstantLookup.mn(7), (byte)ConstantLookup.mn(9), data, node);
        LockMemoryBank((ushort)ConstantLookup.mn(7), node);
    }

    protected override void HandleBankControlByte(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantLookup.mn(7), node);
        byte[] data = new byte[ConstantLookup.mn(2)];
        data[ConstantLookup.mn(1)] = value;
        WriteMemoryBank((ushort)ConstantLookup.mn(7), (byte)ConstantLookup.mn(START_BATTERY_CAPACITY_ADDR), data, node);
        LockMemoryBank((ushort)ConstantLookup.mn(7), node);
    }

    protected override void ParseBatteryMessage(CommunicationMessage message)
    {
        byte emergencyValue1 = message.Data[ConstantLookup.mn(1)];
        byte emergencyValue2 = message.Data[ConstantLookup.mn(2)];
        byte emergencyValue3 = message.Data[ConstantLookup.mn(3)];
        byte emergencyValue4 = message.Data[ConstantLookup.mn(4)];
        byte emergencyValue5 = message.Data[ConstantLookup.mn(5)];
        byte emergencyValue6 = message.Data[ConstantLookup.mn(6)];
        byte batteryCapacity = message.Data[ConstantLookup.mn(0)];
        byte batteryType = message.Data[ConstantLookup.mn(START_BATTERY_TYPE_ADDR)];

        object[] valuesRow = new object[ConstantLookup.mn(0)];
        valuesRow[ConstantLookup.mn(1)] = emergencyValue1;
        valuesRow[ConstantLookup.mn(2)] = emergencyValue2;
        valuesRow[ConstantLookup.mn(3)] = emergencyValue3;
        valuesRow[ConstantLookup.mn(4)] = emergencyValue4;
        valuesRow[ConstantLookup.mn(5)] = emergencyValue5;
        valuesRow[ConstantLookup.mn(6)] = emergencyValue6;
        FeatureData[Values].Rows.Add(valuesRow);

        object[] capacityRow = new object[ConstantLookup.mn(2)];
        capacityRow[ConstantLookup.mn(1)] = batteryCapacity;
        FeatureData[EmBatteryCapacity].Rows.Add(capacityRow);

        object[] typeRow = new object[ConstantLookup.mn(2)];
        typeRow[ConstantLookup.mn(1)] = batteryType;
        FeatureData[EmBatteryType].Rows.Add(typeRow);
    }
}
