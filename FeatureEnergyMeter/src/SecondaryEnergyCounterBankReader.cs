/*
 * Adds no members; it only passes the communication manager to SecondaryBankReaderBase.
 */
using CommLayer;
using CommLayerInterface;
using FeatureEnergyMeter.Client;
using NetworkLayout;

class SecondaryEnergyCounterBankReader : SecondaryBankReaderBase
{
	public SecondaryEnergyCounterBankReader(ICommunicationManager commManager) : base(commManager) { }
}
