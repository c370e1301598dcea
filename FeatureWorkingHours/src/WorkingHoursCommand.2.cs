/*
 * Stores a working-hours count on a node without scaling. The value is range-checked, and a queued
 * action writes it as big-endian bytes between an unlock and a lock of one memory bank. A read
 * fetches bytes from that bank and offset, reverses them and decodes an Int32.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;

class WorkingHoursCommand : CommandBase
{
    public WorkingHoursCommand(ICommunicationManager commManager) :
            base(commManager) { }

    public override void QueueWorkingHours(int workingHours,
        NetworkNode node)
    {
        if ((workingHours > ConstantProvider.GetValue(3)) || (workingHours < ConstantProvider.GetValue(2)))
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "working hours", "0 - 65535"));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteWorkingHours(workingHours, node),
            FeatureSet.WorkingHours.Value,
            ReadWriteStatus.Initialize,
            node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.GetValue(5) };
    }

    protected override void ReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantProvider.GetValue(5),   // Memory bank
            (byte)ConstantProvider.GetValue(6),     // Offset
            (byte)ConstantProvider.GetValue(4),     // Number of bytes
            OnWorkingHoursRead,
            node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // On a little-endian host, 1000 becomes {00,00,03,E8} after the reversal;
        // OnWorkingHoursRead reverses again to restore host order.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        Array.Reverse(data);

        // The write sits between an unlock and a lock of the same bank, the same sequence
        // WorkingHoursBytesCommand uses.
        UnlockMemoryBank(
            (ushort)ConstantProvider.GetValue(5),
            node);

        WriteMemoryBank(
            (ushort)ConstantProvider.GetValue(5),   // Memory bank
            (byte)ConstantProvider.GetValue(6),     // Offset
            data,
            node);

        LockMemoryBank(
            (ushort)ConstantProvider.GetValue(5),
            node);
    }

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        // The reversal is done in place, so message.Data itself is left reversed; ToInt32 throws
        // ArgumentException unless four bytes remain from the start index.
        Array.Reverse(message.Data);

        OnGotWorkingHours(
            BitConverter.ToInt32(message.Data, ConstantProvider.GetValue(2)));
    }
}
