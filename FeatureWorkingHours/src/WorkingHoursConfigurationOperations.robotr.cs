/*
 * Handles working time in minutes. SetWorkingHours converts hours with MINUTES_IN_HOUR,
 * range-checks the result and queues a write. The write sends three big-endian bytes as a command
 * entry. The read decodes three little-endian bytes at WDOG_COUNTER back into whole hours.
 * Subclasses override WriteWorkingHours to change only how the value reaches the device.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

class WorkingMinutesFeature : CommandFeature
{
    public WorkingMinutesFeature(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    public override void SetWorkingHours(int workingHours, NetworkNode node)
    {
        int workingHoursInMinutes = workingHours * MINUTES_IN_HOUR;
        // The check is on minutes, so any hour count from 0 to 3 passes. The queued write then
        // receives minutes, not hours.
        if (workingHoursInMinutes < 0 || workingHoursInMinutes > 3 * MINUTES_IN_HOUR)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "2", "3"));
        }
        else
        {
            // Clear the local cache to make sure the settings are synchronized with the device
            FeatureData[FeatureSet.WorkingHours.Value].Clear();

            QueueAction(() =>
                {
                    WriteWorkingHours(workingHoursInMinutes, node);
                }
            , FeatureSet.WorkingHours.Value, ReadWriteStatus.NET_UCODE_WRITE, node);
        }
    }
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> (new UInt16[] { ROOT_ADDRESS });
    }
    protected override void ReadFeatureValueFromNetworkNodeImpl(NetworkNode node)
    {
        ReadMemoryBank(ROOT_ADDRESS, WDOG_COUNTER, 3, OnReadResponse, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        Byte[] newBytes = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(newBytes);
        // On a little-endian host, 0x012345 becomes 00 01 23 45 after the reverse and 01 23 45 00
        // after the shift, dropping the top byte.
        Byte[] newDeviceTime = ShiftBytesDown(newBytes);
        // Write to device
        WriteCommandEntry(ROOT_ADDRESS, FROB_MTBTIMEOUTS, newDeviceTime, node, true);
    }

    protected override void OnReadResponse(CommunicationMessage message)
    {
        // Little-endian, matching the three bytes read at WDOG_COUNTER. The division below
        // truncates partial hours.
        int workingHoursInDevice = (message.Data[2] << 16) + (message.Data[1] << 8) + message.Data[0];
        // Convert working hours given by the device into hours
        int workingHours = workingHoursInDevice / MINUTES_IN_HOUR;
        ReadFeatureValueDecWorkingHoursResponse(workingHours);
    }

    protected Byte[] ShiftBytesDown(Byte[] param)
    {
        Byte[] result = new Byte[param.Length];

        for (int i = 1; i < param.Length; i++)
        {
            result[i - 1] = param[i];
        }
        // An empty array throws here because the last index is -1. Otherwise this slot is the zero
        // pad.
        result[result.Length - 1] = 0;

        return result;
    }
}
