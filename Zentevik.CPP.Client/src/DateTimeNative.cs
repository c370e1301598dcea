using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal class DateTimeNative
    {
        private ICallbackHandler callbackHandler;

        //City Id 4251
        //Purpose: DateTimeNative is used for fetching date and timestamp related
        //information from the device. It calls client library APIs to perform this operation.
        //It performs:
        // 1. Memory allocation for net/pack requests and responses,
        // 2. Retrieving values from XML file,
        // 3. Performing fetch date and time request-response operation
        unsafe icpDateTimeReqSt* pDateTimeReq;
        unsafe icpDateTimeRspSt* pDateTimeRsp;

        //City Id 4252
        //Purpose: This function deletes all allocated memory
        unsafe void DateTimeFreeResources(icpDateTimeReqSt* pReq,
                                            icpDateTimeRspSt* pRsp)
        {
            NvmManager.delete(pReq);
            NvmManager.delete(pRsp);
        }

        //City Id 4253
        //Purpose: This function does date-time request-response operation.
        internal unsafe int GetDateTimeNative(string offset, string timezone, bool bApplyDST, int* pMessageId)
        {
            int iClientLibRetVal = (int)Error.ERROR_GENERIC;
            ICSelriNiaCacheData msgObj = null;
            // Both buffers must already exist; this method never allocates them, it only clears
            // and fills them.
            if (IntPtr.Zero == (IntPtr)pDateTimeReq ||
                (IntPtr.Zero == (IntPtr)pDateTimeRsp)
               )
            {
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER,
                                        icpCommandEn.GET_DATETIME);
                return (int)CallStatus.ERR_INTERNAL;
            }

            // The buffers are reused between calls, so they are cleared first and no earlier
            // request leaks into this one.
            NvmManager.memset(pDateTimeReq, 0, (uint)sizeof(icpDateTimeReqSt));
            NvmManager.memset(pDateTimeRsp, 0, (uint)sizeof(icpDateTimeRspSt));

            try
            {
                // An offset takes precedence over a time zone. Only one of the two fields is sent,
                // the other is emptied, and DST applies only in time zone mode.
                if (!string.IsNullOrEmpty(offset))
                {
                    MarshalExt.CopyString(offset, pDateTimeReq->offset, Constants.MAX_OFFSET);
                    pDateTimeReq->applyDst = false;
                    pDateTimeReq->timezone[0] = 0;
                }
                else
                {
                    MarshalExt.CopyString(timezone, pDateTimeReq->timezone, Constants.MAX_TIMEZONE);
                    pDateTimeReq->applyDst = bApplyDST;
                    pDateTimeReq->offset[0] = 0;
                }

                // Held until AddObjectToCache succeeds or the non-pending branch exits, so the
                // callback cannot run before its id is registered.
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
                iClientLibRetVal = (int)NativeICPWrapper.icselriNiaGetDateTime(pDateTimeReq, pDateTimeRsp, pMessageId);

                //Send free call for error case
                if ((int)CallStatus.API_PENDING != iClientLibRetVal)
                {
                    // On a non-pending result no callback will come, so the buffers are freed now.
                    DateTimeFreeResources(pDateTimeReq, pDateTimeRsp);
                    System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
                    return iClientLibRetVal;
                }


                /*if request is successful,client library returns pending status and message ID. To associate the
                callback with the API, insert the message ID in the cache along with callback details.*/
                Error ret = Error.SUCCESS;
                msgObj = new ICSelriNiaCacheData();
                msgObj.messageId = *pMessageId;
                msgObj.nativeObj = this;

                ret = ICSelriNiaCache.AddObjectToCache(msgObj);
                if (Error.SUCCESS != ret)
                {
                    iClientLibRetVal = (int)ret;
                    //Free memory allocated and return error
                    DateTimeFreeResources(pDateTimeReq, pDateTimeRsp);
                    *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_TABLE_INSERT,
                                                                icpCommandEn.GET_DATETIME);
                }

                return iClientLibRetVal;
            }
            catch (Exception)
            {
                ICSelriNiaCache.ExitIfEntered();
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_CLIENT_WRAPPER_EXCEPTION,
                                        icpCommandEn.GET_DATETIME);
                return iClientLibRetVal;
            }

        }

        //City Id 4254
        //Purpose: This function is the callback handler for GetDateTime API
        internal unsafe void DateTimeCallbackHandler(Command command,
                                        Error status, void* request,
                                        void* response,
                                        int messageId)
        {
            icpDateTimeRspSt* rsp = (icpDateTimeRspSt*)response;
            DateTimeResponse dateTimeResponse = null;

            icpDateTimeReqSt* req = (icpDateTimeReqSt*)request;

            // The response wraps rsp, which is freed only after InvokeCallback returns, so the
            // callback must not keep the pointer.
            dateTimeResponse = new DateTimeResponse(rsp);
            dateTimeResponse.InvokeCallback(command, status, messageId,
                                            callbackHandler);

            // Frees the request and response pointers handed back by the library.
            DateTimeFreeResources(req, rsp);
        }
    } //class DateTimeNative
} // namespace Zentevik.CPP.Client
