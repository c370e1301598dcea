/*
 * Builds a traceability session: a Bluetooth connection gets the handler, any other connection
 * type gets the stub controller.
 */
using CommLayer;
using CommLayerInterface;

internal static class ProgrammerFactory
{
    internal static TraceabilitySessionBase Create(ICommunicationManager commManager)
    {
        return commManager.CurrentCommType == CommType.Bluetooth ? new TraceabilityHandler() : new TraceabilityStubController();
    }
}
