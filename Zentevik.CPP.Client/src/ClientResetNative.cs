using System;
using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    internal class ClientResetNative
    {
        private ICallbackHandler callbackHandler;

        //City Id 4257
        //Purpose: This is the constructor for ClientResetNative. This is used for
        //performing client reset. It calls client library APIs to perform this operation.
        internal ClientResetNative(ICallbackHandler callbackHandlerObj)
        {
            callbackHandler = callbackHandlerObj;
        }

        //City Id 4258
        //Purpose: This function does client reset request-response operation.
        internal unsafe int PerformClientResetNative(int* pMessageId)
        {
            // Stays ERROR_GENERIC until the client library answers, so an exception thrown before
            // the native call returns the generic error.
            int iClientLibRetVal = (int)Error.ERROR_GENERIC;
            ICSelriNiaCacheData msgObj = null;
            try
            {
                // The lock taken here is released by AddObjectToCache on success, or on the
                // non-pending path below. This keeps the callback from looking up the message id
                // before it is in the cache.
                System.Threading.Monitor.Enter(ICSelriNiaCache.clientCache);
                iClientLibRetVal = (int)NativeICPWrapper.icselriNiaReset(pMessageId);

                //Continue only if client library returns pending status else return error
                if ((int)CallStatus.API_PENDING != iClientLibRetVal)
                {
                    // Non-pending results release the lock here, because AddObjectToCache, which
                    // would otherwise release it, is never reached.
                    System.Threading.Monitor.Exit(ICSelriNiaCache.clientCache);
                    return iClientLibRetVal;
                }

                /*if request is successful,client library returns pending status and message ID. To associate the
                callback with the API, insert the message ID in the cache along with callback details.*/
                Error ret = Error.SUCCESS;
                msgObj = new ICSelriNiaCacheData();
                msgObj.messageId = *pMessageId;
                msgObj.nativeObj = this;

                // On success AddObjectToCache also exits the monitor entered above.
                ret = ICSelriNiaCache.AddObjectToCache(msgObj);
                if (Error.SUCCESS != ret)
                {
                    // The cache error replaces the pending status, and the message id slot now
                    // holds the error-details id instead.
                    iClientLibRetVal = (int)ret;
                    *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_TABLE_INSERT, icpCommandEn.RESET);
                }
            }
            catch (Exception)
            {
                ICSelriNiaCache.ExitIfEntered();
                *pMessageId = WrapperUtils.SetErrorDetails(ErrorHandler.ERROR_CLIENT_WRAPPER_EXCEPTION, icpCommandEn.RESET);
                return iClientLibRetVal;
            }

            return iClientLibRetVal;
        }

        //City Id 4259
        //Purpose: This function is the callback handler for PerformClientReset API
        internal void ClientResetCallbackHandler(Command command,
                                                        Error status,
                                                        int messageId)
        {
            // Builds a fresh response object for each callback and passes it the handler given at
            // construction.
            ClientResetResponse clientResetResponse = null;

            clientResetResponse = new ClientResetResponse();
            clientResetResponse.InvokeCallback(command, status, messageId,
                                                callbackHandler);
        }
    } //public class ClientResetNative
} // namespace Zentevik.CPP.Client
