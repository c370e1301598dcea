/*
 * Stores working hours unscaled in memory bank lb(5). Writes are four big-endian bytes placed
 * between unlock and lock calls, and reads go back through OnWorkingHoursReceived.
 */
using CommLayer;
using System;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class WorkingHoursFeature : MemoryBankFeatureBase
{
    public WorkingHoursFeature(ICommunicationManager commManager) : base(commManager){ }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
            {(ushort)ConstantLookup.lb(5)};
    }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // The lower bound is 2, not 0 as in the minute variant.
        if (workingHours >= 2 && workingHours <= ConstantLookup.lb(3))
        {
            FeatureData[FeatureSet.WorkingHours.Value].Clear();

            QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.PendingBackend, node);
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "2", "18000"));
        }
    }

    #region Write Helper Methods
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // On a little-endian host, Reverse makes the bytes big-endian, most significant first.
        byte[] dataBits = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(dataBits);

        UnlockMemoryBank((ushort)ConstantLookup.lb(5), node);
        WriteMemoryBank((ushort)ConstantLookup.lb(5), 3, dataBits, node);

        LockMemoryBank((ushort)ConstantLookup.lb(5), node);
    }

    #endregion

    #region Read Helper Methods
    protected override void ReadWorkingHoursFromTag(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)ConstantLookup.lb(5), 3, (byte)ConstantLookup.lb(4), OnWorkingHoursReceived, node);
    }

    protected override void OnWorkingHoursReceived(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // This reverses message.Data in place, so the caller's buffer changes. ToInt32 at index 2
        // needs at least six bytes. With a six-byte reply on a little-endian host, it decodes the
        // first four received bytes as a big-endian value.
        Array.Reverse(data);
        UpdateWorkingHours(BitConverter.ToInt32(data, 2));
    }

    #endregion

}
