/*
 * Writes a working-time value into a node's root memory bank as three bytes. It reuses its base
 * class for validation, queuing and reading, and replaces only the write with an unlock, write,
 * lock sequence.
 */
using System;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

class WorkingHoursBytesFeature : WorkingMinutesFeature
{
    public WorkingHoursBytesFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // Convert into the device time scale
        Byte[] newDeviceTime = ConvertToDeviceScale(workingHours);
        // Unlock bank
        UnlockMemoryBank(ROOT_ADDRESS, node);
        // Write bank
        WriteMemoryBank(ROOT_ADDRESS, WDOG_COUNTER, newDeviceTime, node);
        // Lock bank
        LockMemoryBank(ROOT_ADDRESS, node);
    }

    /// <summary>
    /// Puts the least significant byte first, as the base read decodes it: 0x012345 becomes 45 23
    /// 01. Bits above 24 are dropped.
    /// </summary>
    private Byte[] ConvertToDeviceScale(int param)
    {
        Byte[] result = new Byte[3];
        result[2] = (byte)(param >> 16);
        result[1] = (byte)(param >> 8);
        result[0] = (byte)param;

        return result;
    }
}
