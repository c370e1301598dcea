/*
 * Reads and writes a node's minimum dim level in one memory bank, converting between the caller's
 * level and the stored value with the scale factor from ConstantTable.wy(0). ApplyMinDimLevel
 * validates and scales the level, then queues WriteMinDimLevel. RequestMinDimLevel reads the value
 * back, and OnMinDimLevelRead divides it by the same factor before passing the result to gk.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

#pragma warning disable 1591

internal class MinDimLevelMemoryCommand : FeatureCommandBase
{
    public MinDimLevelMemoryCommand(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)ConstantTable.qd(19)
        };
    }

    /* MIN DIM LEVEL */
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if ((minDimLevel < ConstantTable.qd(20)) || (minDimLevel > ConstantTable.qd(17)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.qa(25233), StringLookup.qa(25221)));
        }

        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantTable.wy(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.qd(10), node);
    }

    protected override void RequestMinDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.qd(19), (byte)ConstantTable.qd(21), (byte)ConstantTable.qd(7), OnMinDimLevelRead, node);
    }

    protected override void WriteMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for a negative value or one above 65535, and
        // BitConverter.GetBytes then gives two bytes in the machine's byte order.
        var dataOut = BitConverter.GetBytes(Convert.ToUInt16(minDimLevel));

        UnlockMemoryBank((ushort)ConstantTable.qd(19), node);
        WriteMemoryBank((ushort)ConstantTable.qd(19), (byte)ConstantTable.qd(21), dataOut, node);
        LockMemoryBank((ushort)ConstantTable.qd(19), node);
    }

    private void OnMinDimLevelRead(CommunicationMessage message)
    {
        // Only one byte of the reply is taken, then divided and rounded to undo the scaling
        // applied on write.
        int minDimLevelData = message.Data[ConstantTable.qd(9)];

        minDimLevelData = (int)Math.Round(minDimLevelData / ConstantTable.wy(0));

        gk(minDimLevelData);
    }
}
