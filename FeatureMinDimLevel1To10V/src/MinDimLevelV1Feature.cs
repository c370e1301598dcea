/*
 * Keeps V2's bank, read and write, but SetMinDimLevel rejects 0 and accepts 1 through 255 before
 * applying the same divide-by-ten scaling.
 */
using FeatureGenerics;
using System;
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

/// <summary>
/// The MinDimLevel feature for controllers.
/// </summary>
internal class MinDimLevelV1Feature : MinDimLevelV2Feature
{
    /// <inheritdoc/>
    public MinDimLevelV1Feature(ICommunicationManager commManager) : base(commManager)
    {
    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < 1 || minDimLevel > byte.MaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, nameof(minDimLevel), $"[{byte.MinValue}, {byte.MaxValue}]"));
        }
        // For example, 37 becomes 3.7 and rounds to 4.
        var data = (int) Math.Round(minDimLevel * .1);
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(data, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, ReadWriteStatus.Writing, node);
    }
}
