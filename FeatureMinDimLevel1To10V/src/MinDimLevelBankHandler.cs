using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

/// <summary>
/// Handles the minimum dim level stored as a 16-bit scaled value in one memory bank, for the older
/// firmware generations.
/// </summary>
internal class MinDimLevelBankHandler : MemoryBankFeatureBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">The comm manager object</param>
    public MinDimLevelBankHandler(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// A list of memory banks that should be saved and restored along with the device settings when replacing or swapping devices.
    /// </summary>
    /// <returns></returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // This bank must match the one used for reads and writes below, or device swaps will not
        // carry the setting over.
        return new List<ushort>() { (ushort)ConstantLookup.oe(8) };
    }

    /// <summary>
    /// Sets the minimum dim level for the ballast
    /// </summary>
    /// <param name="minDimLevel">The minimum dim level in percent</param>
    /// <param name="node">Node to send on</param>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantLookup.oe(9) || minDimLevel > ConstantLookup.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "0%", "10%"));
        }
        // Scaled and rounded here; ReadMinDimLevelCallback reverses it with a divide and round, so
        // a round trip may shift by rounding.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.ut(0));

        // Clearing first keeps a stale reading from standing in for the result of this write.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() =>
            WriteMinDimLevel(minDimLevelData, node),
            FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.OnlyWrite,
            node);
    }

    /// <summary>
    /// Read 1-10V min dim level from memory bank
    /// </summary>
    /// <param name="node">Node to send to</param>
    protected override void DALReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.oe(8), (byte)ConstantLookup.oe(10), (byte)ConstantLookup.oe(0), ReadMinDimLevelCallback, node);
    }

    /// <summary>
    /// Write 1-10V min dim level to memory bank
    /// </summary>
    /// <param name="minDimLevel">The min dim level to write</param>
    /// <param name="node">Node to send to</param>
    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException if the scaled value is negative or above
        // 65535. BitConverter uses the machine byte order, which is little-endian on .NET
        // Framework, so the low byte comes first.
        byte[] levelData = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));
        // The bank must be unlocked before the write and locked again after it; the order of these
        // three calls must be kept.
        UnlockMemoryBank((ushort)ConstantLookup.oe(8), node);
        WriteMemoryBank((ushort)ConstantLookup.oe(8), (byte)ConstantLookup.oe(10), levelData, node);
        LockMemoryBank((ushort)ConstantLookup.oe(8), node);
    }

    /// <summary>
    /// Callback for reading min dim level
    /// </summary>
    /// <param name="message">Message received back</param>
    private void ReadMinDimLevelCallback(CommunicationMessage message)
    {
        // Only one byte of the response is used, so the scaled value must fit in that byte for the
        // read to match the write.
        int val = message.Data[ConstantLookup.oe(2)];
        val = (int)Math.Round(val / ConstantLookup.ut(0));

        CompleteRead(val);
    }
}
