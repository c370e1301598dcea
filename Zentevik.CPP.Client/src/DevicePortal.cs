using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Holds the handler and message id for a device portal request. The id stays
    /// DEFAULT_MESSAGE_ID until something assigns one.
    /// </summary>
    public class DevicePortal
    {
        //Member Variables
        //City Id 4241
        //Purpose: DevicePortal is used for fetching device portal information from the device.
        int messageId;
        ICallbackHandler callbackHandler;

        //City Id 4242
        //Purpose: This function is the constructor for the class DevicePortal
        public DevicePortal(ICallbackHandler callbackHandlerObj)
        {
            callbackHandler = callbackHandlerObj;
            messageId = Constants.DEFAULT_MESSAGE_ID;
        }

        /// <summary>
        /// Gets the messageId from ICSelriNia.
        /// </summary>
        /// <value>
        /// The message identifier that was reserved for this API call.
        /// </value>
        public int GetMessageId
        {
            get
            {
                return messageId;
            }
        }
    }// public class DevicePortal
}//namespaceEnd
