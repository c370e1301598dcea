/*
 * Bridges the native ICP library and the managed wrapper. CallbackFunction receives each
 * asynchronous native completion, maps the native command and error codes to the managed enums,
 * and looks up the object stored in ICSelriNiaCache under the message id. It then hands the raw
 * request and response pointers to that object's handler. Request classes must add themselves to
 * the cache before their completion arrives, and several cases remove the entry once the handler
 * has run. The other members report TLS status, tear down the client and read the library version.
 */
using NVMModule;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Zentevik.CPP.Client
{
  internal class ICSelriNiaNative
  {
    private unsafe icpConfigSt* pConfig;
    /// <summary>
    /// Static, so every instance shares this handle; ClientCloseNative frees it as part of
    /// teardown.
    /// </summary>
    private static System.Runtime.InteropServices.GCHandle gch = new System.Runtime.InteropServices.GCHandle();

    // Native callback function
    private unsafe void CallbackFunction(icpCommandEn command, icpErrorEn status, void* request,
                                          void* response, int messageId)
    {
      // Starts true, and only the download-data case recomputes it from the native response.
      bool isDownloadCompleted = true;
      Command commandId;
      Error statusCode;
      byte downloadStatusFlag;
      KeyDeProvisioningNative keyDeProvisioningNative = null;
      KeyProvisioningNative keyProvisioningNative = null;
      DataDownloadNative dataDownloadObj = null;
      GetUploadSizeNative getUploadSizeObj = null;
      DataUploadNative dataUploadObj = null;
      SignOnNative signOnObj = null;
      ICallbackHandler callbackHandlerObj = null;
      FetchEventsNative fetchEventObj = null;
      EventNotificationResponse eventNotificationObj = null;
      ICallbackHandler reSignOnCallbackHandlerObj = null;
      ClientResetNative clientResetObj = null;
      TimeZonesNative timezonesObj = null;
      DateTimeNative datetimeObj = null;
      ServiceRequestNative serviceRequestObj = null;
      SignOnNative signonObj = null;
      CommandMap commandObj = null;
      ErrorMap errorObj = null;

      errorObj = null;
      commandObj = null;
      signonObj = null;
      serviceRequestObj = null;
      datetimeObj = null;
      timezonesObj = null;
      clientResetObj = null;
      reSignOnCallbackHandlerObj = null;
      eventNotificationObj = null;
      fetchEventObj = null;
      callbackHandlerObj = null;
      signOnObj = null;
      dataUploadObj = null;
      getUploadSizeObj = null;
      dataDownloadObj = null;
      keyProvisioningNative = null;
      keyDeProvisioningNative = null;

      // The catch below discards every exception, so a failed cast or missing cache entry ends the
      // callback without the exception reaching the native caller.
      try
      {
        ICSelriNiaCacheData cacheObjData = new ICSelriNiaCacheData();

        // GetObjectFromCache fills this record through the ref alias; its nativeObj is whatever
        // object registered the message id.
        ref ICSelriNiaCacheData cacheObjRef = ref cacheObjData;

        errorObj = new ErrorMap();
        commandObj = new CommandMap();

        // Native codes are translated first so every handler receives managed Command and Error
        // values.
        statusCode = errorObj.GetStatusCode(status);
        commandId = commandObj.GetCommandId(command);

        ICSelriNiaCache.GetObjectFromCache(messageId, ref cacheObjRef);

        switch ((Command)commandId)
        {
          case Command.COMMAND_SIGNON:
            {
              // The cached object must be the SignOnNative that issued the request; once its
              // handler has run the message id is finished, so the entry is dropped.
              signonObj = (SignOnNative)cacheObjRef.nativeObj;
              signonObj.SignOnCallbackHandler(commandId, statusCode, request, response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_GET_SERVICE_PORTAL:
            {
              serviceRequestObj = (ServiceRequestNative)cacheObjRef.nativeObj;
              serviceRequestObj.ServiceRequestCallbackHandler(
                       commandId, statusCode, request, response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_GET_DATETIME:
            {
              datetimeObj = (DateTimeNative)cacheObjRef.nativeObj;
              datetimeObj.DateTimeCallbackHandler(commandId, statusCode, request,
                             response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_GET_TIMEZONES:
            {
              timezonesObj = (TimeZonesNative)cacheObjRef.nativeObj;
              timezonesObj.TimeZonesCallbackHandler(commandId, statusCode, request,
                       response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          // Cases that only break ignore the completion and leave any cache entry for that message
          // id in place.
          case Command.COMMAND_GET_COMPONENT_DETAILS:
            {
              break;
            }

          case Command.COMMAND_DOWNLOAD_FILE:
            {
              break;
            }

          case Command.COMMAND_EVENT_NOTIFICATION:
            {
              // Here the cache holds the application's ICallbackHandler itself, not a request
              // wrapper, and the entry is not removed, so it can serve further notifications with
              // the same message id.
              callbackHandlerObj = (ICallbackHandler)cacheObjRef.nativeObj;

              eventNotificationObj = new EventNotificationResponse();
              eventNotificationObj.InvokeCallback(commandId, statusCode, messageId, callbackHandlerObj);

              break;
            }

          case Command.COMMAND_FETCH_EVENTS:
            {
              fetchEventObj = (FetchEventsNative)cacheObjRef.nativeObj;
              fetchEventObj.FetchEventsCallbackHandler(commandId, statusCode, request,
                                 response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_RESET:
            {
              clientResetObj = (ClientResetNative)cacheObjRef.nativeObj;
              // The reset handler receives only the command, status and message id, not the
              // request or response pointers.
              clientResetObj.ClientResetCallbackHandler(commandId, statusCode, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_DATA_COLLECTION:
            {
              dataUploadObj = (DataUploadNative)cacheObjRef.nativeObj;
              dataUploadObj.DataUploadCallbackHandler(commandId, statusCode, request,
         response, messageId);

              // A partial upload keeps the entry so a later callback with the same message id can
              // still reach the same DataUploadNative; any other status, success or failure, ends
              // the request.
              if (status != icpErrorEn.ICP_ERROR_DATA_PARTIALLY_UPLOADED)
              {
                ICSelriNiaCache.RemoveObjectFromCache(messageId);
              }

              break;
            }

          case Command.COMMAND_SUBSCRIBE_EVENT:
            {
              break;
            }

          case Command.COMMAND_GET_UPLOADSIZE:
            {
              getUploadSizeObj = (GetUploadSizeNative)cacheObjRef.nativeObj;
              getUploadSizeObj.GetUploadSizeCallbackHandler(commandId, statusCode, request,
                                      response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_CUSTOM_SERVICE:
            {
              break;
            }

          case Command.COMMAND_RE_SIGNON_NOTIFICATION:
            {
              reSignOnCallbackHandlerObj = (ICallbackHandler)cacheObjRef.nativeObj;

              // A new SignOnNative is built around the cached handler for each re-sign-on
              // notification, and the entry is kept so later notifications still find the handler.
              signOnObj = new SignOnNative(reSignOnCallbackHandlerObj);
              signOnObj.SignOnCallbackHandler(commandId, statusCode, request, response, messageId);
              break;
            }

          case Command.COMMAND_KEY_PROVISION:
            {
              keyProvisioningNative = (KeyProvisioningNative)cacheObjRef.nativeObj;
              keyProvisioningNative.KeyProvisioningCallbackHandler(commandId, statusCode,
       request, response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_REGISTER_PRODUCT:
            {
              break;
            }

          case Command.COMMAND_UNREGISTER_PRODUCT:
            {
              break;
            }

          case Command.COMMAND_QUERY_REGISTRATION_STATUS:
            {
              break;
            }

          case Command.COMMAND_QUERY_TC_STATUS:
            {
              break;
            }

          case Command.COMMAND_ACCEPT_TERMSANDCONDITIONS:
            {
              break;
            }

          case Command.COMMAND_KEY_DEPROVISION:
            {
              keyDeProvisioningNative = (KeyDeProvisioningNative)cacheObjRef.nativeObj;
              keyDeProvisioningNative.KeyDeProvisioningCallbackHandler(commandId, statusCode,
                      request, response, messageId);
              ICSelriNiaCache.RemoveObjectFromCache(messageId);
              break;
            }

          case Command.COMMAND_PUBLISH_EVENT:
            {
              break;
            }

          case Command.COMMAND_CANCEL_EVENT:
            {
              break;
            }

          case Command.COMMAND_GET_EVENT_DISTRIBUTION_LIST:
            {
              break;
            }

          case Command.COMMAND_DOWNLOAD_DATA:
            {

              unsafe
              {
                icpDownloadDataRspSt* pResponse = (icpDownloadDataRspSt*)response;

                // Reads the byte at offset 4 of the native response directly; any nonzero value
                // marks the download as completed.
                if ((*(Byte*)(((byte*)pResponse) + 4)) > 0)
                {
                  downloadStatusFlag = 1;
                }
                else
                {
                  downloadStatusFlag = 0;
                }
              }

              isDownloadCompleted = (0 != downloadStatusFlag) ? true : false;
              dataDownloadObj = (DataDownloadNative)cacheObjRef.nativeObj;
              dataDownloadObj.DataDownloadCallbackHandler(commandId, statusCode, request,
                    response, messageId);

              // The entry is removed only when the completion byte is set or the status is not
              // SUCCESS; for example, byte 0 with SUCCESS keeps it for the next callback, while
              // byte 0 with an error removes it.
              if ((isDownloadCompleted == true) || (Error.SUCCESS != statusCode))
              {
                ICSelriNiaCache.RemoveObjectFromCache(messageId);
              }

              break;
            }

          default:
            {
              break;
            }
        }
      }
      catch (Exception)
      {
      }
    }
    /// <summary>
    /// As written, this always returns true, so the TLS-only ClientInit overload never fails this
    /// check.
    /// </summary>
    internal bool IsTLSEnabledNative()
    {
      bool tlsStatus = false; // by default it is false.

      do
      {

        tlsStatus = true;

      } while (false);

      return tlsStatus;
    }
    /// <summary>
    /// Closes the ICP CLient Native layer
    /// </summary>
    /// <returns>Success OR Failure</returns>
    internal int ClientCloseNative()
    {
      // Stays ICP_ERROR_FAILED unless every step up to the native close completes; an exception
      // thrown by any step is discarded and this value is returned.
      int errorCode = (int)icpErrorEn.ICP_ERROR_FAILED;

      try
      {

        // Cache object is released if a new client is used after
        // closing the active one. The stored values get corrupted
        // after multiple close if the cache is not released. 
        ICSelriNiaCache.RemoveObjectFromCache(0);
        // The cache is closed, the handle freed and the NVM cleared before the native library is
        // closed.
        ICSelriNiaCache.ICSelriNiaCacheClose();
        gch.Free();
        // Clear the NVM
        NativeMethods.icpPAL_NVM_Clear();

        errorCode = (int)NativeMethods.icselriNiaClose();
      }
      catch (Exception)
      {
      }

      return errorCode;
    }
    /// <summary>
    /// This will get the ICP client version.
    /// </summary>
    /// <returns>The ICP client version.</returns>
    internal unsafe string GetClientVersionNative()
    {
      IntPtr versionPtr = NativeMethods.icselriNiaGetVersion();

      // PtrToStringAnsi copies the native characters up to the terminating zero into a managed
      // string; the native buffer is not released here.
      string version = Marshal.PtrToStringAnsi(versionPtr);

      return version;
    }
  }
}
