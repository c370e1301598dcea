/*
 * Stores working hours as minutes. ApplyWorkingHours checks the value and clears the cached
 * feature data, then queues a write as a deferred action. Reading fetches three bytes from bank
 * lb(9) and decodes them little-endian, then converts them back to hours through
 * UpdateWorkingHours.
 */
using CommLayer;
using System;
using System.Collections.Generic;
using FeatureGenerics;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class MinuteWorkingHoursFeature : MemoryBankFeatureBase
{
    public MinuteWorkingHoursFeature(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
            {(ushort)ConstantLookup.lb(9)};
    }

    public override void ApplyWorkingHours(int workingHours, NetworkNode node)
    {
        // Hours are scaled by lb(7) before the range check, so both the bound lb(8) and the stored
        // value are in the scaled unit.
        int workingHoursInMinutes = workingHours * ConstantLookup.lb(7);

        if (workingHoursInMinutes >= 0 && workingHoursInMinutes <= ConstantLookup.lb(8))
        {
            // Cached data is cleared before the write is queued, so stale values are not reported
            // while the write is pending.
            FeatureData[FeatureSet.WorkingHours.Value].Clear();

            QueueAction(() => WriteWorkingHours(workingHoursInMinutes, node), FeatureSet.WorkingHours.Value, ReadWriteStatus.PendingBackend, node );
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ky(16487), "30000"));
        }
    }


    #region Writing Helper Methods
    protected override void WriteWorkingHours(int workingHours, NetworkNode node)
    {

        // With a little-endian host, 0x12345 gives {45,23,01,00} from GetBytes and {00,01,23,45}
        // after Reverse. ReverseBytes then turns this into {01,23,45,00}: three big-endian bytes
        // followed by a zero. Convert.ToUInt32 would throw on a negative value, but the range
        // check keeps the value non-negative.
        byte[] value = BitConverter.GetBytes(Convert.ToUInt32(workingHours));
        Array.Reverse(value);
        byte[] dataBits = ReverseBytes(value);

        WriteCommandEntry((ushort)ConstantLookup.lb(11), (byte)ConstantLookup.lb(12),
            dataBits, node, true);
    }

    #endregion

    #region Reading Helper Methods

    protected override void ReadWorkingHoursFromTag(NetworkNode node)
    {
        ReadMemoryBank ((ushort)ConstantLookup.lb(9), (byte)ConstantLookup.lb(10), 3, OnWorkingHoursReceived, node);
    }
    protected override void OnWorkingHoursReceived(CommunicationMessage message)
    {

        // Decodes three bytes, least significant first.
        int workingHoursInMinutes = (message.Data[2] << 16) + (message.Data[1] << 8) + message.Data[0];

        // Integer division truncates any leftover minutes.
        UpdateWorkingHours(workingHoursInMinutes / ConstantLookup.lb(7));

    }
    #endregion


    #region Utility Methods
    /// <summary>
    /// Despite its name, this shifts every byte one place toward the front, drops the first byte
    /// and zeroes the last one. An empty array throws on the final assignment.
    /// </summary>
    protected byte[] ReverseBytes(byte[] param)
    {
        byte[] reversed = new byte[param.Length];
        for (int i = 1; i < param.Length; i++)
        {
            reversed[i - 1] = param[i];
        }
        reversed[reversed.Length -1] =0x00;
        return reversed;
    }

    #endregion
}
