/*
 * Works like MinDimLevelMemoryBank and changes only the input range that ApplyMinDimLevel accepts;
 * the scaling, queuing, bank read and bank write all come from the base.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using Utility.FeatureSet;

internal class MinDimLevelCommand : MinDimLevelMemoryBank
{
    public MinDimLevelCommand(ICommunicationManager commManager) : base(commManager)
    {
    }

    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        if (minDimLevel < DeviceConstants.qd(7) || minDimLevel > DeviceConstants.qd(17))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStringLookup.qa(30910), ResourceStringLookup.qa(30890)));
        }

        // The level is scaled by the same factor as in the base and rounded to an integer before
        // it is queued.
        var minDimLevelData = (int)Math.Round(minDimLevel * DeviceConstants.wy(0));
        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => SendMinDimLevel(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)DeviceConstants.qd(10), node);
    }
}
