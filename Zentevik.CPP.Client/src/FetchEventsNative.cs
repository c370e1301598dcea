using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal class FetchEventsNative
    {
        private ICallbackHandler callbackHandler;

        //City Id 4239
        //Purpose: FetchEventsNative is used for fetching events from the device.
        //It calls client library APIs to perform this operation. It performs:
        // 1. Requesting memory allocation for requests and responses,
        // 2. Retrieving values from XML file,
        // 3. Performing fetch events request-response operation
        unsafe icpEventReqSt* pFetchEventsReq;
        unsafe icpEventRspSt* pFetchEventsRsp;
        unsafe sbyte* servTag;

        //City Id 4240
        //Purpose: This function deletes all allocated memory
        unsafe void FetchEventsFreeResources(icpEventReqSt* pReq,
                                                icpEventRspSt* pRsp)
        {
            // Inner buffers are freed only when the outer struct exists, so a null struct is never
            // dereferenced.
            if (IntPtr.Zero != (IntPtr)pReq)
            {
                NvmManager.delete(pReq->filterList);
            }
            if (IntPtr.Zero != (IntPtr)pRsp)
            {
                NvmManager.delete(pRsp->eventSetList);
            }

            NvmManager.delete(pReq);
            NvmManager.delete(pRsp);
            // servTag is a field, so it is freed on every cleanup whether or not this request set
            // it.
            NvmManager.delete(servTag);
        }

        //City Id 4225
        //Purpose: This function is the callback handler for FetchEvents API
        internal unsafe void FetchEventsCallbackHandler(Command command,
                                        Error status, void* request,
                                        void* response,
                                        int messageId)
        {
            icpEventRspSt* rsp = (icpEventRspSt*)response;
            EventsResponse eventsResponse = null;

            icpEventReqSt* req = (icpEventReqSt*)request;
            eventsResponse = new EventsResponse(rsp);
            eventsResponse.InvokeCallback(command, status,
                                            messageId, callbackHandler);
            // Frees the buffers only after the callback has consumed the response.
            FetchEventsFreeResources(req, rsp);
        }
    }//class FetchEventsNative
}// namespace Zentevik.CPP.Client
