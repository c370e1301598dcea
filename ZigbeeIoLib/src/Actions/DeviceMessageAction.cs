/*
 * Wraps a device-message callback together with the message it should receive as an IAction, so
 * the delivery runs whenever Execute is called.
 */
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Actions
{
    internal class DeviceMessageAction : IAction
    {
        private readonly DongleCommandHandler.DeviceMessageReceivedDelegate callback;
        private readonly DongleCommandHandler.DeviceMessage message;

        public DeviceMessageAction(DongleCommandHandler.DeviceMessageReceivedDelegate callback, DongleCommandHandler.DeviceMessage message)
        {
            this.callback = callback;
            this.message = message;
        }

        public void Execute()
        {
            // A null callback makes Execute do nothing.
            if (callback != null)
            {
                callback(message);
            }
        }
    }
}
