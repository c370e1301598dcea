/*
 * Reuses MinDimLevelReader's read path and bank write, and overrides only SetMinDimLevel so that
 * it accepts levels from a different lower bound.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using Utility;

internal class ProgramMinDimLevelWriter : MinDimLevelReader
{
    public ProgramMinDimLevelWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }
    
    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Apart from this lower bound, taken from ConstantLookup.oe(0), the check, scaling and
        // queuing match the base method.
        if (minDimLevel < ConstantLookup.oe(0) || minDimLevel > ConstantLookup.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "MinimumDimLevelOneToTen", "2 - 10"));
        }
        var minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.ut(0));
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => OnMinDimLevelChanged(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }
}
