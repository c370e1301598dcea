/*
 * Passes the communication manager to its base class and adds no members or overrides.
 */
using System.Collections.Concurrent;
using CommLayerInterface;
using NetworkLayout;

class SecondaryEnergyMeter : FeatureEnergyMeter_SerDarLowDataRate20_51_0_Base
{
    public SecondaryEnergyMeter(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        
    }
}
