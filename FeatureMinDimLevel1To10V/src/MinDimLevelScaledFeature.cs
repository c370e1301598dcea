/*
 * Differs from MinDimLevelFeature only in ApplyMinDimLevel, whose lower bound comes from pd(0)
 * rather than pd(10). Scaling, queuing, the bank and the read and write methods are inherited
 * unchanged.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimLevelScaledFeature : MinDimLevelFeature
{
    public MinDimLevelScaledFeature(ICommunicationManager commManager) : base(commManager)
    {
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Both bounds are inclusive.
        if (minDimLevel < ConstantLookup.pd(0) || minDimLevel > ConstantLookup.pd(7))
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, minDimLevel, "Min Dim Level (1-10V)"));
        }

        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantLookup.vu(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() =>
        {
            WriteMinDimLevel(minDimLevelData, node);
        }, FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
    }
}
