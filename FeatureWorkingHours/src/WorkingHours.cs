/*
 * Two command variants store working hours on a network node as minutes. The queued value is
 * multiplied by a provider constant and range-checked, and the write runs later, when the queued
 * action executes. A read takes little-endian bytes from one memory bank, reassembles them and
 * divides back. WorkingHoursInMinutesCommand writes through a command entry, while
 * WorkingHoursBytesCommand keeps the queueing and read path and overrides only the write.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;

class WorkingHoursInMinutesCommand : CommandBase
{
    public WorkingHoursInMinutesCommand(ICommunicationManager commManager) :
            base(commManager) { }

    public override void QueueWorkingHours(int workingHours,
        NetworkNode node)
    {
        // Hours become minutes by multiplying by a provider constant; OnWorkingHoursRead divides
        // by the same constant, so the two must stay equal.
        int workingHoursInMinutes = workingHours * ConstantProvider.GetValue(7);

        if ((workingHoursInMinutes > ConstantProvider.GetValue(8)) || (workingHoursInMinutes < ConstantProvider.GetValue(2)))
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    "working hours", "0 - 65535"));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        // The lambda captures the scaled value, so the deferred write sends minutes, not hours,
        // whenever the queue runs it.
        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node),
            FeatureSet.WorkingHours.Value,
            ReadWriteStatus.Initialize,
            node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantProvider.GetValue(9) };
    }

    protected override void ReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank(
            (ushort)ConstantProvider.GetValue(9),   // Memory bank
            (byte)ConstantProvider.GetValue(10),    // Offset
            (byte)ConstantProvider.GetValue(6),     // Number of bytes
            OnWorkingHoursRead,
            node);
    }

    /// <summary>
    /// Despite the name, bytes move one place toward the front and the last is zeroed, so {a,b,c,d}
    /// becomes {b,c,d,0}; an empty array throws IndexOutOfRangeException on the final assignment.
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        var Data = new byte[param.Length];
        for (int i = 1; i < param.Length; i++)
        {
            Data[i - 1] = param[i];
        }
        Data[Data.Length - 1] = 0;
        return Data;
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // On a little-endian host, 1000 gives {E8,03,00,00}, the reversal gives {00,00,03,E8}, and
        // ReverseBytes yields {00,03,E8,00}; Convert.ToUInt32 throws OverflowException for
        // negative values.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        Array.Reverse(data);

        byte[] bytes = ReverseBytes(data);

        WriteCommandEntry(
            (ushort)ESP_Gen2_Fields.MemoryBank,
            (byte)ESP_Gen2_Fields.Command1Offset,
            bytes,
            node,
            true);
    }


    protected override void OnWorkingHoursRead(CommunicationMessage message)
    {
        // Data[0] is added unshifted while the other bytes are shifted up, so the layout is
        // little-endian, matching ConvertToBytes; the integer division then drops any leftover
        // minutes.
        var val = ((message.Data[ConstantProvider.GetValue(2)] << ConstantProvider.GetValue(13))
                  + (message.Data[1] << ConstantProvider.GetValue(14))
                  + (message.Data[0]));

        var value = val / ConstantProvider.GetValue(7);

        OnGotWorkingHours(value);
    }
}

class WorkingHoursBytesCommand : WorkingHoursInMinutesCommand
{
    public WorkingHoursBytesCommand(ICommunicationManager commManager) :
                    base(commManager) { }

    /// <summary>
    /// Only the write is replaced: it unlocks, writes and relocks the same bank and offset that
    /// ReadWorkingHours reads from.
    /// </summary>
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] val = ConvertToBytes(workingHours);

        UnlockMemoryBank((ushort)ConstantProvider.GetValue(9),
                                                node);

        WriteMemoryBank((ushort)ConstantProvider.GetValue(9),
                        (byte)ConstantProvider.GetValue(10),
                            val,
                                    node);

        LockMemoryBank((ushort)ConstantProvider.GetValue(9),
                            node);
    }

    /// <summary>
    /// The array is as long as the byte count ReadWorkingHours requests, and bytes are set at the
    /// indices and shifts OnWorkingHoursRead reads, so a stored value reassembles to itself.
    /// </summary>
    private byte[] ConvertToBytes(int value)
    {
        byte[] bytes = new byte[ConstantProvider.GetValue(6)];

        bytes[ConstantProvider.GetValue(2)] = (byte)(value >> ConstantProvider.GetValue(13));
        bytes[1] = (byte)(value >> ConstantProvider.GetValue(14));
        bytes[0] = (byte)value;

        return bytes;
    }
}
