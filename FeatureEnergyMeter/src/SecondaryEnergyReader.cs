/*
 * Wraps CommandWriterBase, only passing the communication manager to its constructor.
 */
using CommLayerInterface;
using NetworkLayout;
using CommLayer;

internal class SecondaryEnergyReader : CommandWriterBase
{
    public SecondaryEnergyReader(ICommunicationManager commManager) : base(commManager)
    {

    }
}
