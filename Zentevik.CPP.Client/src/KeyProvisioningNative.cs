/*
 * Completes a native key provisioning request. It copies the EUI64, product id and PRID from the
 * native response into a managed KeyProvisioningResponse and delivers it to the application's
 * callback handler. Only after that does it free the native request and response memory.
 */
using System;
using System.Security;

namespace Zentevik.CPP.Client
{
  internal class KeyProvisioningNative
  {
    private ICallbackHandler callbackHandler;

    private unsafe icpProvisionReqSt* pProvisionReq;

    private unsafe icpProvisionRspSt* pProvisionRsp;

    /// <summary>
    /// Releases the key provisioning resources.
    /// </summary>
    /// <param name="pReq">pRequest from UI.</param>
    /// <param name="pRsp">pResponse from UI.</param>
    private unsafe void KeyProvisioningFreeResources(icpProvisionReqSt* pReq, icpProvisionRspSt* pRsp)
    {
      // Inner buffers are deleted before the request struct because their pointers are read from
      // it; null pointers are skipped.
      if (IntPtr.Zero != (IntPtr)pReq)
      {
        if (IntPtr.Zero != (IntPtr)pReq->certInfo.certificate)
        {
          NativeMethods.delete( (void*)pReq->certInfo.certificate );
        }

        if (IntPtr.Zero != (IntPtr)pReq->deviceSpec)
        {
          NativeMethods.delete( (void*)pReq->deviceSpec );
        }

        NativeMethods.delete( (void*)pReq );
      }

      if (IntPtr.Zero != (IntPtr)pRsp)
      {
        NativeMethods.delete( (void*)pRsp );
      }
    }

    internal unsafe void KeyProvisioningCallbackHandler(Command command, Error status,
    void* request, void* response, int messageId)
    {
      icpProvisionRspSt* rsp;
      KeyProvisioningResponse response1 = null;
      icpProvisionReqSt* req1 = (icpProvisionReqSt*)request;
      rsp = (icpProvisionRspSt*)response;

      response1 = new KeyProvisioningResponse();

      // Native strings are copied into managed strings before the memory is freed; a null response
      // leaves these fields unset.
      if (null != rsp)
      {
        response1.eui64 = new string((sbyte*)rsp->EUI64);
        response1.productId = new string((sbyte*)rsp->productId);
        response1.prid = new string((sbyte*)rsp->PRID);
      }

      response1.InvokeCallback(command, status, messageId, this.callbackHandler);

      // Freeing comes last, after the callback has returned.
      KeyProvisioningFreeResources(req1, rsp);
    }
  }
}
