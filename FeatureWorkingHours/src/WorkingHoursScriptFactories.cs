/*
 * Three writers for a node's working-hours value, each built on FeatureBase. ApplyWorkingHours
 * checks the range, clears the stored WorkingHours feature data and queues a WriteWorkingHours
 * call for the node. ReadBeforeWrite reads the memory bank that UsedMemoryBanks reports and hands
 * the reply to OnHoursReceived, which sets RuntimeWorkingHours. WorkingHoursWriter stores plain
 * hours as four bytes, WorkingMinutesWriter stores minutes through a command entry, and
 * WorkingHoursFrameWriter keeps the minutes handling but writes three bytes straight into the
 * bank.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using NetworkLayout;
using CommLayer;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

/// <summary>
/// Keeps the value unscaled, in hours, in the bank given by ValueLookup.lb(5).
/// </summary>
class WorkingHoursWriter : FeatureBase
{
    public WorkingHoursWriter(ICommunicationManager commManager) : base(commManager) { }

    public override void ApplyWorkingHours(Int32 workingHours, NetworkNode node)
    {
        // Out-of-range input throws before any feature data is cleared or any write is queued.
        if ((workingHours < ValueLookup.lb(2)) || (workingHours > ValueLookup.lb(3)))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "workingHours", "1-60"));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        // The write is not done here: the lambda captures the value and node and runs later
        // through the queue.
        QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.BOTH, node);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ValueLookup.lb(5) };
    }

    protected override void ReadBeforeWrite(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ValueLookup.lb(5), (byte)ValueLookup.lb(6), (byte)ValueLookup.lb(4), OnHoursReceived, node);
    }

    protected override void WriteWorkingHours(Int32 workingHours, NetworkNode node)
    {
        byte[] toReverse = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        Array.Reverse(toReverse); /* From LSB to MSB */
        // The write sits between unlocking and relocking the same bank, so the bank is left locked
        // once the write is done.
        UnlockMemoryBank((UInt16)ValueLookup.lb(5), node);
        WriteMemoryBank((UInt16)ValueLookup.lb(5), (byte)ValueLookup.lb(6), toReverse, node);
        LockMemoryBank((UInt16)ValueLookup.lb(5), node);
    }

    protected override void OnHoursReceived(CommunicationMessage message)
    {
        byte[] configBytes = message.Data;
        // Reverses message.Data in place, undoing the byte order used on write, before
        // BitConverter reads from offset lb(2).
        Array.Reverse(configBytes);
        RuntimeWorkingHours = BitConverter.ToInt32(configBytes, ValueLookup.lb(2));
    }
}

class WorkingMinutesWriter : FeatureBase
{
    public WorkingMinutesWriter(ICommunicationManager commManager) : base(commManager) { }

    public override void ApplyWorkingHours(Int32 workingHours, NetworkNode node)
    {
        // Hours are scaled to minutes first, so both the range check and the written value are in
        // minutes.
        Int32 workingHoursInMinutes = workingHours * ValueLookup.lb(7);
        if ((workingHoursInMinutes < ValueLookup.lb(2)) || (workingHoursInMinutes > ValueLookup.lb(8)))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "workingHours", "1-60"));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.BOTH, node);
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)ValueLookup.lb(9) };
    }

    protected override void ReadBeforeWrite(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ValueLookup.lb(9), (byte)ValueLookup.lb(10), (byte)ValueLookup.lb(6), OnHoursReceived, node);
    }

    protected override void WriteWorkingHours(Int32 workingHours, NetworkNode node)
    {
        byte[] toReverse = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        Array.Reverse(toReverse); /* From LSB to MSB */
        byte[] frame = ReverseBytes(toReverse);
        WriteCommandEntry((UInt16)ValueLookup.lb(11), (byte)ValueLookup.lb(12), frame, node, ValueLookup.lb(1) != 0);
    }

    protected override void OnHoursReceived(CommunicationMessage message)
    {
        // Rebuilds minutes from three reply bytes, with the byte at index lb(2) shifted furthest
        // left; the division below truncates, so leftover minutes are dropped.
        Int32 workingMinutes = (message.Data[ValueLookup.lb(2)] << ValueLookup.lb(13)) + (message.Data[ValueLookup.lb(1)] << ValueLookup.lb(14)) + message.Data[ValueLookup.lb(0)];
        RuntimeWorkingHours = workingMinutes / ValueLookup.lb(7);
    }

    /// <summary>
    /// Returns a new array of the same length: each element moves down by the lb(1) step, the
    /// leading bytes drop out and the last slot is set to lb(0); the input array is left unchanged.
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        byte[] buffer = new byte[param.Length];

        for (int counter = ValueLookup.lb(1); counter < param.Length; counter += ValueLookup.lb(1))
            buffer[counter - ValueLookup.lb(1)] = param[counter];

        buffer[buffer.Length - ValueLookup.lb(1)] = (byte)ValueLookup.lb(0);

        return buffer;
    }
}

/// <summary>
/// Inherits the minutes scaling, range check, bank read and reply decoding from
/// WorkingMinutesWriter, replacing only the write path.
/// </summary>
class WorkingHoursFrameWriter : WorkingMinutesWriter
{
    public WorkingHoursFrameWriter(ICommunicationManager commManager) : base(commManager) { }

    protected override void WriteWorkingHours(Int32 workingHours, NetworkNode node)
    {
        byte[] frame = ToThreeBytes(workingHours);

        UnlockMemoryBank((UInt16)ValueLookup.lb(9), node);
        WriteMemoryBank((UInt16)ValueLookup.lb(9), (byte)ValueLookup.lb(10), frame, node);
        LockMemoryBank((UInt16)ValueLookup.lb(9), node);
    }

    /// <summary>
    /// Uses the same indices and shifts that OnHoursReceived uses to decode, so a value written
    /// here is read back with the same byte layout.
    /// </summary>
    private byte[] ToThreeBytes(int value)
    {
        byte[] buffer = new byte[ValueLookup.lb(6)];

        buffer[ValueLookup.lb(2)] = (byte)(value >> ValueLookup.lb(13));
        buffer[ValueLookup.lb(1)] = (byte)(value >> ValueLookup.lb(14));
        buffer[ValueLookup.lb(0)] = (byte)value;

        return buffer;
    }
}
