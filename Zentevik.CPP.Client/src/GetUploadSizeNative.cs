using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal class GetUploadSizeNative
    {
        private ICallbackHandler callbackHandler;

        //City Id 4271
        //Purpose: GetUploadSizeNative is used for getting upload size of the file
        //uploaded for DCM request.
        //It performs:
        // 1. Getting upload size from the device, 
        unsafe icpDataCollectionUploadSzReqSt* pReq;
        unsafe icpDataCollectionUploadSzRspSt* pRsp;
        unsafe sbyte* servTag;

        //City Id 4272
        //Purpose: This function get upload size of the file uploaded for DCM request 
        internal unsafe int GetUploadedSize(string serviceTag, 
            string guid, int* messageId)
        {

            // Only the request buffer is checked; pRsp is passed to the native call without a
            // check.
            if (IntPtr.Zero == (IntPtr)pReq)
            {
                *messageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER, icpCommandEn.GET_DATA_COL_UPLOAD_SZ);
                return (int)CallStatus.ERR_INTERNAL;
            }
                       
            int iClientLibRetVal = (int)Error.ERROR_GENERIC;
            ICSelriNiaCacheData msgObj = null;

            try
            {
                //XML Service Tag
                if (!string.IsNullOrEmpty(serviceTag))
                {
                      // Filled only when a tag is given; an empty tag leaves servTag as it was.
                      servTag = (sbyte*)NvmManager.@new(Constants.MAX_SERVICE_ID);
                    if (IntPtr.Zero == (IntPtr)servTag)
                    {
                        *messageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER, 
                                                                   icpCommandEn.GET_DATA_COL_UPLOAD_SZ);
                        return (int)CallStatus.ERR_INTERNAL;
                    }

                    MarshalExt.CopyString(serviceTag, servTag, Constants.MAX_SERVICE_ID);
                }

                // A guid is mandatory. Empty or null returns ERR_INVALID_INPUT before the lock is
                // taken.
                if (!string.IsNullOrEmpty(guid))
                {
                    MarshalExt.CopyString(guid, pReq->guid,Constants.ICP_DATA_COL_GUID_SIZE);
                }
                else
                {
                    *messageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_INVALID_INPUT, 
                                                                icpCommandEn.GET_DATA_COL_UPLOAD_SZ);
                    return (int)CallStatus.ERR_INVALID_INPUT;
                }

                // The lock is released by AddObjectToCache on success or by the non-pending
                // branch.
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
                iClientLibRetVal = (int)NativeICPWrapper.icselriNiaGetUploadedSize(servTag, 
                                                                                  pReq, 
                                                                                  pRsp, 
                                                                                  messageId);
                //Send free call for error case
                if ((int)CallStatus.API_PENDING != iClientLibRetVal)
                {
                    GetUploadSizeFreeResouces(pReq, pRsp);
                    System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
                    return iClientLibRetVal;
                }

                //On pending response insert for call back.
                Error ret = Error.SUCCESS;
                //Request is successful, client library returns pending status and message ID. To associate the 
                //callback with the API insert the message ID in the cache along with callback details.
                msgObj = new ICSelriNiaCacheData();
                msgObj.messageId = *messageId;
                msgObj.nativeObj = this;

                ret = ICSelriNiaCache.AddObjectToCache(msgObj);
                if (Error.SUCCESS != ret)
                {
                    iClientLibRetVal = (int)ret;
                    //Free memory allocated and return error
                    GetUploadSizeFreeResouces(pReq, pRsp);
                    *messageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_TABLE_INSERT, 
                                                               icpCommandEn.GET_DATA_COL_UPLOAD_SZ);
                }

                return iClientLibRetVal;
            }
            catch (Exception)
            {
                ICSelriNiaCache.ExitIfEntered();
                *messageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_CLIENT_WRAPPER_EXCEPTION, 
                                                          icpCommandEn.GET_DATA_COL_UPLOAD_SZ);
                return iClientLibRetVal;
            }
        }

        //City Id 4273
        //Purpose: This function deletes all allocated memory
        unsafe void GetUploadSizeFreeResouces(icpDataCollectionUploadSzReqSt* pReq, 
                                                       icpDataCollectionUploadSzRspSt* pRsp)
        {
            
            // Every pointer is checked for zero before it is deleted, so cleanup works on partly
            // allocated state.
            if (IntPtr.Zero != (IntPtr)servTag)
            {
                NvmManager.delete(servTag);
            }

            if (IntPtr.Zero != (IntPtr)pReq)
            {
                NvmManager.delete(pReq);
            }

            if (IntPtr.Zero != (IntPtr)pRsp)
            {
                NvmManager.delete(pRsp);
            }
          
        }
     
        //City Id 4204
        //Purpose: This function is the callback handler for GetUploadedSize API
        internal unsafe void GetUploadSizeCallbackHandler(Command command, Error status, 
                                                        void* request, void* response, 
                                                        int messageId)
        {
          
            icpDataCollectionUploadSzRspSt* rsp = (icpDataCollectionUploadSzRspSt*)response;
            GetUploadSizeResponse getUplSzResponse = null;

            icpDataCollectionUploadSzReqSt* req = (icpDataCollectionUploadSzReqSt*)request;
            getUplSzResponse = new GetUploadSizeResponse(rsp);
            getUplSzResponse.InvokeCallback(command, status,
                                      messageId, callbackHandler);
                   
            // Frees the request, the response and servTag after the callback has consumed the
            // response.
            GetUploadSizeFreeResouces(req, rsp);
            
        }
    } //class GetUploadSizeNative
}// namespace Zentevik.CPP.Client
