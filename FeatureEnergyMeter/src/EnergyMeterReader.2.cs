/*
 * Adds no behaviour of its own and only forwards the communication manager to MeterExtensionBase.
 */
using CommLayer;
using CommLayerInterface;
using Feature.FeatureGenerics;
using NetworkLayout;

internal class EnergyMeterReader : MeterExtensionBase
{
    public EnergyMeterReader(ICommunicationManager commManager) 
        : base(commManager)
    {
    }
}
