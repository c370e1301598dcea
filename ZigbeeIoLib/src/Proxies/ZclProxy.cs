using System;
using System.Collections.Generic;
using Zentevik.FlexUnit;
using ZigBee;
using ZigBee.Zcl;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    /// <summary>
    /// ZCL frames, as hex text, sent through the dongle, and the frames it receives:
    /// "[Zcl,Receive,IND,source network address,source endpoint,destination endpoint,cluster,frame]".
    /// </summary>
    internal class ZclProxy : DongleProxy
    {
        private byte zclSequenceNumber;

        public ZclProxy(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner)
            : base(dongleCmdHandler, actionRunner, "Zcl")
        {
            dongleCmdHandler.RegisterMessageHandler(new Command(CommandOptions.Partial, Component, "Receive", new object[] { "IND" }),
                                                    DongleMessage.Parse, HandleReceive);
        }

        /// <summary>
        /// Raised on the action runner for every frame received.
        /// </summary>
        public event EventHandler<ZclCommandReceivedEventArgs> ZclCommandReceived;

        /// <summary>
        /// The ZCL sequence number for the next request; it wraps after 255.
        /// </summary>
        public byte GetNextSequenceNumber()
        {
            return ++zclSequenceNumber;
        }

        /// <summary>
        /// Sends the frame from the dongle's source endpoint; the callback gets the ZCL status
        /// the dongle reports for the send, not the device's reply.
        /// </summary>
        public void SendZclCommand(Address destination, byte sourceEndpoint, ZclCommand zclCommand, EventHandler<ZclResultCallbackEventArgs> callback)
        {
            Request("Send", ShortTimeout,
                    (error, data) => callback(this, new ZclResultCallbackEventArgs(error == Error.ERR_OK ? (ZclStatus)Number(data, 0) : ZclStatus.FAILURE)),
                    Arguments(destination, sourceEndpoint, Hex((ushort)zclCommand.ClusterId), Hex(zclCommand.ToBytes())));
        }

        private void HandleReceive(DeviceMessage message)
        {
            List<string> indication = ((DongleMessage)message).Arguments;
            if (indication.Count < 6)
            {
                return;
            }
            ZclCommand zclCommand = new ZclCommand((ZclClusterId)Number(indication, 4), Bytes(indication[5]));
            Address source = Address.Short((ushort)Number(indication, 1), (byte)Number(indication, 2));
            EventHandler<ZclCommandReceivedEventArgs> handler = ZclCommandReceived;
            if (handler != null)
            {
                handler(this, new ZclCommandReceivedEventArgs(source, (byte)Number(indication, 3), zclCommand));
            }
        }
    }
}
