/*
 * Checks a working-hours value, then queues a write of it as four bytes into memory bank lb(5) for
 * a node. Reading fetches the same bank and reports the decoded integer. Write and read reverse
 * the BitConverter byte order the same way, so each undoes the other. The write is deferred
 * through QueueAction under the WorkingHours feature key, and the cached FeatureData for that key
 * is cleared first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class WorkingHoursSetter : CommandBase
{
    public WorkingHoursSetter(ICommunicationManager commManager) : base(commManager) { }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // Both bounds raise the same message, and values from lb(2) to lb(3) inclusive pass.
        if ((workingHours < ConstantLookup.lb(2)))
        {
            throw new System.ArgumentException(System.String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameLookup.ky(30739), NameLookup.ky(30822)));
        }
        if ((workingHours > ConstantLookup.lb(3)))
        {
            throw new System.ArgumentException(System.String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, NameLookup.ky(30739), NameLookup.ky(30822)));
        }
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => { WriteWorkingHours(workingHours, node); }, FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteQueued, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(){(ushort)ConstantLookup.lb(5)};
    }

    protected override void ReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.lb(5), (byte)ConstantLookup.lb(6), (byte)ConstantLookup.lb(4), (CommunicationMessage message) => { HandleHoursResponse(message); }, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // Convert.ToUInt32 and GetBytes give four bytes in host order. Reversing them puts the
        // most significant byte first on a little-endian host.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt32(((int)(workingHours))));
        Array.Reverse(data);
        UnlockMemoryBank((ushort)ConstantLookup.lb(5), node);
        WriteMemoryBank((ushort)ConstantLookup.lb(5), (byte)ConstantLookup.lb(6), data, node);
        LockMemoryBank((ushort)ConstantLookup.lb(5), node);
    }

    protected override void HandleHoursResponse(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Reversing restores host order before ToInt32 reads four bytes starting at index lb(2).
        Array.Reverse(data);
        int workingHours = BitConverter.ToInt32(data, ConstantLookup.lb(2));
        ReportWorkingHours(workingHours);
    }
}
