/*
 * Writes and reads a node's minimum dim level in memory bank pd(9), scaling by vu(0).
 * ApplyMinDimLevel checks the range, multiplies by the factor and queues WriteMinDimLevel. The
 * read handler divides the factor back out before passing the value to fv.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimLevelFeature : FeatureBase
{
    public MinDimLevelFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantLookup.pd(9) };
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < ConstantLookup.pd(10) || minDimLevel > ConstantLookup.pd(7))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, minDimLevel, "Min Dim Level (1-10V)"));
        }

        // Math.Round rounds halves to even, so a product of 2.5 becomes 2 and 3.5 becomes 4.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.vu(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() =>
        {
            WriteMinDimLevel(minDimLevelData, node);
        }, FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }

    protected override void ReadMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantLookup.pd(9), (byte)ConstantLookup.pd(11), (byte)ConstantLookup.pd(0), OnMinDimLevelMessage, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0 to 65535, and BitConverter emits the
        // two bytes in the machine's byte order.
        byte[] minLevel = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        UnlockMemoryBank((ushort)ConstantLookup.pd(9), node);
        WriteMemoryBank((ushort)ConstantLookup.pd(9), (byte)ConstantLookup.pd(11), minLevel, node);
        LockMemoryBank((ushort)ConstantLookup.pd(9), node);
    }

    private void OnMinDimLevelMessage(CommunicationMessage message)
    {
        int data = message.Data[ConstantLookup.pd(2)];

        // Undoes the write scaling, again rounding halves to even.
        data = (int)Math.Round(data / ConstantLookup.vu(0));
        fv(data);
    }
}
