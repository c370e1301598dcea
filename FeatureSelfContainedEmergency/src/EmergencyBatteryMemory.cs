using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using Utility;
using CommLayerInterface;

internal class EmergencyBatteryMemory : MemoryBankDevice
{
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> list = new List<ushort>();
        list.Add((ushort)NumericLiterals.mn(7));
        return list;
    }

    public EmergencyBatteryMemory(ICommunicationManager commManager)
        :base(commManager)
    {

    }

    protected override void PreProcessing(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericLiterals.mn(7), (byte)NumericLiterals.mn(5), (byte)NumericLiterals.mn(8), UnNotify, node);
    }

    protected override void ApplyBankUpdate(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericLiterals.mn(7), node);
        WriteMemoryBank((ushort)NumericLiterals.mn(7), (byte)NumericLiterals.mn(5), values, node);
        LockMemoryBank((ushort)NumericLiterals.mn(7), node);
    }

    protected override void WriteBankByte(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericLiterals.mn(7), node);
        byte[] data = new byte[NumericLiterals.mn(2)];
        data[NumericLiterals.mn(1)] = value;
        WriteMemoryBank((ushort)NumericLiterals.mn(7), (byte)NumericLiterals.mn(9), data, node);
        LockMemoryBank((ushort)NumericLiterals.mn(7), node);
    }

    protected override void SetBankValue(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NumericLiterals.mn(7), node);
        byte[] data = new byte[NumericLiterals.mn(2)];
        data[NumericLiterals.mn(1)] = value;
        WriteMemoryBank((ushort)NumericLiterals.mn(7), (byte)NumericLiterals.mn(10), data, node);
        LockMemoryBank((ushort)NumericLiterals.mn(7), node);
    }

    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
        byte firstValue = message.Data[NumericLiterals.mn(1)];
        byte secondValue = message.Data[NumericLiterals.mn(2)];
        byte thirdValue = message.Data[NumericLiterals.mn(3)];
        byte fourthValue = message.Data[NumericLiterals.mn(4)];
        byte fifthValue = message.Data[NumericLiterals.mn(5)];
        byte sixthValue = message.Data[NumericLiterals.mn(6)];
        byte batteryCapacity = message.Data[NumericLiterals.mn(0)];
        byte batteryType = message.Data[NumericLiterals.mn(11)];

        object[] valuesRow = new object[NumericLiterals.mn(0)];
        valuesRow[NumericLiterals.mn(1)] = firstValue;
        valuesRow[NumericLiterals.mn(2)] = secondValue;
        valuesRow[NumericLiterals.mn(3)] = thirdValue;
        valuesRow[NumericLiterals.mn(4)] = fourthValue;
        valuesRow[NumericLiterals.mn(5)] = fifthValue;
        valuesRow[NumericLiterals.mn(6)] = sixthValue;
        FeatureData[FeatureSet.SelfContainedEmergency.Values].Rows.Add(valuesRow);

        object[] capacityRow = new object[NumericLiterals.mn(2)];
        capacityRow[NumericLiterals.mn(1)] = batteryCapacity;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacityRow);

        object[] typeRow = new object[NumericLiterals.mn(2)];
        typeRow[NumericLiterals.mn(1)] = batteryType;
        FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(typeRow);
    }
}
