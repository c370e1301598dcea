/*
 * Energy reader that adds nothing to NetworkEnergyReaderBase, only passing the manager to it.
 */
using CommLayer;
using NetworkLayout;

class SimpleEnergyReader : NetworkEnergyReaderBase
{
	public SimpleEnergyReader(ICommunicationManager commManager)
		: base(commManager)
	{
	}
}
