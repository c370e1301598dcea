/*
 * Keeps one cached connection handle over a dongle interface that the constructor builds once from
 * the given factory and command handler. A handle is reused while its node's extended PAN id
 * matches the request, is replaced when the id differs, and is dropped when a Closed connection
 * event arrives.
 */
namespace ZigbeeIoLib.ConnectionController
{
    using global::ZigbeeIoLib.DongleCommandHandler;
    using global::ZigbeeIoLib.Proxies;
    using global::ZigbeeIoLib.Actions;

    using ZigBee;

    using Error = global::ZigbeeIoLib.Error;

    internal class ConnectionController : IConnectionController
    {
        private readonly DongleInterface dongleInterface;
        private ConnectionHandle connectionHandle;

        public ConnectionController(IDongleInterfaceFactory dongleInterfaceFactory, IDongleCmdHandler dongleCmdHandler)
        {
            this.dongleInterface = dongleInterfaceFactory.MakeDongleInterface(
                dongleCmdHandler);
        }

        public ConnectionHandle GetConnectionHandleNetwork(ulong extendedPanId)
        {
            // Example: a handle made for PAN id 0 is returned again for 0, but a request for 5
            // builds a new one; every handle shares the same dongle interface.
            if (this.connectionHandle == null || this.connectionHandle.Node.ExtendedPanId != extendedPanId)
            {
                this.connectionHandle = new ConnectionHandle(new ZigBeeNode(0, extendedPanId, ZigBeeNode.DeviceType.DEVICETYPE_ROUTER), this.dongleInterface);
            }

            return this.connectionHandle;
        }

        public void Release(ConnectionHandle handle)
        {
        }

        public void HandleConnectionEvent(object sender, ConnectionEventArgs args)
        {
            if (args.EventType == ConnectionEventType.Closed)
            {
                this.connectionHandle = null;
            }
        }

        public IStopwatch CreateStopwatch()
        {
            return new Stopwatch();
        }
    }
}
