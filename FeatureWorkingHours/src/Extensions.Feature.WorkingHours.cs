using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utility;

/// <summary>
/// Feature: WorkingHours
/// Selector type: NetworkNode
/// </summary>
class HoursCommand : WorkingHoursCommandBase
{
    #region Constructor
    public HoursCommand(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Sets the current working hours per week.
    /// </summary>
    /// <param name="workingHours">New working hours per week.</param>
    /// <param name="node">The node representing the node for which the feature should be set.</param>
    public override void SetWorkingHours(int workingHours, NetworkNode node)
    {
        // Accepts only 2 to 90 hours per week. Out-of-range values throw before any stored data is
        // cleared or anything is queued.
        if (workingHours < 2 || workingHours > 90) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Features.sps1-47552, Features.sps1-47568));

        // Stored data for this feature is cleared before the write is queued, so the earlier value
        // is not reported while the write is in progress.
        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        // The write is queued rather than sent here. Range checking is therefore the only
        // synchronous failure the caller sees.
        QueueAction(() => WriteWorkingHours(workingHours, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteInProgress, node);
    }

    /// <summary>
    /// Gets the list of memory banks this feature uses.
    /// </summary>
    /// <returns>This feature is using MemoryBank 1.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { 0x01 };
    }
    #endregion

    #region Protected methods
    protected override void ReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank(0x01, 0x09, 5, HandleReadResponse, node);
    }

    /// <summary>
    /// Unlocks the memory bank, writes the working hours
    /// and locks the memory bank again.
    /// </summary>
    /// <param name="workingHours">New working hours per week.</param>
    /// <param name="node">The node to query.</param>
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // Example: 40 hours gives the four little-endian bytes 28 00 00 00, which the reversal
        // below turns into 00 00 00 28.
        byte[] value = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        // Unlock to allow us to write data again.
        UnlockMemoryBank(0x01, node);

        // Reverse the byte order
        Array.Reverse(value);

        // Write the value
        WriteMemoryBank(0x01, 0x09, value, node);

        // Lock the settings before we leave
        LockMemoryBank(0x01, node);
    }

    /// <summary>
    /// Decodes and stores the result data.
    /// </summary>
    /// <param name="message">The message to decode.</param>
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // Decode the response and store it
        byte[] data = message.Data;
        // The reversal flips the byte order of the received data before the integer is read from
        // offset 1.
        Array.Reverse(data);
        StoreReadValue(BitConverter.ToInt32(data, 1));
    }
    #endregion
}
