/*
 * Handles working hours stored as minutes. ApplyWorkingHours multiplies the hours by a pool
 * factor, checks the minute count against pool bounds, clears cached data and queues
 * WriteHoursBank. Writes go through a command entry, not a direct bank write. Reads fetch bytes
 * from the same bank that UsedMemoryBanks reports. OnHoursRead rebuilds the minute count from
 * three bytes and divides by the same factor to get hours back. Subclasses can override
 * WriteHoursBank and reuse the checks and the read path.
 */
using System;
using FeatureGenerics;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class WorkingHoursInMinutesFeature : NetworkFeatureBase
{
    public WorkingHoursInMinutesFeature(ICommunicationManager commManager) : base(commManager) { }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // The bounds below apply to the minute count, not to the hours that were passed in.
        int workingHoursInMinutes = workingHours * ConstantPool.lb(7);
        if (workingHoursInMinutes > ConstantPool.lb(8) || workingHoursInMinutes < ConstantPool.lb(2))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ky(4779), ResourceStrings.ky(4774)));

        FeatureData[FeatureSet.WorkingHours.Value].Clear();
        QueueAction(() => WriteHoursBank(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.Write, node);
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantPool.lb(9) };
    }
    protected override void ReadValueInternal(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantPool.lb(9), (byte)ConstantPool.lb(10), (byte)ConstantPool.lb(6), new Action<CommunicationMessage>(OnHoursRead), node);
    }

    protected override void WriteHoursBank(int workingHours, NetworkNode node)
    {
        // The bytes are MSB first after the reverse, and ReverseByteOrder then drops the leading
        // byte and pads the end to fit the command entry's layout.
        var valueArray = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        // Reverse because first value is LSB
        Array.Reverse(valueArray);
        var formattedArray = ReverseByteOrder(valueArray);
        // The final flag is computed from the pool entry compared with zero, not given as a
        // literal.
        WriteCommandEntry((ushort)ConstantPool.lb(11), (byte)ConstantPool.lb(12), formattedArray, node, ConstantPool.lb(1) != 0);
    }

    protected override void OnHoursRead(CommunicationMessage message)
    {
        byte[] data = message.Data;
        // Combines three bytes, each shifted by its pool entry, into the minute count. This is the
        // same layout that the subclass ToBankBytes produces.
        int workingHoursInMinutes = (data[ConstantPool.lb(2)] << ConstantPool.lb(13)) + (data[ConstantPool.lb(1)] << ConstantPool.lb(14)) + data[ConstantPool.lb(0)];
        // Integer division truncates, so any leftover minutes short of a full hour are dropped
        // from the reported value.
        SetReadValue(workingHoursInMinutes / ConstantPool.lb(7));
    }

    #region GenericFeatureValueHandling

    #region ValueCommandCalculation
    /// <summary>
    /// Drops the first byte of the array and fills the last position (for 24 bit banks)
    /// </summary>
    /// <param name="param">byte array</param>
    /// <returns>Formatted byte array</returns>
    protected byte[] ReverseByteOrder(byte[] param)
    {
        // The result keeps the input length, so the byte that is dropped is replaced by the pad
        // byte written below.
        byte[] result = new byte[param.Length];

        // Copies each byte to a position one pool step earlier, so the first byte is overwritten
        // and lost.
        for (int x = ConstantPool.lb(1); x < param.Length; x += ConstantPool.lb(1))
        {
            result[x - ConstantPool.lb(1)] = param[x];
        }

        // Fills the final slot, which the loop never writes, with the byte taken from pool entry
        // lb(0).
        result[result.Length - ConstantPool.lb(1)] = (byte)ConstantPool.lb(0);

        return result;
    }

    #endregion
    #endregion

}
