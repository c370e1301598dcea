namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for Credential provisioni response
    /// </summary>
    public class KeyProvisioningResponse : ICallback
    {
        /// <summary>
        /// These internal fields are filled by code inside the assembly after construction; the
        /// constructor sets none of them.
        /// </summary>
        internal string eui64;
        internal string productId;
        internal string prid;
        /// <summary>
        /// The constructor is internal, so only the wrapper creates these responses.
        /// </summary>
        internal KeyProvisioningResponse()
        {
        }
        /// <summary>
        /// Get eui64
        /// </summary>
        /// <returns></returns>
        public string GetEui64()
        {
            return eui64;
        }

        /// <summary>
        /// Get product Id
        /// </summary>
        /// <returns></returns>
        public string GetProductId()
        {
            return productId;
        }

        /// <summary>
        /// Get prid
        /// </summary>
        /// <returns></returns>
        public string GetPrid()
        {
            return prid;
        }

        /// <summary>
        /// Invoke callback method.This method calls the callback method defined by the user in the managed layer.
        /// </summary>
        /// <param name="commandId">Command id of the received response.</param>
        /// <param name="status">Error code of the key provisioning command.</param>
        /// <param name="messageId">Message identifier of the http request/response.</param>
        /// <param name="callbackHandlerObj">Contains pointer to the user implemneted callback method.</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // This object is passed for every status, so the identifiers may be null on
                // failure.
                callbackHandlerObj.Callback(commandId, status, messageId, this);
            }
        }
    }

    /// <summary>
    /// Wrapper class for Credential deprovisioni response.
    /// </summary>
    public class KeyDeProvisioningResponse : ICallback
    {
        /// <summary>
        /// This response has no fields; it exists so deprovisioning has an ICallback to dispatch
        /// through.
        /// </summary>
        internal KeyDeProvisioningResponse()
        {
        }
        /// <summary>
        /// Invoke callback method.This method calls the callback method defined by the user in the managed layer.
        /// </summary>
        /// <param name="commandId">Command id of the received response.</param>
        /// <param name="status">Error code of the key deprovisioning command.</param>
        /// <param name="messageId">Message identifier of the http request/response.</param>
        /// <param name="callbackHandlerObj">Contains pointer to the user implemneted callback method.</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // This object is always passed, even though it carries no data.
                callbackHandlerObj.Callback(commandId, status, messageId, this);
            }
        }
    }
}
