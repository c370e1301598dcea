/*
 * Overrides the inherited minimum dim level apply so that the range check uses a different lower
 * bound. The level is scaled by ConstantLookup.ut(0) and written later through the queued
 * WriteMinDimLevel, which unlocks the memory bank, writes it and locks it again.
 */
using System;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class MinDimLevelSetter : MinDimLevelBankHandler
{
    public MinDimLevelSetter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // The base version checks against oe(9) instead; input out of range throws before any
        // feature data is cleared or anything is queued.
        if (minDimLevel < ConstantLookup.oe(0) || minDimLevel > ConstantLookup.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "0%", "10%"));
        }
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.ut(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() =>
            WriteMinDimLevel(minDimLevelData, node),
            FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.OnlyWrite,
            node);
    }

}
