using System;

using CommLayer;
using CommLayerInterface;

using FeatureGenerics;

using NetworkLayout;

/// <summary>
/// MinDimLevelOneToTenVolt feature with its own lower limit
/// </summary>
internal class MinDimLevelSetter : MinDimLevelReader
{
    #region constructors
    /// <summary>
    /// Reuses the bank layout, scaling and callback of MinDimLevelReader and replaces only the
    /// lower limit of the accepted range.
    /// </summary>
    public MinDimLevelSetter(ICommunicationManager commManager) : base(commManager)
    {
    }
    #endregion

    #region methods
    /// <summary>
    /// Verifies validity of the minDimLevel and queues the write request
    /// </summary>
    /// <param name="minDimLevel">Minimum dimming level of EB</param>
    internal override void SetMinDimLevel(int minDimLevel, NetworkNode node)
    {
        // verify valid range of the parameter
        if (minDimLevel < ProtocolConstants.GetInt(7) || minDimLevel > ProtocolConstants.GetInt(17))
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringKeys.Get(33089), StringKeys.Get(33213)));

        // calculates value from percentage to device data
        int minDimLevelData = (int)Math.Round(minDimLevel * ProtocolConstants.GetDouble(0));

        // The range check must throw before this line, so an invalid request leaves the stored
        // value untouched.
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // sends requests to write requested value to data register
        base.QueueAction(() => WriteMinDimLevelBank(minDimLevelData, node), Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, (ReadWriteStatus)ProtocolConstants.GetInt(10), node);
    }
    #endregion
}
