using System;
using System.Collections.Generic;
using System.Text;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// A class giving an overview of the memory map (for message composing etc)
/// for the working hours counted in minutes
/// </summary>
internal class WorkingHoursMinutesCommand : FeatureCommandBase
{
    /// <summary>
    /// The constructor
    /// </summary>
    /// <param name="commManager">interface to communicate with the controller</param>
    public WorkingHoursMinutesCommand(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// The version independent interface for setting the working hours
    /// </summary>
    /// <param name="workingHours">the number of working hours</param>
    /// <param name="node">the node on which we want to edit the feature</param>
    public override void SetWorkingHoursMinutes(int workingHours, NetworkNode node)
    {
        // Hours are scaled to minutes before the range check, so the bounds apply to minutes; a
        // very large input can overflow int before the check.
        int workingHoursInMinutes = workingHours * ConstantTable.lb(7);

        // The message shows MinWorkingHours and MaxWorkingHours, which are separate from the
        // minute bounds actually checked.
        if (workingHoursInMinutes < ConstantTable.lb(2) || workingHoursInMinutes > ConstantTable.lb(8))
            throw new System.ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "working hours", String.Concat(MinWorkingHours.ToString(), "-", MaxWorkingHours.ToString())));

        // Make sure no cached objects hang around, always read from the controller
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        // Queue the write
        QueueAction(() => WriteWorkingHoursMinutes(workingHoursInMinutes, node),
                    FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteCommand, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.lb(9) };
    }

    protected override void DoReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.lb(9), (byte)ConstantTable.lb(10), (byte)ConstantTable.lb(6), OnWorkingHoursMinutesReceived, node);
    }

    protected override void WriteWorkingHoursMinutes(int workingHours, NetworkNode node)
    {
        byte[] data = BitConverter.GetBytes(System.Convert.ToUInt32(workingHours));

        // Reverse data since the controller is BigEndian
        Array.Reverse(data);

        // After reversing, byte 0 is the most significant; shifting left drops it, keeping the low
        // three bytes in big-endian order with a trailing padding byte.
        byte[] commandData = ShiftBytesLeft(data);

        WriteCommandEntry((ushort)ConstantTable.lb(11), (byte)ConstantTable.lb(12), commandData, node, true);
    }

    /// <summary>
    /// A delegate for handling a read response message
    /// </summary>
    protected override void OnWorkingHoursMinutesReceived(CommunicationMessage message)
    {
        // Rebuilds the three-byte big-endian minute count from the reply; bytes above the third
        // are ignored.
        int workingHoursInMinutes = (message.Data[ConstantTable.lb(2)] << ConstantTable.lb(13)) + (message.Data[1] << ConstantTable.lb(14)) + message.Data[ConstantTable.lb(0)];

        // Integer division truncates, so any leftover minutes below a full hour are dropped from
        // the shown value.
        int workingHours = workingHoursInMinutes / ConstantTable.lb(7);

        updateWorkingHours(workingHours);
    }

    protected byte[] ShiftBytesLeft(byte[] param)
    {
        byte[] result = new byte[param.Length];
        // Starts at 1 so the first byte is discarded; the array keeps its length and the last slot
        // is filled below.
        for (int i = 1; i < param.Length; i++)
        {
            result[i - 1] = param[i];
        }
        result[result.Length - 1] = (byte)ConstantTable.lb(0);
        return result;
    }
}
