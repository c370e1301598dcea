/*
 * Sends the key de-provisioning request to the native library. When the library answers pending,
 * the object registers itself in ICSelriNiaCache under the returned message id so CallbackFunction
 * can route the completion back. The completion handler deletes the stored NVM data on success and
 * then passes the result to the application's callback handler.
 */
using System.Security;
using System.Threading;

namespace Zentevik.CPP.Client
{
  internal class KeyDeProvisioningNative
  {
    private ICallbackHandler callbackHandler;

    internal KeyDeProvisioningNative(ICallbackHandler callbackHandlerObj)
    {
      this.callbackHandler = callbackHandlerObj;
    }

    /// <summary>
    /// Sends the KeyDeProvisioningRequest to the native layer.
    /// </summary>
    /// <param name="pMessageId">Message identifier of the request.</param>
    /// <returns>Success OR Failure</returns>
    internal unsafe int KeyDeProvisioningNativeRequest(int* pMessageId)
    {
      int errorCode = (int)icpErrorEn.ICP_ERROR_FAILED;

      ICSelriNiaCacheData cacheObjData = null;

      Error status = Error.SUCCESS;

      cacheObjData = null;

      errorCode = (int)icpErrorEn.ICP_ERROR_FAILED;

      Monitor.Enter(ICSelriNiaCache.clientCache);

      errorCode = (int)NativeMethods.icselriNiaDeProvisionApp(pMessageId);

      // Any result other than pending is returned unchanged, and nothing is cached.
      if (errorCode != (int)icpErrorEn.ICP_ERROR_PENDING)
      {
        Monitor.Exit(ICSelriNiaCache.clientCache);
      }
      else
      {
        status = Error.SUCCESS;

        ICSelriNiaCache cacheObj = new ICSelriNiaCache();
        cacheObjData = new ICSelriNiaCacheData();

        cacheObjData.messageId = *pMessageId;
        cacheObjData.nativeObj = this;

        // Store the reference in cache to be used in the callback.
        status = ICSelriNiaCache.AddObjectToCache(cacheObjData);

        // If caching fails, the cache status becomes the return value and the message id is
        // replaced by the value from WrapperUtils.SetErrorDetails.
        if (Error.SUCCESS != status)
        {
          errorCode = (int)status;

          *pMessageId = WrapperUtils.SetErrorDetails(3240874u, icpCommandEn.ICP_COMMAND_KEY_DEPROVISION_APP);
        }
      }

      return errorCode;
    }

    internal unsafe void KeyDeProvisioningCallbackHandler(Command command, Error status,
                  void* request, void* response, int messageId)
    {
      KeyDeProvisioningResponse deProvisionResponse = null;

      deProvisionResponse = new KeyDeProvisioningResponse();

      // Release all entries stored in NVM in case of success
      if (Error.SUCCESS == status)
      {
        // NVM data is deleted before the callback, so the application is notified only after the
        // deletion.
        NativeMethods.icp_DeleteNVMData();
      }

      deProvisionResponse.InvokeCallback(command, status, messageId, this.callbackHandler);
    }
  }
}
