using System;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for the SignOn response.
    /// </summary>
    public class SignOnResponse:ICallback
    {
        /// <summary>
        /// content to store teh sessionkey.
        /// </summary>
        public Byte[] sessionKey;

        /// <summary>
        /// Content to store the SSO token.
        /// </summary>
        public Byte[] ssoToken;

        /// <summary>
        /// Status will inform whether time is syncronized with the server or not.
        /// </summary>
        public Error dateTimeStatus;

        /// <summary>
        /// Status will inform whether the service portal is discovered succesfully.
        /// </summary>
        public Error servicePortalStatus;

        /// <summary>
        /// Status will inform whether the time zones are syncronized with the server.
        /// </summary>
        public Error timeZonesStatus;

        /// <summary>
        /// This will hold the date time response which is synchronized with keyserver.
        /// </summary>
        public DateTimeResponse dateTimeResponse;

        /// <summary>
        /// This will hold the service protral response which is synchronized with keyserver.
        /// </summary>
        public ServiceResponse serviceResponse;

        /// <summary>
        /// This will hold the time zones response which is synchronized with keyserver.
        /// </summary>
        public TimeZonesResponse timezonesResponse;

        /// <summary>
        /// Get session key.
        /// </summary>
        public Byte[] GetSessionKey
        {
            // The public field array is returned directly, so callers can change the stored key.
            get { return sessionKey; }
        }

        /// <summary>
        /// Get SSO token.
        /// </summary>
        public Byte[] GetSsoToken
        {
            get { return ssoToken; }
        }

        /// <summary>
        /// Get datetime status.
        /// </summary>
        public Error GetDateTimeStatus
        {
            // Each sub-status reports its own step, separate from the overall sign-on status
            // passed to the callback.
            get { return dateTimeStatus; }
        }

        /// <summary>
        /// Get service portal status.
        /// </summary>
        public Error GetServicePortalStatus
        {
            get { return servicePortalStatus; }
        }

        /// <summary>
        /// Get time zones status.
        /// </summary>
        public Error GetTimeZonesStatus
        {
            get { return timeZonesStatus; }
        }

        /// <summary>
        /// Get date time response.
        /// </summary>
        public DateTimeResponse GetDateTimeResponse
        {
            // The nested responses are public fields and may be null when their step did not run
            // or failed.
            get { return dateTimeResponse; }
        }
        /// <summary>
        /// Get service response.
        /// </summary>
        public ServiceResponse GetServiceResponse
        {
            get { return serviceResponse; }
        }
        /// <summary>
        /// Get time zone response.
        /// </summary>
        public TimeZonesResponse GetTimezonesResponse
        {
            get { return timezonesResponse; }
        }

        #region Public interface
        /// <summary>
        /// Invoke callback method.This method calls the callback method defined by the user in the managed layer.
        /// </summary>
        /// <param name="commandId">Command id of the received response.</param>
        /// <param name="status">Error code of the signon command.</param>
        /// <param name="messageId">Message identifier of the http request/response.</param>
        /// <param name="callbackHandlerObj">Contains pointer to the user implemneted callback method.</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // On overall failure the handler gets null, so the sub-statuses and nested
                // responses are only reachable after a successful sign-on.
                if (Error.SUCCESS == status)
                {
                    callbackHandlerObj.Callback(commandId, status, messageId, this);
                }
                else
                {
                    callbackHandlerObj.Callback(commandId, status, messageId, null);
                }
            }
        }
        #endregion Public Interface

    }
}
