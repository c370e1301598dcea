namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the ClientResetResponse structure
    /// </summary>
    public class ClientResetResponse : ICallback
    {
        /// <summary>
        /// Callback invoked for the client process reset response
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response of the Reset command</param>
        /// <param name="messageId">Message Identifier used for this instance of Reset operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // A reset carries no payload, so the handler always gets null as the response
                // object, whatever the status.
                callbackHandlerObj.Callback(commandId, status, messageId, null);
            }
        }
    }
}
