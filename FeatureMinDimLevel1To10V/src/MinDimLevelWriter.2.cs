/*
 * Subclass of MinDimLevelBankFeature whose SetMinDimLevel repeats the base's range check, 2.54
 * scaling and queued bank 7 write, while reads go through the inherited InternalGet.
 */
using System;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using MinDimLevelOneToTenVolt = Utility.FeatureSet.MinDimLevelOneToTenVolt;

internal class MinDimLevelWriter : MinDimLevelBankFeature
{
    public MinDimLevelWriter(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <inheritdoc/>
    internal override void SetMinDimLevel(int minDimLevel, NetworkLayout.NetworkNode node)
    {
        // Values outside 0-6 throw before the feature data is cleared or anything is queued.
        if (minDimLevel < 0 || minDimLevel > 6)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, MinDimLevelOneToTenVolt.MinDimLevel, "0-6"));

        int minDimLevelData = (int)Math.Round(minDimLevel * 2.54);

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Writing, node);
    }
}
