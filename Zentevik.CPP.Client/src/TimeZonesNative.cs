using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal class TimeZonesNative
    {
        private ICallbackHandler callbackHandler;

        //City Id 4255
        //Purpose: TimeZonesNative is used for fetching timezones related information
        //from the device. It calls client library APIs to perform this operation.
        //It performs:
        // 1. Memory allocation for net/pack requests and responses,
        // 2. Retrieving values from XML file,
        // 3. Performing fetch time zones request-response operation
        unsafe icpTimeZonesReqSt* pTimeZonesReq;
        unsafe icpTimeZonesRspSt* pTimeZonesRsp;

        //City Id 4256
        //Purpose: This function deletes all allocated memory
        unsafe void TimeZonesFreeResources(icpTimeZonesReqSt* pReq,
                                            icpTimeZonesRspSt* pRsp)
        {
            NvmManager.delete(pReq);
            // pRsp is dereferenced without a null check, so callers must pass a valid response
            // struct.
            NvmManager.delete(pRsp->tzList);
            NvmManager.delete(pRsp);
        }

        //City Id 4257
        //Purpose: This function does fetch time zones request-response operation.
        internal unsafe int GetTimezonesNative(uint timezoneFromIndex, uint timezonesPageSize, int* pMessageId)
        {
            int iClientLibRetVal = (int)Error.ERROR_GENERIC;
            ICSelriNiaCacheData msgObj = null;
            if (IntPtr.Zero == (IntPtr)pTimeZonesReq ||
                (IntPtr.Zero == (IntPtr)pTimeZonesRsp)
               )
            {
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER,
                                        icpCommandEn.GET_TIMEZONES);
                return (int)CallStatus.ERR_INTERNAL;
            }

            NvmManager.memset(pTimeZonesReq, 0, (uint)sizeof(icpTimeZonesReqSt));
            NvmManager.memset(pTimeZonesRsp, 0, (uint)sizeof(icpTimeZonesRspSt));


            try
            {
                pTimeZonesReq->timeZonesFromIndex = timezoneFromIndex;

                pTimeZonesReq->timeZonesPageSize = timezonesPageSize;

                // For a page size of 0, tzList is not allocated and stays zero after the memset.
                if (0 < timezonesPageSize)
                {
                    // Room for one entry per requested time zone, so for example a page size of 20
                    // allocates 20 icpTimeZonesSt entries.
                    pTimeZonesRsp->tzList = (icpTimeZonesSt*)NvmManager.@new((uint)(timezonesPageSize *
                                                               sizeof(icpTimeZonesSt)));
                    NvmManager.memset(pTimeZonesRsp->tzList, 0, (uint)(timezonesPageSize *
                                                        sizeof(icpTimeZonesSt)));
                }

                // Released by AddObjectToCache on success or by the non-pending branch below.
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);

                iClientLibRetVal = (int)NativeICPWrapper.icselriNiaGetTimeZones(pTimeZonesReq, pTimeZonesRsp,
                                                                                pMessageId);

                //Send free call for error case
                if ((int)CallStatus.API_PENDING != iClientLibRetVal)
                {
                    TimeZonesFreeResources(pTimeZonesReq, pTimeZonesRsp);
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
                    TimeZonesFreeResources(pTimeZonesReq, pTimeZonesRsp);
                    *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_TABLE_INSERT,
                                                                icpCommandEn.GET_TIMEZONES);
                }

                return iClientLibRetVal;
            }
            catch (Exception)
            {
                ICSelriNiaCache.ExitIfEntered();
                TimeZonesFreeResources(pTimeZonesReq, pTimeZonesRsp);
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_CLIENT_WRAPPER_EXCEPTION,
                                        icpCommandEn.GET_TIMEZONES);
                return iClientLibRetVal;
            }

        }

        //City Id 4258
        //Purpose: This function is the callback handler for GetTimeZones API
        internal unsafe void TimeZonesCallbackHandler(Command command,
                                        Error status, void* request,
                                        void* response,
                                        int messageId)
        {
            icpTimeZonesRspSt* rsp = (icpTimeZonesRspSt*)response;
            TimeZonesResponse timeZonesResponse = null;

            icpTimeZonesReqSt* req = (icpTimeZonesReqSt*)request;
            timeZonesResponse = new TimeZonesResponse(rsp);
            timeZonesResponse.InvokeCallback(command, status, messageId,
                                            callbackHandler);

            // Frees tzList along with both structs once the callback returns.
            TimeZonesFreeResources(req, rsp);
        }
    }// class TimeZonesNative
}// namespace Zentevik.CPP.Client
