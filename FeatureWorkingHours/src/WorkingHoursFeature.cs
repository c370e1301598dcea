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
/// Represents the working hours behavior class for the ETD.
/// </summary>
class WorkingHoursFeature : FeatureHandlerBase
{
    public WorkingHoursFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Writes the features internal data to the LG.
    /// </summary>
    /// <param name="workingHours">The working hours to write to the device.</param>
    /// <param name="node">The node on which this device resides.</param>
    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // The accepted range is 2 to 20 inclusive. A value outside it throws before the command
        // list is cleared or anything is queued.
        if (workingHours > 20 || workingHours < 2)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "Working Hours", "none"));
        }

        // Empties the internal commands ordering list.
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteInProgress, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { 0x41 });
    }

    protected override void InternalReadFeatureFromLg(NetworkNode node)
    {
        ReadMemoryBank(0x41, 0x0D, 0x6, OnWorkingHoursRead, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // On Windows, BitConverter gives little-endian bytes. Reversing them writes the four bytes
        // at offset 0x0D in big-endian order.
        byte[] wh = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(wh);
        // Bank 0x41 is unlocked only for this write and is locked again right after it.
        UnlockMemoryBank(0x41, node);
        WriteMemoryBank(0x41, 0x0D, wh, node);
        LockMemoryBank(0x41, node);
    }

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        byte[] bytes = message.Data;
        Array.Reverse(bytes);
        // The six bytes are reversed in place, so bytes 2..5 of the reversed array are the first
        // four bytes as received. The value is therefore read as big-endian.
        int workingHours = BitConverter.ToInt32(bytes, 2);
        HandleFeatureResponse(workingHours);
    }
}
