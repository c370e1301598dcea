using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the DataDownloadResponse structure
    /// </summary>
    public class DataDownloadResponse : ICallback
    {
        private uint totalSize;                      // Total data size to be downloaded
        private bool isDownloadComplete;             // Flag to indicate that download of full data is  completed 
        private uint currentChunkLength;             // Length of the current data chunk downloaded
        private byte[] data;                          // Data chunk buffer

        /// <summary>
        /// Constructor for the DataDownloadResponse class.
        /// Initializes class members by copying data from unmanaged structures allocated in native code.
        /// </summary>
        /// <param name="pReq">Pointer to the request structure allocated in unmanaged code</param>
        /// <param name="pRsp">Pointer to the response structure allocated in unmanaged code</param>
        internal unsafe DataDownloadResponse(icpDownloadDataReqSt* pReq, icpDownloadDataRspSt* pRsp)
        {
            // With a null response every field keeps its default and the data is null.
            if (IntPtr.Zero != (IntPtr)pRsp)
            {
                this.totalSize = pRsp->downloadSize;
                // Any non-zero native flag counts as complete, not only 1.
                this.isDownloadComplete = (0 != pRsp->downloadCompleteFlag) ? true : false;
                this.currentChunkLength = pRsp->lengthBytesRead;

                // The chunk bytes sit in the request's inputData buffer, not in the response, so
                // both pointers are needed to fill the data.
                if (IntPtr.Zero != (IntPtr)pReq)
                {
                    if (IntPtr.Zero != (IntPtr)pReq->inputData)
                    {
                        // The array is sized by lengthBytesRead, so a zero-length read gives an
                        // empty array, not null.
                        data = new byte[pRsp->lengthBytesRead];
                        if(null != data)
                        {
                            IntPtr destPtr = (IntPtr)pReq->inputData;
                            
                            // The native buffer must hold at least lengthBytesRead bytes. The cast
                            // to int assumes the length stays below 2^31.
                            Marshal.Copy(destPtr, data, 0, (int)pRsp->lengthBytesRead);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Total bytes of the downloaded stream
        /// </summary>
        public uint GetTotalSize
        {
            get { return totalSize; }
        }
        /// <summary>
        /// Flag to indicate that stream download is completed
        /// </summary>
        public bool GetIsDownloadCompleteFlag
        {
            get { return isDownloadComplete; }
        }
        /// <summary>
        /// Size of the data chunk downloaded
        /// </summary>
        public uint GetCurrentChunkLength
        {
            get { return currentChunkLength; }
        }
        /// <summary>
        /// Unsigned byte data chunk of the downloaded stream
        /// </summary>
        public byte[] GetData
        {
            get { return data; }
        }

        /// <summary>
        /// Callback invoked for the client process data download response
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response for the download response</param>
        /// <param name="messageId">Message Identifier used for this instance of download operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // This object is passed even on failure; data may be null when no request buffer
                // was given.
                callbackHandlerObj.Callback(commandId, status, messageId, this);
            }
        }
    }

}
