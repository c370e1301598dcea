/*
 * Holds native sign-on request and response pointers alongside the callback handler.
 */
using System.Security;

namespace Zentevik.CPP.Client
{
  internal class SignOnNative
  {
    private unsafe icpSignOnReqSt* pSignonReq;
    private unsafe icpSignOnRspSt* pSignonRsp;
    private ICallbackHandler callbackHandler;
  }
}
