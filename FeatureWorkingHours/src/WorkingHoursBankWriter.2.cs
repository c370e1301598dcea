/*
 * Range-checks a working-hours value, queues a write of it to a single memory bank, and decodes
 * the value read back from that bank. The write runs later, when the queue executes the lambda. It
 * reverses BitConverter's host-order bytes, and the read reverses them back before converting.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics;
using Utility;
using CommLayer;
using NetworkLayout;
using System.Linq;

internal class WorkingHoursBankWriter : MemoryBankDeviceBase
{
    public WorkingHoursBankWriter(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // Both bounds are inclusive, and an out-of-range value throws before the stored feature
        // data is cleared or anything is queued.
        if (workingHours < ValueTable.lb(2) || workingHours > ValueTable.lb(3))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ky(14381), StringTable.ky(14386)));
        }
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteHoursBank(workingHours, node), FeatureSet.WorkingHours.Value, (ReadWriteStatus)ValueTable.lb(4), node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ValueTable.lb(5) };
    }

    protected override void ReadHoursBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ValueTable.lb(5), (byte)ValueTable.lb(6), (byte)ValueTable.lb(4), OnHoursBankRead, node);
    }

    protected override void WriteHoursBank(int workingHours, NetworkNode node)
    {
        // Convert.ToUInt32 throws OverflowException for a negative value.
        byte[] bHelp = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(bHelp);

        // The write is always bracketed by unlock and lock of the same bank. Keep that order.
        UnlockMemoryBank((ushort)ValueTable.lb(5), node);

        WriteMemoryBank((ushort)ValueTable.lb(5), (byte)ValueTable.lb(6), bHelp, node);

        LockMemoryBank((ushort)ValueTable.lb(5), node);
    }

    protected override void OnHoursBankRead(CommunicationMessage message)
    {
        byte[] received = message.Data;

        // Array.Reverse works in place, so message.Data itself is left reversed.
        Array.Reverse(received);
        ck(BitConverter.ToInt32(received, ValueTable.lb(2)));
    }
}
