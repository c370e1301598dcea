using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// BatteryBankHandler Class.
/// </summary>
internal class BatteryBankHandler : MemoryBankHandlerBase
{
    /// <summary>
    /// BatteryBankHandler Constructor
    /// </summary>
    /// <param name="commManager"></param>
    public BatteryBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Memory banks used by this handler.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)NetworkConstants.mn(7) };
    }

    /// <summary>
    /// This function is used to Start Feature task.
    /// </summary>
    /// <param name="node"></param>
    protected override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Used to Read Battery data on Self contained Emergency
        ReadMemoryBank((ushort)NetworkConstants.mn(7), (byte)NetworkConstants.mn(5), (byte)NetworkConstants.mn(8), db, node);
    }

    protected override void HandleBankWrite(byte[] values, NetworkNode node)
    {
        // As we need to write the battery type on All channels so we need to placed the call
        // in a globle unlock lock block.
        UnlockMemoryBank((ushort)NetworkConstants.mn(7), node);
        {

            // Used to write Battery Type to selected Channels on Self contained Emergency
            WriteMemoryBank((ushort)NetworkConstants.mn(7), (byte)NetworkConstants.mn(5), values, node);

        }
        LockMemoryBank((ushort)NetworkConstants.mn(7), node);
    }

    protected override void SendByteToBank(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NetworkConstants.mn(7), node);
        {
            // Used to write Battery Type to selected Channels on Self contained Emergency
            byte[] data = new byte[NetworkConstants.mn(2)];
            data[NetworkConstants.mn(1)] = value;
            WriteMemoryBank((ushort)NetworkConstants.mn(7), (byte)NetworkConstants.mn(9), data, node);
        }
        LockMemoryBank((ushort)NetworkConstants.mn(7), node);
    }

    protected override void WriteByteToBank(byte value, NetworkNode node)
    {
        UnlockMemoryBank((ushort)NetworkConstants.mn(7), node);
        {
            // Used to write Battery Capacity on Self contained Emergency
            byte[] data = new byte[NetworkConstants.mn(2)];
            data[NetworkConstants.mn(1)] = value;
            WriteMemoryBank((ushort)NetworkConstants.mn(7), (byte)NetworkConstants.mn(START_BATTERY_CAPACITY_ADDR), data, node);

        }
        LockMemoryBank((ushort)NetworkConstants.mn(7), node);
    }

    /// <summary>
    /// This function is used to read the Self Contained emergency battery data
    /// from the response message.
    /// </summary>
    protected override void ParseBatteryMessage(CommunicationMessage message)
    {
        byte nSelfEmergencyChnlSelect = message.Data[NetworkConstants.mn(1)];
        byte nEmergencySupply = message.Data[NetworkConstants.mn(2)];
        byte nOperatingHours = message.Data[NetworkConstants.mn(3)];
        byte nSelfEmergencyAnalogSampleAvailable = message.Data[NetworkConstants.mn(4)];
        byte nTimeOfLastBatteryChargeDay = message.Data[NetworkConstants.mn(5)];
        byte nTimeOfLastBatteryChargeTime = message.Data[NetworkConstants.mn(6)];
        byte nBatteryCapacity = message.Data[NetworkConstants.mn(0)];
        byte nBatteryType = message.Data[NetworkConstants.mn(START_BATTERY_TYPE_ADDR)];

        object[] values = new object[NetworkConstants.mn(0)];
        values[NetworkConstants.mn(1)] = nSelfEmergencyChnlSelect;
        values[NetworkConstants.mn(2)] = nEmergencySupply;
        values[NetworkConstants.mn(3)] = nOperatingHours;
        values[NetworkConstants.mn(4)] = nSelfEmergencyAnalogSampleAvailable;
        values[NetworkConstants.mn(5)] = nTimeOfLastBatteryChargeDay;
        values[NetworkConstants.mn(6)] = nTimeOfLastBatteryChargeTime;
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.Values].Rows.Add(values);

        object[] capacity = new object[NetworkConstants.mn(2)];
        capacity[NetworkConstants.mn(1)] = nBatteryCapacity;
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Rows.Add(capacity);

        object[] batteryType = new object[NetworkConstants.mn(2)];
        batteryType[NetworkConstants.mn(1)] = nBatteryType;
        FeatureData[Utility.FeatureSet.SelfContainedEmergency.EmBatteryType].Rows.Add(batteryType);
    }
}
