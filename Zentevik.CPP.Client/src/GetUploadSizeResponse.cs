using System.Linq;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the GetUploadSizeResponse structure
    /// </summary>
    public class GetUploadSizeResponse : ICallback
    {
        private uint uploadedSize;   // Data size already uploaded

        /// <summary>
        /// Constructor for the GetUploadSizeResponse class.
        /// Initializes the class members by unmarshalling data from the native icpDataCollectionUploadSzRspSt structure.
        /// </summary>
        /// <param name="response">Pointer to a unmanaged memory allocated in native code</param>
        internal unsafe GetUploadSizeResponse(icpDataCollectionUploadSzRspSt* response)
        {
            // The upload size is read from the native downloadSize field. The response pointer is
            // not checked, so it must be non-null.
            this.uploadedSize = response->downloadSize;
        }

        /// <summary>
        /// Number of bytes uploaded so far
        /// </summary>
        public uint UploadedSize
        {
            get { return uploadedSize; }
        }

        /// <summary>
        /// Callback invoked for the client process data size response
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response for the upload response</param>
        /// <param name="messageId">Message Identifier used for this instance of upload operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // On any status other than SUCCESS the handler receives null instead of this
                // object, so it must check the status before reading UploadedSize.
                if (Error.SUCCESS == status)
                {
                    callbackHandlerObj.Callback(commandId, status, messageId, this);
                }
                else
                {
                    callbackHandlerObj.Callback(commandId, status, messageId, null);
                }
            }
        }
    }
}
