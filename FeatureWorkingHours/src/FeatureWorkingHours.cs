/*
 * Defines three command policies that set and read a device's working-hours value, differing in
 * unit and in where the value goes. ApplyWorkingHours range-checks the input, clears the cached
 * feature data and queues WriteWorkingHours on the base class. GetRawValue reads the value back
 * from a memory bank, and HandleBankMessage decodes the reply into hours before passing it to
 * SetCurrentWorkingHourStatic. WorkingHoursWritePolicy reuses the minute conversion and decoding
 * of WorkingMinutesPolicy but writes straight into the memory bank.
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
using CommLayer.FeatureMemoryBanks.DriverMemoryBank;
using CommLayer.Scripts.Features;

/// <summary>
/// Stores the value as a four-byte count in the driver memory bank.
/// </summary>
class WorkingHoursPolicy : CommandPolicyBase
{
    public WorkingHoursPolicy(ICommunicationManager commManager)
        : base(commManager) { }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // Only 0 through 3 pass these two checks, so anything outside that range throws before the
        // write is queued.
        if (workingHours < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ("workingHours"), (2)));
        if (workingHours > 3)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ("workingHours"), (2)));

        // Clearing the cached entry before queueing keeps a stale value from being reported while
        // the queued write runs.
        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Unknown, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryBanks.Driver.BankId };
    }

    protected override void GetRawValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBanks.Driver.BankId, (byte)MemoryBanks.Driver.Address.MostSignificant, (byte)MemoryBanks.Driver.Length.Long, HandleBankMessage, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] byteArrayWorkingHours = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        // BitConverter follows host byte order, so on a little-endian host the reversal puts the
        // most significant byte first: 3 becomes 00 00 00 03.
        Array.Reverse(byteArrayWorkingHours);

        // The write is wrapped in an unlock and a lock of the same bank, in that order.
        UnlockMemoryBank((ushort)MemoryBanks.Driver.BankId, node);

        WriteMemoryBank((ushort)MemoryBanks.Driver.BankId, (byte)MemoryBanks.Driver.Address.MostSignificant,
            byteArrayWorkingHours, node);
        LockMemoryBank((ushort)MemoryBanks.Driver.BankId, node);
    }

    protected override void HandleBankMessage(CommunicationMessage message)
    {
        byte[] responseData = message.Data;

        Array.Reverse(responseData);
        // ToInt32 reads the first four bytes after the reversal, which are the last four received,
        // so the reply must hold at least four bytes.
        int tmpWorkingHour = BitConverter.ToInt32(responseData, 0);

        SetCurrentWorkingHourStatic(tmpWorkingHour);
    }
}


class WorkingMinutesPolicy : CommandPolicyBase
{
    public WorkingMinutesPolicy(ICommunicationManager commManager)
        : base(commManager) { }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // For example, 500 hours becomes 30000 minutes and passes the check below, while 517 hours
        // becomes 31020 and is rejected.
        int workingHoursInMinutes = workingHours * 60;

        if (workingHoursInMinutes < 0)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ("param"), (0)));
        if (workingHoursInMinutes > 31000)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ("param"), (0)));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Unknown, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.BankId.PTRS };
    }

    protected override void GetRawValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.BankId.PTRS, (byte)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.Address.Mode, (byte)MemoryBanks.Motor.Length.Medium, HandleBankMessage, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] code = null;
        byte[] byteArrayWorkingHours = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        Array.Reverse(byteArrayWorkingHours);

        // On a little-endian host, 30000 is 0x7530 and reverses to 00 00 75 30, and the shift
        // below turns it into 00 75 30 02 for the command entry.
        code = CopyWithTrailingZero(byteArrayWorkingHours);
        WriteCommandEntry((ushort)MemoryBanks.BankId.Command, (byte)MemoryBanks.Commands.Robotics, code, node, true);
    }

    protected override void HandleBankMessage(CommunicationMessage message)
    {
        // Reads the first three bytes as a big-endian minute count, so 00 75 30 gives 30000.
        int retrieveWorkingHourInMinutes = (int)((message.Data[0] << 16) + (message.Data[1] << 8) + message.Data[2]);

        // Integer division drops any leftover minutes, so 30059 still reports 500 hours.
        int workingHours = retrieveWorkingHourInMinutes / 60;

        SetCurrentWorkingHourStatic(workingHours);
    }

    protected byte[] CopyWithTrailingZero(byte[] param)
    {
        var result = new byte[param.Length];

        // Moves every byte one place toward the start and drops the first byte; the last slot then
        // gets 0x02. Here the input is always four bytes.
        for (var i = 1; i < param.Length; i++)
        {
            result[i - 1] = param[i];
        }

        result[result.Length - 1] = 0x02;

        return result;
    }
}

/// <summary>
/// Keeps the minute conversion, the range check and the three-byte decoding, but writes the minutes
/// directly into the bank that GetRawValue reads.
/// </summary>
class WorkingHoursWritePolicy : WorkingMinutesPolicy
{
    public WorkingHoursWritePolicy(ICommunicationManager commManager)
        : base(commManager) { }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        byte[] code = CreateArrayFromIntegerOut(workingHours);

        UnlockMemoryBank((ushort)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.BankId.PTRS, node);

        WriteMemoryBank((ushort)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.BankId.PTRS,
            (byte)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.Address.Mode,
            code, node);
        LockMemoryBank((ushort)CommLayer.Scripts.Features.Weecoupe.MemoryBanks.BankId.PTRS, node);
    }

    private byte[] CreateArrayFromIntegerOut(int workingHours)
    {
        // Lays out the value as three big-endian bytes, so 30000 becomes 00 75 30, the same layout
        // HandleBankMessage decodes; 31000 fits easily.
        byte[] result = new byte[3];

        result[0] = (byte)(workingHours >> 16);
        result[1] = (byte)(workingHours >> 8);
        result[2] = (byte)workingHours;

        return result;
    }
}
