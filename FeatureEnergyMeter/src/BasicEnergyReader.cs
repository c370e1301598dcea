/*
 * Defines a memory-free reader built only on the command protocol.
 */
using CommLayer;

internal class BasicEnergyReader : CommandProtocol
{
    public BasicEnergyReader(ICommunicationManager commManager)
        : base(commManager)
    {
    }
}
