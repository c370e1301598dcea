using System;
using System.Collections.Generic;
using System.Text;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

/// <summary>
/// A class giving an overview of the memory map (for message composing etc)
/// for the working hours counted in hours
/// </summary>
internal class WorkingHoursCommand : FeatureCommandBase
{
    /// <summary>
    /// The constructor
    /// </summary>
    /// <param name="commManager">interface to communicate with the controller</param>
    public WorkingHoursCommand(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// The version independent interface for setting the working hours
    /// </summary>
    /// <param name="workingHours">the number of working hours</param>
    /// <param name="node">the node on which we want to edit the feature</param>
    public override void SetWorkingHours(int workingHours, NetworkNode node)
    {
        // The range bounds come from the constant table, so the "0-15" text in the message is not
        // derived from them and can drift if either bound changes.
        if (workingHours > ConstantTable.lb(3) || workingHours < ConstantTable.lb(2))
            throw new System.ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "working hours", "0-15"));

        // Make sure no cached objects hang around, always read from the controller
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        // Queue the write
        QueueAction(() => WriteWorkingHours(workingHours, node), 
                    FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteCommand, node);
    }

    /// <summary>
    /// Lists the one memory bank this command touches, so callers know which bank the hours value
    /// lives in.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.lb(5) };
    }

    protected override void DoReadWorkingHours(NetworkNode node)
    {
        // The read length and offset come from the same constants that the write and reply handler
        // rely on, so all three must change together.
        ReadMemoryBank((ushort)ConstantTable.lb(5), (byte)ConstantTable.lb(6), (byte)ConstantTable.lb(4), OnWorkingHoursReceived, node);
    }

    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // Convert.ToUInt32 throws on a negative value; the range check in SetWorkingHours runs
        // before this is queued.
        byte[] data = System.BitConverter.GetBytes(System.Convert.ToUInt32(workingHours));

        // Reverse data since the controller is BigEndian
        Array.Reverse(data);

        // The bank is unlocked only around the write and locked again straight after, so the order
        // unlock, write, lock must be kept.
        UnlockMemoryBank((ushort)ConstantTable.lb(5), node);

        WriteMemoryBank((ushort)ConstantTable.lb(5), (byte)ConstantTable.lb(6), data, node);

        LockMemoryBank((ushort)ConstantTable.lb(5), node);
    }

    /// <summary>
    /// A delegate for handling a read response message
    /// </summary>
    protected override void OnWorkingHoursReceived(CommunicationMessage message)
    {
        byte[] data = message.Data;

        // Reverses the big-endian reply in place so BitConverter on this little-endian platform
        // reads it, e.g. 00 00 01 2C becomes 300.
        Array.Reverse(data);

        updateWorkingHours(BitConverter.ToInt32(data, ConstantTable.lb(2)));
    }
}
