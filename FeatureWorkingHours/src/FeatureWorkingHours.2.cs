/*
 * Three setters read and write a node's working-hours feature through the base class's memory-bank
 * and command helpers. ApplyWorkingHours validates the input, clears the pending feature data and
 * queues WriteWorkingHours. ProcessRead requests the bank and routes the reply to
 * OnWorkingHoursRead, which decodes it and passes whole hours to ProcessReadingWorkingHours. The
 * legacy setter inherits the minute conversion and the read path, but writes the bank directly
 * instead of using a command entry.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class WorkingHoursSetter : FeatureSetterBase
{
    public WorkingHoursSetter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        if ((workingHours < ConstantPool.lb(2)) || (workingHours > ConstantPool.lb(3)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ky(17632), StringTable.ky(17651)));
        }

        //Validation complete, update the pending write
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        // The lambda captures the validated value, so the queued write uses it later rather than
        // reading it again.
        QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteFailed, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantPool.lb(5) };
    }

    protected override void ProcessRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.lb(5), (byte)ConstantPool.lb(6), (byte)ConstantPool.lb(4), OnWorkingHoursRead, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        var newWorkingHours = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        // BitConverter follows the machine's byte order, so on a little-endian host the reversal
        // puts the most significant byte first. Convert.ToUInt32 throws OverflowException for a
        // negative value.
        Array.Reverse(newWorkingHours);

        // The bank is unlocked before the write and locked again after it, always on the same
        // bank.
        UnlockMemoryBank((ushort)ConstantPool.lb(5), node);

        WriteMemoryBank((ushort)ConstantPool.lb(5), (byte)ConstantPool.lb(6), newWorkingHours, node);

        LockMemoryBank((ushort)ConstantPool.lb(5), node);
    }

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        var data = message.Data;

        // Reverses message.Data in place, undoing the byte order used by WriteWorkingHours before
        // ToInt32 reads it.
        Array.Reverse(data);

        ProcessReadingWorkingHours(BitConverter.ToInt32(data, ConstantPool.lb(2)));
    }
}

internal class WorkingMinutesSetter : FeatureSetterBase
{
    public WorkingMinutesSetter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // Hours are scaled by the factor OnWorkingHoursRead divides by, so the range check applies
        // to the scaled count.
        int workingHoursInMinutes = workingHours * ConstantPool.lb(7);

        if ((workingHoursInMinutes > ConstantPool.lb(8)) || (workingHoursInMinutes < ConstantPool.lb(2)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ky(17656), StringTable.ky(17611)));
        }

        //Validation complete, update the pending write
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteFailed, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantPool.lb(9) };
    }

    protected override void ProcessRead(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.lb(9), (byte)ConstantPool.lb(10), (byte)ConstantPool.lb(6), OnWorkingHoursRead, node);
    }

    /// <summary>
    /// Shifts every byte one place toward the start, drops the first byte and zeroes the last, so
    /// {00,01,5F,90} becomes {01,5F,90,00}. An empty array throws IndexOutOfRangeException at the
    /// final assignment.
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        var res = new byte[param.Length];
        for (var i = 1; i < param.Length; i++)
        {
            res[i - 1] = param[i];
        }
        res[res.Length - 1] = 0x00;
        return res;
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] changes;

        var values = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(values);

        // For 90000 (0x00015F90) on a little-endian host, GetBytes gives {90,5F,01,00},
        // Array.Reverse gives {00,01,5F,90}, and ReverseBytes gives {01,5F,90,00}.
        changes = ReverseBytes(values);
        WriteCommandEntry((ushort)ConstantPool.lb(11), (byte)ConstantPool.lb(12), changes, node, ConstantPool.lb(1) != 0);
    }

    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        // Rebuilds the count by shifting three bytes of the reply and adding them together.
        var workingHoursInMinutes = (message.Data[ConstantPool.lb(2)] << ConstantPool.lb(13)) + (message.Data[ConstantPool.lb(1)] << ConstantPool.lb(14)) + message.Data[ConstantPool.lb(0)];
        // Integer division truncates, so a remainder smaller than one hour is lost.
        var workingHours = workingHoursInMinutes / ConstantPool.lb(7);
        ProcessReadingWorkingHours(workingHours);
    }
}

internal class LegacyWorkingMinutesSetter : WorkingMinutesSetter
{
    public LegacyWorkingMinutesSetter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Writes the bank and offset that the inherited ProcessRead reads, instead of a command entry.
    /// </summary>
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        var values = EncodeWorkingHours(workingHours);

        UnlockMemoryBank((ushort)ConstantPool.lb(9), node);

        WriteMemoryBank((ushort)ConstantPool.lb(9), (byte)ConstantPool.lb(10), values, node);

        LockMemoryBank((ushort)ConstantPool.lb(9), node);
    }

    /// <summary>
    /// Puts the bytes at the same indices, with the same shifts, that the inherited
    /// OnWorkingHoursRead combines, so a later read decodes this count. The byte casts drop any
    /// higher bits.
    /// </summary>
    private byte[] EncodeWorkingHours(int value)
    {
        var res = new byte[ConstantPool.lb(6)];
        res[ConstantPool.lb(2)] = (byte)(value >> ConstantPool.lb(13));
        res[ConstantPool.lb(1)] = (byte)(value >> ConstantPool.lb(14));
        res[ConstantPool.lb(0)] = (byte)value;
        return res;
    }
}
