/*
 * Wraps the client library's paged service portal query. serviceRequestNative stores the start
 * index and page size in the request struct and pre-allocates a response list with one entry per
 * requested service, each carrying a full set of parameter name and value buffers, then calls
 * icselriNiaGetServicePortals. A pending result registers the instance in ICSelriNiaCache under
 * the returned message id, and the cache lock is held from before the call until that entry is
 * added. ServiceRequestCallbackHandler later wraps the filled response in a ServiceResponse, hands
 * it to the caller's handler and passes both structs to ServiceRequestFreeResources, which also
 * cleans up after a failure following the library call.
 */
using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal partial class ServiceRequestNative
    {
        /// <summary>
        /// Caller-supplied handler that receives the ServiceResponse built in the callback.
        /// </summary>
        private ICallbackHandler callbackHandler;

        //City Id 4246
        //Purpose: ServiceRequestNative is used for fetching service portal information
        //from the device. It calls client library APIs to perform this operation.
        //It performs:
        // 1. Memory allocation for nat/pack requests and responses,
        // 2. Retrieving values from XML file,
        // 3. Performing service request-response operation
        unsafe icpServicePortalReqSt* pServicePortalReq;
        /// <summary>
        /// Request and response structs shared by the request path and the callback; both must
        /// exist before serviceRequestNative runs.
        /// </summary>
        unsafe icpServicePortalRspSt* pServicePortalRsp;
        
        //City Id 4247
        //Purpose: This function does service portal request-response operation.
        internal unsafe int serviceRequestNative(uint serviceFromIndex,
                                                 uint servicePageSize,
                                                 int* pMessageId)
        {
            // Without both structs the method stores out-of-memory error details in *pMessageId
            // and returns ERR_INTERNAL before any allocation or locking.
            if (IntPtr.Zero == (IntPtr)pServicePortalReq ||
                (IntPtr.Zero == (IntPtr)pServicePortalRsp)
               )
            {
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_NOMEM_WRAPPER,
                                        icpCommandEn.GET_SERV_PORTALS);
                return (int)CallStatus.ERR_INTERNAL;
            }

            // Zeroing leaves serviceList null when servicePageSize is 0, so in that case the
            // library receives no list to fill.
            NvmManager.memset(pServicePortalReq, 0, (uint)sizeof(icpServicePortalReqSt));
            NvmManager.memset(pServicePortalRsp, 0, (uint)sizeof(icpServicePortalRspSt));
                       
            // Stays ERROR_GENERIC if an exception occurs before the library call, and the catch
            // block then returns it.
            int iClientLibRetVal = (int)Error.ERROR_GENERIC;
            ICSelriNiaCacheData msgObj = null;

            try
            {

                pServicePortalReq->serviceFromIndex = serviceFromIndex;
                pServicePortalReq->servicePageSize = servicePageSize;
                int serviceIndex;
                int serviceParamCounter;
                
                // A page size of 0 skips all list and parameter allocation.
                if (0 < servicePageSize)
                {
                    // One icpServicePortalSt per requested entry: a page size of 3 yields three
                    // zeroed entries, each prepared by the loop below.
                    pServicePortalRsp->serviceList = (icpServicePortalSt*)NvmManager.@new((uint)(servicePageSize *
                                                                  sizeof(icpServicePortalSt)));
                    NvmManager.memset(pServicePortalRsp->serviceList, 0, (uint)(servicePageSize * 
                                                      sizeof(icpServicePortalSt)));
                    for (uint i = 0; i < servicePageSize; i++)
                    {
                        // Empties the fixed link strings, so an entry the library leaves untouched
                        // reads as empty text.
                        pServicePortalRsp->serviceList[i].cdwsLink[0] = (sbyte)'\0';
                        pServicePortalRsp->serviceList[i].rmaPBRLink[0] = (sbyte)'\0';

                        for (serviceIndex = 0;
                                serviceIndex < Constants.MAX_COUNTRY_OPERATOR_COUNT;
                                serviceIndex++)
                        {
                            // countryOperatorIDList is indexed as consecutive slots 256 elements
                            // apart; a terminator at the start of each slot empties all
                            // MAX_COUNTRY_OPERATOR_COUNT entries.
                            pServicePortalRsp->serviceList[i].countryOperatorIDList[serviceIndex * 256] = (sbyte)'\0';
                        }

                        icpServiceParametersSt* paramListPointer;
                        // Each entry gets its own array of MAX_SERVICE_PARAM_COUNT parameter
                        // structs, so a page size of 3 gives three separate arrays.
                        paramListPointer = (icpServiceParametersSt*)NvmManager.@new((uint)(sizeof(icpServiceParametersSt) *
                                                                                    Constants.MAX_SERVICE_PARAM_COUNT));
                        NvmManager.memset(paramListPointer, 0, (uint)(sizeof(icpServiceParametersSt) *
                                                                          Constants.MAX_SERVICE_PARAM_COUNT));

                        for (serviceParamCounter = 0;
                                serviceParamCounter < Constants.MAX_SERVICE_PARAM_COUNT;
                                serviceParamCounter++)
                        {
                            void* mval;
                            // Name buffers are ICP_MAX_HOST_NAME_STRING_LENGTH bytes and value
                            // buffers are ICP_SERVICE_PARAM_VALUE_STR_LEN bytes, and both are
                            // zeroed so they start as empty strings.
                            mval = (void*)NvmManager.@new((uint)Constants.ICP_MAX_HOST_NAME_STRING_LENGTH);
                            paramListPointer[serviceParamCounter].parameterName = (sbyte*)mval ;
                            NvmManager.memset(paramListPointer[serviceParamCounter].parameterName, 0,
                                                                                Constants.ICP_MAX_HOST_NAME_STRING_LENGTH);
                            // The recorded sizes give the library the capacity of each buffer it
                            // writes into.
                            paramListPointer[serviceParamCounter].parameterNameSize = Constants.ICP_MAX_HOST_NAME_STRING_LENGTH;
                            mval = (void*)NvmManager.@new((uint)Constants.ICP_SERVICE_PARAM_VALUE_STR_LEN);
                            paramListPointer[serviceParamCounter].parameterValue = (sbyte*) mval;
                            NvmManager.memset(paramListPointer[serviceParamCounter].parameterValue, 0,
                                                                                Constants.ICP_SERVICE_PARAM_VALUE_STR_LEN);
                            paramListPointer[serviceParamCounter].parameterValueSize = Constants.ICP_SERVICE_PARAM_VALUE_STR_LEN;
                        }

                        // parametersCount is set to the full capacity, and the entry is pointed at
                        // its own parameter array.
                        pServicePortalRsp->serviceList[i].parametersCount = Constants.MAX_SERVICE_PARAM_COUNT;
                        pServicePortalRsp->serviceList[i].iParametersList = paramListPointer;
                    }
                }

                // Holding the lock until AddObjectToCache releases it means a GetObjectFromCache
                // lookup for the new message id, which takes the same lock, waits until the entry
                // exists.
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
               
                iClientLibRetVal = (int)NativeICPWrapper.icselriNiaGetServicePortals(pServicePortalReq,
                                                                              pServicePortalRsp,
                                                                              pMessageId);

                //Send free call for error case
                if ((int)CallStatus.API_PENDING != iClientLibRetVal)
                {
                    // A non-pending status means no cache entry is made, so all buffers are
                    // released and the lock is exited here.
                    ServiceRequestFreeResources(pServicePortalReq, pServicePortalRsp);
                    System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
                    return iClientLibRetVal;
                }

                /*if request is successful,client library returns pending status and message ID. To associate the
                callback with the API, insert the message ID in the cache along with callback details.*/
                Error ret = Error.SUCCESS;
                msgObj = new ICSelriNiaCacheData();
                msgObj.messageId = *pMessageId;
                msgObj.nativeObj = this;

                // AddObjectToCache exits the lock in a finally block whether or not the insert
                // succeeds.
                ret = ICSelriNiaCache.AddObjectToCache(msgObj);
                if (Error.SUCCESS != ret)
                {
                    // A failed insert, such as a message id already in the dictionary, replaces
                    // API_PENDING with the cache error and frees everything, since no callback can
                    // find this instance.
                    iClientLibRetVal = (int)ret;
                    // Free the memory allocated and return error.
                    ServiceRequestFreeResources(pServicePortalReq, pServicePortalRsp);
                    *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_TABLE_INSERT,
                                                                icpCommandEn.GET_SERV_PORTALS);
                }
                return iClientLibRetVal;
            }
            catch (Exception)
            {
                // Exits the lock only if this thread still holds it, and *pMessageId is
                // overwritten with exception error details.
                ICSelriNiaCache.ExitIfEntered();
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_CLIENT_WRAPPER_EXCEPTION,
                                        icpCommandEn.GET_SERV_PORTALS);
                return iClientLibRetVal;
            }
        }

        //City Id 4248
        //Purpose: This function is the callback handler for GetServicePortals API
        internal unsafe void ServiceRequestCallbackHandler(Command command,
                                        Error status, void* request,
                                        void* response,
                                        int messageId)
        {
            // Casts the library's untyped pointers back to the structs that serviceRequestNative
            // passed in.
            icpServicePortalRspSt* rsp = (icpServicePortalRspSt*)response;
            ServiceResponse serviceResponse = null;

            icpServicePortalReqSt* req = (icpServicePortalReqSt*)request;
            // The response wrapper is built and delivered to the handler before the structs are
            // freed below.
            serviceResponse = new ServiceResponse(rsp);
            serviceResponse.InvokeCallback(command, status, messageId,
                                            callbackHandler);

            // Frees the request and response after the handler returns, so each service portal
            // request is cleaned up by its single callback.
            ServiceRequestFreeResources(req, rsp);
        }
    } //class ServiceRequestNative
}// namespace Zentevik.CPP.Client
