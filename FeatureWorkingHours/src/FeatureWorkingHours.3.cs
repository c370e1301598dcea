using System;
using System.Collections.Generic;
using CommLayerInterface;

internal class WorkingHoursFeature : FeatureBase
{
    public WorkingHoursFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Updates the Node with new working hours.
    /// </summary>
    /// <param name="workingHours">Working hours to set.</param>
    /// <param name="node">Node to set working hours</param>
    public override void SetWorkingHours(int workingHours, NetworkLayout.NetworkNode node)
    {
        if ((workingHours > OPTION_WORKINGHOURS_BASED_MAX) || (workingHours < OPTION_WORKINGHOURS_BASED_MIN))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                GCDeviceWorkingHours12.OPTION_WORKINGHOURS_WORKING_FROM, GCDeviceWorkingHours12.OPTION_WORKINGHOURS_WORKING_TO));

        // Cached data for this feature is cleared before the write is queued, so the old value is
        // not reported while the write is pending.
        FeatureData[Utility.FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteWorkingHours(workingHours, node), Utility.FeatureSet.WorkingHours.Value, ReadWriteStatus.Critical, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>{ BANK_SHARED_MEMORY };
    }

    /// <summary>
    /// Initiates the working hours memory read
    /// </summary>
    protected override void RequestWorkingHours(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(BANK_SHARED_MEMORY, WORKINGHOURS_START_ADDRESS, WORKINGHOURS_SIZE, OnMessageReceived, node);
    }

    /// <summary>
    /// Prepares the data and writes it to the shared memory bank
    /// </summary>
    protected override void WriteWorkingHours(int workingHours, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt32 throws OverflowException on negative input, but the range check above
        // runs first.
        byte[] value = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        //data is inverted, so reverse it
        Array.Reverse(value);

        // The bank is unlocked for the write and locked again after it.
        UnlockMemoryBank(BANK_SHARED_MEMORY, node);

        WriteMemoryBank(BANK_SHARED_MEMORY, WORKINGHOURS_START_ADDRESS, value, node);
        LockMemoryBank(BANK_SHARED_MEMORY, node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        //data was inverted, so reverse it
        byte[] value = message.Data; Array.Reverse(value);

        // After reversal the counter sits in the high-order bytes of the reply, so reading starts
        // at offset 2 and needs at least six data bytes.
        int result = BitConverter.ToInt32(value, 2);

        CachedWorkingHours = result;
    }
}


internal class WorkingHoursMinutesFeature : FeatureBase
{
    public WorkingHoursMinutesFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Updates the Node with new working hours.
    /// </summary>
    /// <param name="workingHours">Working hours to set.</param>
    /// <param name="node">Node to set working hours</param>
    public override void SetWorkingHours(int workingHours, NetworkLayout.NetworkNode node)
    {
        // The range check is applied after conversion, so the limit is on minutes, not on the
        // hours passed in.
        int workingHoursInMinutes = workingHours * OPTION_WORKINGHOURS_IN_MINUTES_TO_BASE;

        if ((workingHoursInMinutes > OPTION_WORKINGHOURS_IN_MINUTES_MAX) || (workingHoursInMinutes < OPTION_WORKINGHOURS_BASED_MIN))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                GCDeviceWorkingHours12.OPTION_WORKINGHOURS_WORKING_FROM, GCDeviceWorkingHours12.OPTION_WORKINGHOURS_WORKING_TO));

        FeatureData[Utility.FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), Utility.FeatureSet.WorkingHours.Value, ReadWriteStatus.Critical, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { BANK_WORKINGHOURS_MEMBANK3 };
    }

    /// <summary>
    /// Initiates the working hours memory read
    /// </summary>
    protected override void RequestWorkingHours(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(BANK_WORKINGHOURS_MEMBANK3, WORKINGHOURS_MEMBANK_MULTI_ADDRESS, WORKINGHOURS_MEMBANK_MULTI_SIZE, OnMessageReceived, node);
    }

    /// <summary>
    /// Prepares the instructions and sends the data over
    /// The commands are issued manually as there is no memory layout in command entry
    /// </summary>
    protected override void WriteWorkingHours(int workingHours, NetworkLayout.NetworkNode node)
    {
        byte[] value = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        //data is inverted, so reverse it
        Array.Reverse(value);

        // Only the low three bytes of the minutes value survive the shift, with a zero appended as
        // the fourth parameter byte.
        byte[] param = Interleave(value);

        //Start Write Command Entry
        WriteCommandEntry(WORKINGHOURS_MEMBANK_COMMAND_EXECUTE_ADDRESS, (byte)GCDeviceCommand.WRITE_MEMORY_BANK, param, node, true);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // The minutes counter arrives as three bytes, least significant first; 0x01 0x02 0x03
        // gives 0x030201 = 197121 minutes.
        int usage = (message.Data[2] << 16) + (message.Data[1] << 8) + message.Data[0];

        // Integer division drops partial hours, so a value written and read back can only match
        // whole-hour multiples.
        int result = (int)(usage / OPTION_WORKINGHOURS_IN_MINUTES_TO_BASE);

        CachedWorkingHours = result;
    }

    /// <summary>
    /// Shifts every byte one place toward index zero and clears the last one; for 00 12 34 56 it
    /// gives 12 34 56 00, dropping the top byte of the big-endian value.
    /// </summary>
    protected byte[] Interleave(byte[] param)
    {
        byte[] result = new byte[param.Length];

        for (int i = 1; i < param.Length; i++)
        {
            result[i - 1] = param[i];
        }

        result[result.Length - 1] = 0x0;

        return result;
    }
}

/// <summary>
/// Reads as its base class does and only changes how the value is written.
/// </summary>
internal class WorkingHoursRawFeature : WorkingHoursMinutesFeature
{
    public WorkingHoursRawFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Prepares the data and writes it directly to the working hours memory bank
    /// </summary>
    protected override void WriteWorkingHours(int workingHours, NetworkLayout.NetworkNode node)
    {
        byte[] value = ComputeWorkingHoursParam(workingHours);

        // The same unlock, write, lock order as the shared-memory variant wraps the direct bank
        // write.
        UnlockMemoryBank(BANK_WORKINGHOURS_MEMBANK3, node);

        WriteMemoryBank(BANK_WORKINGHOURS_MEMBANK3, WORKINGHOURS_MEMBANK_MULTI_ADDRESS, value, node);
        LockMemoryBank(BANK_WORKINGHOURS_MEMBANK3, node);
    }

    private byte[] ComputeWorkingHoursParam(int value)
    {
        byte[] param = new byte[WORKINGHOURS_MEMBANK_MULTI_SIZE];

        // Writes the same little-endian three-byte layout that OnMessageReceived reads back; bits
        // above 24 are discarded.
        param[2] = (byte)(value >> 16);
        param[1] = (byte)(value >> 8);
        param[0] = (byte)value;

        return param;
    }
}
