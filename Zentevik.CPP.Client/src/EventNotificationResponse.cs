using System.Linq;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the EventNotificationResponse structure
    /// This is the response containing status of an event sent from subscriber to publisher.
    /// </summary>
    public class EventNotificationResponse : ICallback
    {
        /// <summary>
        /// Callback invoked for the client process event notification response
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response of the event notification response</param>
        /// <param name="messageId">Message Identifier used for this instance of event notification operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // Only the status matters for this command; the handler always receives null as
                // the response object.
                callbackHandlerObj.Callback(commandId, status, messageId, null);
            }
        }
    }

}
