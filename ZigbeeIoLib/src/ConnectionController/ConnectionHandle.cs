/*
 * Bundles a ZigBee node with the DongleInterface used to reach it and a string-keyed set of
 * stopwatches, which starts empty and is filled by callers.
 */
using System.Collections.Generic;
using ZigbeeIoLib.Proxies;

namespace ZigbeeIoLib.ConnectionController
{
    internal class ConnectionHandle
    {
        public readonly ZigBeeNode Node;

        public ConnectionHandle(ZigBeeNode node, DongleInterface dongle)
        {
            Node = node;
            Dongle = dongle;
            Stopwatches = new Dictionary<string, IStopwatch>();
        }

        public DongleInterface Dongle { get; private set; }

        public IDictionary<string, IStopwatch> Stopwatches { get; private set; }
    }
}
