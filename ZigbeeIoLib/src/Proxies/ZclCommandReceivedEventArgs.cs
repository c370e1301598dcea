/*
 * Bundles a received ZCL command with its source address and the local destination endpoint, as
 * event data.
 */
using System;
using ZigBee;
using ZigBee.Zcl;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Event arguments required for ZclCommand Received Event.
    /// </summary>
    internal class ZclCommandReceivedEventArgs : EventArgs
    {
        public Address         sourceAddress;
        public byte            destinationEndpoint;
        public ZclCommand      zclCommand;

        /// <summary>
        /// Stores each argument as given; no copy or null check is made.
        /// </summary>
        public ZclCommandReceivedEventArgs(Address sourceAddress, byte destinationEndpoint, ZclCommand zclCommand)
        {
            this.sourceAddress        = sourceAddress;
            this.destinationEndpoint  = destinationEndpoint;
            this.zclCommand           = zclCommand;
        }
    }
}
