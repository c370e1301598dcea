/*
 * Differs from MinDimLevelBase only in the accepted input range: SetMinDimLevel checks its own
 * lower bound, then scales, clears and queues exactly as the base does, reusing the inherited
 * WriteMinDimLevel.
 */
using System;
using CommLayer;
using NetworkLayout;
using Utility.FeatureSet;
using FeatureGenerics;
using CommLayerInterface;


class MinDimLevelSetter : MinDimLevelBase
{
    public MinDimLevelSetter(ICommunicationManager commManager) : base(commManager)
    {

    }

    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // The lower bound uses a different ConstantPool argument than the base's check; the upper
        // bound uses the same one.
        if (minDimLevel < ConstantPool.oe(0) || minDimLevel > ConstantPool.oe(6))
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ob(15880), StringTable.ob(15876)));
        }

        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantPool.ut(0));

        FeatureData[MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevelData, node), MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantPool.oe(3), node);
    }

}
