using System;
using System.Runtime.InteropServices;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Managed class for handling the Data Upload operation
    /// </summary>
    internal partial class DataUploadNative
    {
        /// <summary>
        /// These pointers refer to unmanaged memory that DataUploadFreeResources releases; after
        /// that they must not be used.
        /// </summary>
        private unsafe icpDataCollectionReqSt* pReq;          // Pointer to the request structure allocated in unmanaged code
        private unsafe icpDataCollectionRspSt* pRsp;          // Pointer to the response structure allocated in unmanaged code
        private unsafe sbyte* servTag;                        // Buffer which will hold the service tag

        private ICallbackHandler callbackHandler;             // Application supplied callback handler instance
        /// <summary>
        /// Method to cancel an ongoing upload operation
        /// </summary>
        internal unsafe int CancelUpload()
        {
            int result = 0;
            // Resources are freed before the native cancel is called, so no callback can reach
            // them after the cancel.
            DataUploadFreeResources(this.pReq, this.pRsp);
            result = Module1.icselriNiaCancelUpload();
            return result;
        }

        /// <summary>
        /// Method to handle the Data Upload response
        /// </summary>
        /// <param name="command">Command identifier</param>
        /// <param name="status">Error code of the upload operation</param>
        /// <param name="request">Pointer to the data upload request structure</param>
        /// <param name="response">Pointer to the data upload response structure</param>
        /// <param name="messageId">Unique message id for the data upload operation</param>
        internal unsafe void DataUploadCallbackHandler(Command command, Error status, void* request, void* response, int messageId)
        {
            DataUploadResponse uploadResponse = null;

            int chunkOffset;
            icpDataCollectionReqSt* reqRsp = (icpDataCollectionReqSt*)request;
            icpDataCollectionRspSt* uploadRsp = (icpDataCollectionRspSt*)response;

            // Built from the native response, so the callback sees the current chunk offset.
            uploadResponse = new DataUploadResponse(uploadRsp);

            // The callback runs first; it is where the application sets InputData and ChunkOffset
            // for the next chunk.
            uploadResponse.InvokeCallback(command, status, messageId, callbackHandler);

            // Only a request for more data keeps the native buffers alive; any other status ends
            // the upload and frees them.
            if ((Error)Error.ERROR_NEED_MORE_DATA_FOR_UPLOAD == status)
            {
                // If the application gave no data, only the chunk offset is passed back to native
                // code.
                if (null != uploadResponse.InputData)
                {
                    // Place the input data within the prepared blank buffer
                    Module1.memset(((IntPtr)(this.pReq->chunkBuff)), 0, this.pReq->chunkBuffSize);

                    // The copy is capped at the buffer size. For example, 5000 bytes into a
                    // 4096-byte buffer copies 4096.
                    chunkOffset = (uploadResponse.InputData.Length <= this.pReq->chunkBuffSize) ? (int)uploadResponse.InputData.Length : this.pReq->chunkBuffSize;

                    IntPtr destPtr = (IntPtr)this.pReq->chunkBuff;

                    Marshal.Copy(uploadResponse.InputData, 0, destPtr, chunkOffset);

                    // Inform the native code that more data is to be sent                   
                    this.pReq->chunkBuffSize = chunkOffset;
                    // chunkBuffSize now holds the copied count, so this compares the supplied
                    // length against the bytes actually sent.
                    if (uploadResponse.InputData.Length > this.pReq->chunkBuffSize)
                    {
                        // The offset is pulled back by the bytes not sent. In the example above,
                        // 904 bytes are subtracted so they can be supplied again.
                        uploadResponse.ChunkOffset = (uint)(uploadResponse.ChunkOffset - (uint)(uploadResponse.InputData.Length - this.pReq->chunkBuffSize));
                    }
                }

                // The native layer reads the offset from the response structure to place the next
                // chunk.
                this.pRsp->chunkOffset = (uint)uploadResponse.ChunkOffset;
            }
            else
            {
                // Free the internal structure allocated for any ongoing operation
                DataUploadFreeResources(reqRsp, uploadRsp);
            }
        }
    }

}
