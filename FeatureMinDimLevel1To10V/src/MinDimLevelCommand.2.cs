/*
 * Reuses MinDimLevelMemoryCommand's bank, scaling, read and write, and changes only the lower
 * bound that ApplyMinDimLevel accepts.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using Utility;

#pragma warning disable 1591

internal class MinDimLevelCommand : MinDimLevelMemoryCommand
{
    public MinDimLevelCommand(CommLayer.ICommunicationManager commManager) : base(commManager)
    {

    }

    /* MIN DIM LEVEL */
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // An out-of-range level throws before anything is cleared or queued.
        if ((minDimLevel < ConstantTable.qd(7)) || (minDimLevel > ConstantTable.qd(17)))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.qa(25253), StringLookup.qa(25241)));
        }

        // Math.Round defaults to banker's rounding, so a product ending in exactly .5 goes to the
        // nearest even integer.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantTable.wy(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.qd(10), node);
    }
}
