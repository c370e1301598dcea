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
/// Feature: WorkingHoursInMinutes
/// Selector type: NetworkNode
/// </summary>
class MinutesCommand : WorkingHoursCommandBase
{
    #region Constructor
    public MinutesCommand(ICommunicationManager commManager) : base(commManager)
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
        // The value is scaled by ten before the range check, so the 0 to 5400 limit applies to the
        // scaled value. Example: 40 hours gives 400.
        int workingHoursInMinutes = workingHours * 10;

        // As in the hour-based variant, rejection happens before stored data is cleared or
        // anything is queued.
        if (workingHoursInMinutes < 0 || workingHoursInMinutes > 5400) throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, Features.sps1-47584, Features.sps1-47600));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();

        QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.WriteInProgress, node);
    }

    /// <summary>
    /// Gets the list of memory banks this feature uses.
    /// </summary>
    /// <returns>This feature is using MemoryBank 9.</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { 0x09 };
    }
    #endregion

    #region Protected methods
    protected override void ReadWorkingHours(NetworkNode node)
    {
        ReadMemoryBank(0x09, 0x0A, 9, HandleReadResponse, node);
    }

    /// <summary>
    /// Sends the command that writes the working hour value.
    /// </summary>
    /// <param name="workingHours">New value of working hour in minutes per week.</param>
    /// <param name="node">The node to query.</param>
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // Example: 400 gives 90 01 00 00; after the reversal it is 00 00 01 90, and ReverseBytes
        // then makes 00 01 90 00.
        byte[] value = BitConverter.GetBytes(Convert.ToUInt32(workingHours));

        // Reverse the byte order
        Array.Reverse(value);

        // Drop the first byte and append a null byte
        byte[] param = ReverseBytes(value);

        // Write the value
        WriteCommandEntry(0x0002, 0x0C, param, node, true);
    }

    /// <summary>
    /// Decodes and stores the result data.
    /// </summary>
    /// <param name="message">The message to decode.</param>
    protected override void HandleReadResponse(CommunicationMessage message)
    {
        // Decode the response and store it
        var result = (message.Data[2] << 16) + (message.Data[1] << 8) + message.Data[0];
        // The read-back is the three low bytes in little-endian order, divided by ten with integer
        // division. Example: 90 01 00 gives 400, stored as 40.
        int value = result / 10;
        StoreReadValue(value);
    }

    /// <summary>
    /// Shifts every byte one place toward the front and sets the last byte to zero. The result is
    /// as long as the input, and the first input byte is dropped.
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        // The new array starts zeroed. Only the last element is written explicitly below, and the
        // loop fills the others.
        byte[] fullParam = new byte[param.Length];
        for (int i = 1; i < param.Length; ++i)
        {
            fullParam[i - 1] = param[i];
        }
        fullParam[(fullParam.Length - 1)] = 0x00;
        return fullParam;
    }
    #endregion
}

/// <summary>
/// Feature: WorkingHoursInMinutes, written through a locked memory bank
/// Selector type: NetworkNode
/// </summary>
class LockingHoursCommand : MinutesCommand
{
    #region Constructor
    public LockingHoursCommand(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region Protected methods

    /// <summary>
    /// Unlocks the memory bank, writes the working hour value
    /// and locks the memory bank again.
    /// </summary>
    /// <param name="workingHours">New value of working hour in minutes per week.</param>
    /// <param name="node">The node to query.</param>
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {
        // The buffer is nine bytes long, the same length ReadWorkingHours reads from offset 0x0A,
        // with the value in the first three bytes.
        byte[] value = EncodeWorkingHours(workingHours);

        // Unlock to allow us to write data again.
        UnlockMemoryBank(0x09, node);

        // Write the value
        WriteMemoryBank(0x09, 0x0A, value, node);

        // Lock the settings before we leave
        LockMemoryBank(0x09, node);
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Stores the lower three bytes of the value in little-endian order.
    /// </summary>
    /// <param name="value">The value to encode.</param>
    /// <returns>The encoded bytes.</returns>
    private byte[] EncodeWorkingHours(int value)
    {
        // Bytes 3 to 8 stay zero. Bits above the low 24 are not stored, and the 5400 limit fits
        // within them.
        byte[] result = new byte[9];
        result[2] = (byte)(value >> 16);
        result[1] = (byte)(value >> 8);
        // Example: 400 is stored as 90 01 00, which the inherited read handler decodes back to 400
        // and divides to 40.
        result[0] = (byte)value;
        return result;
    }
    #endregion
}
