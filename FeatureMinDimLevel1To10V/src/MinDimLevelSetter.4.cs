/*
 * Overrides the base class's ApplyMinDimLevelFeature with a range check whose lower bound comes
 * from ParameterCodes.oe(0) and with other message strings, and inherits the bank read and the
 * scaled two-byte write unchanged.
 */
using FeatureGenerics;
using Utility;
using CommLayer;
using CommLayerInterface;
using System;
using NetworkLayout;
using Utility.SystemSettings.ICDFeatureLogicDataSourceSetting;

/// <summary>
/// This class handles the setting and reading of the min dim level. 
/// no access to the enable feature
/// </summary>
internal class MinDimLevelSetter : MinDimLevelFeatureBase
{
    public MinDimLevelSetter(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    internal override void ApplyMinDimLevelFeature(int minDimLevel, NetworkNode node)
    {
        int minDimLevelData = (int)Math.Round(minDimLevel * ParameterCodes.ut(0));

        // An out-of-range value throws before FeatureData is cleared or an action is queued;
        // otherwise the scaled value from above is written by the inherited WriteMinDimLevel.
        if (minDimLevel < ParameterCodes.oe(0) ||
            minDimLevel > ParameterCodes.oe(6))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                StringLookup.ob(31091), StringLookup.ob(31047)));

        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => WriteMinDimLevel(minDimLevelData, node),
             FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ParameterCodes.oe(3), node);
    }
}
