using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utility;
using NetworkLayout;
using DeviceLayerInterface;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;

/// <summary>
/// Represents the working hours behavior class for the ETD that stores the value in minutes.
/// </summary>
class WorkingHoursMinutesFeature : FeatureHandlerBase
{
    public WorkingHoursMinutesFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Writes the features internal data to the LG.
    /// </summary>
    /// <param name="workingHours">The working hours, which are converted to a number of minutes
    /// before being written to the device.</param>
    /// <param name="node">The node on which this device resides.</param>
    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // The hours are converted before the check, so the limits apply to minutes. For example,
        // 20 hours gives 1200, the largest accepted value.
        int workingHoursInMinutes = workingHours * 60;

        if (workingHoursInMinutes > 1200 || workingHoursInMinutes < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Working Hours", "none"));
        }

        // Empties the internal commands ordering list.
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteInProgress, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { 0x09 });
    }

    protected override void InternalReadFeatureFromLg(NetworkNode node)
    {
        ReadMemoryBank(0x09, 0x19, 0x0D, OnWorkingHoursRead, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] executionPayload = null;
        byte[] wh = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(wh);
        // After the reverse, wh is big-endian. PermuteBytes then drops the top byte and appends a
        // zero. For example, 600 minutes is 0x258, so 00 00 02 58 becomes 00 02 58 00.
        executionPayload = PermuteBytes(wh);
        WriteCommandEntry(0x1F, 0x0B, executionPayload, node, true);
    }

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        // The device returns minutes as three little-endian bytes. For example, 58 02 00 is 600
        // minutes and is reported as 10 hours. Integer division discards any leftover minutes.
        int workingHours = (message.Data[2] << 16) + (message.Data[1] << 8) + message.Data[0];
        HandleFeatureResponse(workingHours / 60);
    }

    /// <summary>
    /// Moves every byte one place toward the start and zeroes the last one, keeping the length. The
    /// input must not be empty.
    /// </summary>
    protected byte[] PermuteBytes(byte[] param)
    {
        byte[] result = new byte[param.Length];
        for (int i = 1; i < param.Length; ++i)
        {
            result[i - 1] = param[i];
        }
        result[result.Length - 1] = (byte)0x0; // Filler
        return result;
    }
}
