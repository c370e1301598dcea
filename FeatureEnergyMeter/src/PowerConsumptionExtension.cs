/*
 * Extends the actual power feature without adding members, so it inherits its data table and
 * queued read unchanged.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class PowerConsumptionExtension : ActualPowerFeature
{
    #region Constructors and Destructors and CreateDeviceOperationInstance()

    /// <summary>
    /// The base constructor chain registers the actual power consumption table in FeatureData.
    /// </summary>
    public PowerConsumptionExtension(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    #endregion
}
