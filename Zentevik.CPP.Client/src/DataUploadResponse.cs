using System;
using System.Linq;
using System.Runtime.InteropServices;
namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the DataUploadResponse structure
    /// </summary>
    public class DataUploadResponse : ICallback
    {
        private string guid;         // String representation of Guid
        private uint chunkOffset;    // Current offset within the chunk to which data needs to be copied for uploading
        private byte[] inputData;    // Chunk of data to be copied to chunkOffset during upload

        /// <summary>
        /// Constructor for the DataUploadResponse class.
        /// Initializes the class members by unmarshalling data from the native icpDataCollectionRspSt structure.
        /// </summary>
        /// <param name="response"> Pointer to a unmanaged memory allocated in native code</param>
        internal unsafe DataUploadResponse(icpDataCollectionRspSt* response)
        {
            // A null response leaves every field at its default: a null Guid, a ChunkOffset of
            // zero and no InputData.
            if (IntPtr.Zero != (IntPtr)response)
            {
                IntPtr byteptrGuid = (IntPtr)response->guid;

                // The guid is read as a null-terminated ANSI string; a null native pointer yields
                // a null Guid.
                this.guid = Marshal.PtrToStringAnsi(byteptrGuid);
                this.chunkOffset = response->chunkOffset;
                // InputData starts empty; the application callback fills it with the next chunk
                // when the native layer asks for more upload data.
                this.inputData = null;
            }
        }

        public string Guid
        {
            get { return guid; }
        }

        public uint ChunkOffset
        {
            get { return chunkOffset; }
            set { this.chunkOffset = value; }
        }

        public byte[] InputData
        {
            get { return inputData; }
            set { this.inputData = value; }
        }

        /// <summary>
        /// Callback invoked for the client process data upload response
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response for the upload response</param>
        /// <param name="messageId">Message Identifier used for this instance of upload operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // This object is always passed to the handler, whatever the status, so the
                // application can supply InputData and adjust ChunkOffset.
                callbackHandlerObj.Callback(commandId, status, messageId, this);
            }
        }

    }
}
