using System;
using ZigBee.Zcl;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// Event arguments required for ZclResult CallBack Event.
    /// </summary>
    internal class ZclResultCallbackEventArgs : EventArgs
    {
        /// <summary>
        /// The ZCL status is passed through as received.
        /// </summary>
        public ZclStatus  zclStatus;

        public ZclResultCallbackEventArgs(ZclStatus zclStatus)
        {
            this.zclStatus = zclStatus;
        }
    }
}
