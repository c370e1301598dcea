using System;
using CommLayer;
using NetworkLayout;
using FeatureGenerics;
using Utility.ErrorLogger;
using CommLayerInterface;
using System.Collections.Generic;
using NetworkLayout.DataManagers;
using NetworkLayout.ThreadingUtilities;
using FeatureGenerics.AbstractBaseClasses;
using System.Collections;

/// <summary>Module Memory</summary>
internal class MinDimLevelFeature2 : MinDimLevelBankFeature
{
    #region constructors
    #region three source
    /// <param name="commManager">Specify a specific ICommunicationManager to use</param>
    public MinDimLevelFeature2(ICommunicationManager commManager) : base(commManager) { }
    #endregion
    #endregion

    #region public
    #region properties
    #endregion

    #region methods
    #region three source
    /// <summary>Queue setting the minimum dimming level on the module.</summary>
    /// <param name="minDimLevel">minimum dimming level value</param>
    /// <param name="node">the device that this action will be queued to execute on</param>
    /// <exception cref="ArgumentException">if minDimLevel is not in the correct range</exception>
    internal override void ApplyMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // Same as the base class except for a different lower bound and error labels; scaling,
        // clearing and queuing are unchanged.
        if (minDimLevel < ConstantTable.qd(7) || minDimLevel > ConstantTable.qd(17))
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange
                , Labels.qa(7577), Labels.qa(7557)));

        // The scale factor is the base class's, so OnMinDimLevelRead reverses it the same way.
        int minDimLevelData = (int)Math.Round(minDimLevel * ConstantTable.wy(0));
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();
        QueueAction(() => { WriteMinDimLevel(minDimLevelData, node); }, Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ConstantTable.qd(10), node);
    }
    #endregion
    #endregion
    #endregion
}
