/*
 * Accepts a different minimum dim level range than MinDimLevelBank: only the lower bound of the
 * check differs, while scaling, reading and the unlock-write-lock sequence are inherited.
 */
using System;
using CommLayer;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using FeatureGenerics;

class MinDimLevelWriter : MinDimLevelBank
{

    /// <summary>
    /// Initializes a new instance of the <see cref="MinDimLevelWriter"/> class.
    /// </summary>
    public MinDimLevelWriter(ICommunicationManager commManager) : base(commManager) { }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Values outside the bounds throw before any FeatureData entry is cleared, so earlier
        // results stay in place.
        if (minDimLevel < ConstantProvider.qd(7) || minDimLevel > ConstantProvider.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.qa(13847), StringTable.qa(13835)));
        }
        else
        {
            // Math.Round with no mode rounds halves to even, so a product ending in .5 may round
            // down; the inherited read divides by the same factor.
            int minDimLevelData = (int)Math.Round(minDimLevel * ConstantProvider.wy(0));

            FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
            QueueAction(() => WriteMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Write, node);
        }
    }
}
