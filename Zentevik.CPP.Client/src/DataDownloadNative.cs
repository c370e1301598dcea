/*
 * Wraps the client library's chunked data download. DownloadDataNative fills a native request
 * struct with the service tag, query, chunk length, offset, size and a zeroed chunk buffer, then
 * calls icselriNiaDownloadData. When the library answers API_PENDING, the instance is registered
 * in ICSelriNiaCache under the returned message id so that a later callback can reach
 * DataDownloadCallbackHandler. The request, response and service tag buffers are held in fields
 * shared by the request path, the callback and DataDownloadFreeResources. The callback can run
 * once per chunk, and memory is released only when a response is flagged last or when the request
 * fails.
 */
using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal class DataDownloadNative
    {
        /// <summary>
        /// Caller-supplied handler that receives each DataDownloadResponse built in the callback.
        /// </summary>
        private ICallbackHandler callbackHandler;

        /// <summary>
        /// Request and response structs must already exist before DownloadDataNative runs; the
        /// method zeroes and fills them but does not create them.
        /// </summary>
        unsafe icpDownloadDataReqSt* pDownloadDataReq;
        unsafe icpDownloadDataRspSt* pDownloadDataRsp;
        unsafe sbyte* servTag;

        /// <summary>
        /// On success it returns API_PENDING with the library's message id in *pMessageId; on
        /// failure it returns an error code and *pMessageId holds the value from SetErrorDetails
        /// instead.
        /// </summary>
        internal unsafe int DownloadDataNative(string serviceTag, string query, uint chunkLength, uint offset, uint size, int* pMessageId)
        {
            // Stays ERROR_GENERIC if an exception is thrown before the library call, and the catch
            // block then returns it.
            int iClientLibRetVal = (int)Error.ERROR_GENERIC;
            ICSelriNiaCacheData msgObj = null;

            // If either struct is missing, whatever does exist is freed and ERR_INTERNAL is
            // returned before any locking.
            if (IntPtr.Zero == (IntPtr)pDownloadDataReq ||
                (IntPtr.Zero == (IntPtr)pDownloadDataRsp)
               )
            {
                DataDownloadFreeResources(pDownloadDataReq, pDownloadDataRsp);
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER,
                                        icpCommandEn.DATA_DOWNLOAD);
                return (int)CallStatus.ERR_INTERNAL;
            }

            // Zeroing leaves query and data null unless they are set below, so the free routine
            // never reads leftover pointers from an earlier request.
            NvmManager.memset(pDownloadDataReq, 0, (uint)sizeof(icpDownloadDataReqSt));
            NvmManager.memset(pDownloadDataRsp, 0, (uint)sizeof(icpDownloadDataRspSt));

            try
            {
                //XML Service Tag
                if (!string.IsNullOrEmpty(serviceTag))
                {
                    // The buffer is fixed at MAX_SERVICE_ID bytes, and CopyString is given the
                    // same limit.
                    servTag = (sbyte*)NvmManager.@new(Constants.MAX_SERVICE_ID);
                    if (IntPtr.Zero == (IntPtr)servTag)
                    {
                        DataDownloadFreeResources(pDownloadDataReq, pDownloadDataRsp);
                        *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER, icpCommandEn.DATA_DOWNLOAD);
                        return (int)CallStatus.ERR_INTERNAL;
                    }

                    MarshalExt.CopyString(serviceTag, servTag, Constants.MAX_SERVICE_ID);
                }

                if (!string.IsNullOrEmpty(query))
                {
                    // One extra byte holds the terminator: a query of length 3 gets 4 bytes, which
                    // are zeroed, and CopyString is limited to those 4.
                    pDownloadDataReq->query = (sbyte*)NvmManager.@new(Convert.ToUInt32((query.Length+1)));
                    if (IntPtr.Zero == (IntPtr)pDownloadDataReq->query)
                    {
                        DataDownloadFreeResources(pDownloadDataReq, pDownloadDataRsp);
                        *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER, icpCommandEn.DATA_DOWNLOAD);
                        return (int)CallStatus.ERR_INTERNAL;
                    }

                    NvmManager.memset(pDownloadDataReq->query, 0, (uint)(query.Length+1)); 
                    MarshalExt.CopyString(query, pDownloadDataReq->query, query.Length+1);
                }

                pDownloadDataReq->chunkLength = chunkLength;

                pDownloadDataReq->offset = offset;
                pDownloadDataReq->size = size;
      
                // The chunk buffer is chunkLength bytes; the library fills it and the callback
                // clears it after each delivered chunk.
                pDownloadDataReq->data = (void*)NvmManager.@new(chunkLength); 
                if (IntPtr.Zero == (IntPtr)pDownloadDataReq->data)
                {
                    DataDownloadFreeResources(pDownloadDataReq, pDownloadDataRsp);
                    *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER, icpCommandEn.DATA_DOWNLOAD);
                    return (int)CallStatus.ERR_INTERNAL;
                }

                NvmManager.memset(pDownloadDataReq->data, 0, (uint)chunkLength);

                // The cache lock is taken before the library call and held until the entry is
                // added, so a GetObjectFromCache lookup for the new message id, which takes the
                // same lock, cannot happen before it is registered.
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
                iClientLibRetVal = (int)NativeICPWrapper.icselriNiaDownloadData(servTag, pDownloadDataReq, pDownloadDataRsp, pMessageId);
                  
                //Send free call for error case
                if ((int)CallStatus.API_PENDING != iClientLibRetVal)
                {
                    // Any status other than API_PENDING means no cache entry is made, so memory is
                    // freed and the lock is released here.
                    DataDownloadFreeResources(pDownloadDataReq, pDownloadDataRsp);
                    System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
                    return iClientLibRetVal;
                }

                /*if request is successful,client library returns pending status and message ID. To associate the
                callback with the API, insert the message ID in the cache along with callback details.*/
                Error ret = Error.SUCCESS;
                msgObj = new ICSelriNiaCacheData();
                msgObj.messageId = *pMessageId;
                msgObj.nativeObj = this;

                // AddObjectToCache releases the lock in its finally block whether or not the
                // insert succeeds, so no Exit follows here.
                ret = ICSelriNiaCache.AddObjectToCache(msgObj);
                if (Error.SUCCESS != ret)
                {
                    // The cache error replaces API_PENDING as the return value, and the buffers
                    // are freed because no callback can find this instance.
                    iClientLibRetVal = (int)ret;
                    //Free memory allocated and return error
                    DataDownloadFreeResources(pDownloadDataReq, pDownloadDataRsp);
                    *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_TABLE_INSERT,
                                                                icpCommandEn.DATA_DOWNLOAD);
                }

                return iClientLibRetVal;
            }
            catch (Exception)
            {
                // Releases the lock only if this thread still holds it, which covers a throw
                // between Enter and AddObjectToCache.
                ICSelriNiaCache.ExitIfEntered();
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_CLIENT_WRAPPER_EXCEPTION,
                                        icpCommandEn.DATA_DOWNLOAD);
                return iClientLibRetVal;
            }
        }
        //City Id 4154
        //Purpose: This function deletes all allocated memory
        unsafe void DataDownloadFreeResources(icpDownloadDataReqSt* pReq, icpDownloadDataRspSt* pRsp)
        {
            // Inner buffers are reached through pReq, so they are freed only when the struct is
            // non-null; the two structs and servTag are then freed without a check.
            if (IntPtr.Zero != (IntPtr)pReq)
            {
                NvmManager.delete(pReq->data);
                NvmManager.delete(pReq->query);
            }

            NvmManager.delete(pReq);
            NvmManager.delete(pRsp);
            NvmManager.delete(servTag);
        }
        //City Id 4155
        //Purpose: This function is the callback handler for DataDownload API
        internal unsafe void DataDownloadCallbackHandler(Command command,
                                        Error status, void* request,
                                        void* response,
                                        int messageId)
        {
            // Casts the library's untyped pointers back to the structs this class passed in.
            icpDownloadDataReqSt* request1 = (icpDownloadDataReqSt*)request;
            icpDownloadDataRspSt* rsp = (icpDownloadDataRspSt*)response;
            DataDownloadResponse dataResponse = null;
            
            // The response is built from both structs and delivered to the caller's handler before
            // the chunk buffer is cleared.
            dataResponse = new DataDownloadResponse(request1,rsp);
            dataResponse.InvokeCallback(command, status, messageId,
                                                  callbackHandler);

            // Clearing the buffer readies it for the next chunk of the same download.
            NvmManager.memset(request1->data, 0, request1->chunkLength);

            // Only the final chunk frees the request, response and service tag; earlier chunks
            // keep them alive for further callbacks.
            if (1 == rsp->last)
            {
                DataDownloadFreeResources(request1, rsp);
            }
        }
    }//class DataDownloadNative
}//namespaceEnd
