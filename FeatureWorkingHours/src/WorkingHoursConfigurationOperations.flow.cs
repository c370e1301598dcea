/*
 * Accepts a working-hours value of 2 or 3, clears the cached feature data and queues a write to
 * the node's baseband memory bank. Reading parses that bank's response back into hours. The write
 * and the read both reverse byte order around BitConverter, so on a little-endian host the value
 * is stored most significant byte first.
 */
using System;
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

class WorkingHoursFeature : CommandFeature
{
    public WorkingHoursFeature(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override void SetWorkingHours(int workingHours, NetworkNode node)
    {
        // Any other value throws before the cache is cleared or a write is queued.
        if (workingHours < 2 || workingHours > 3)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "2", "3"));
        }
        else
        {
            // Clear the local cache to make sure the settings are synchronized with the device
            FeatureData[FeatureSet.WorkingHours.Value].Clear();

            QueueAction(() =>
                {
                    WriteWorkingHours(workingHours, node);
                }
            , FeatureSet.WorkingHours.Value, ReadWriteStatus.NET_UCODE_WRITE, node);
        }
    }
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16> (new UInt16[] { BASEBAND_BANK });
    }
    protected override void ReadFeatureValueFromNetworkNodeImpl(NetworkNode node)
    {
        ReadMemoryBank(BASEBAND_BANK, BASEBAND_WORKING_HOURS_OFFSET, BASEBAND_WORKING_HOURS_LENGTH, OnReadResponse, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // Values from SetWorkingHours are 2 or 3, so Convert.ToUInt32 does not throw. On a
        // little-endian host, 3 becomes 00 00 00 03 after the reverse.
        Byte[] newBytes = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(newBytes);
        // Unlock bank
        UnlockMemoryBank(BASEBAND_BANK, node);
        // Write bank
        WriteMemoryBank(BASEBAND_BANK, BASEBAND_WORKING_HOURS_OFFSET, newBytes, node);
        // Lock bank
        LockMemoryBank(BASEBAND_BANK, node);
    }

    protected override void OnReadResponse(CommunicationMessage message)
    {
        Byte[] workingHoursArrayReversed = message.Data;
        // Reverses message.Data in place, then reads four bytes starting at index 2. The response
        // must therefore hold at least six bytes, or BitConverter.ToInt32 throws.
        Array.Reverse(workingHoursArrayReversed);
        ReadFeatureValueDecWorkingHoursResponse(BitConverter.ToInt32(workingHoursArrayReversed, 2));
    }
}
