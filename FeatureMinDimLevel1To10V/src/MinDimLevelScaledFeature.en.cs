/*
 * Inherits the bank write and the read handling of MinDimLevelFeature and changes only the
 * accepted input range of ApplyMinDimLevelSetting, whose lower bound uses a different constant.
 */
using System;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MinDimLevelScaledFeature : MinDimLevelFeature
{
    public MinDimLevelScaledFeature(ICommunicationManager commManager) : base(commManager) { }

    internal override void ApplyMinDimLevelSetting(int minDimLevel, NetworkNode node)
    {
        // Past this range check, the scaling, clearing and queuing match the base method step for
        // step.
        if (minDimLevel < ConstantProvider.oe(0) || minDimLevel > ConstantProvider.oe(6))
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ob(8659), StringTable.ob(8687)));

        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantProvider.ut(0));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantProvider.oe(3), node);
    }
}
