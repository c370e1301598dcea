/*
 * Carries one ZigBeeNode together with the result error code from ResultEventArgs.
 */
namespace ZigbeeIoLib.Proxies
{
    internal class DeviceDataEventArgs : ResultEventArgs
    {
        public ZigBeeNode zigbeeNode;
        public DeviceDataEventArgs(ZigBeeNode zigbeeNode, Error error)
            : base(error)
        {
            this.zigbeeNode = zigbeeNode;
        }
    }
}
