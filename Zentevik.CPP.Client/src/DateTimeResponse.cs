using System;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class containing the DateTime information
    /// </summary>
    public class DateTimeResponse : ICallback
    {
        private DateTime currentTime;               // Current time of the host
        private DateTime changeOverTime;            // Next change over datetime
        private TimeSpan changeOffset;              // Next change over time offset value

        /// <summary>
        /// Current Time.
        /// </summary>
        public DateTime GetCurrentTime
        {
            get { return currentTime; }
        }
        /// <summary>
        /// Next change over time.
        /// </summary>
        public DateTime GetChangeOverTime
        {
            get { return changeOverTime; }
        }
        /// <summary>
        /// Next change over time offset value.
        /// </summary>
        public TimeSpan GetChangeOffset
        {
            get { return changeOffset; }
        }

        /// <summary>
        /// Callback invoked for the client process date time response
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response of the datetime response</param>
        /// <param name="messageId">Message Identifier used for this instance of datetime operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // Only a successful response carries this object; on failure the handler gets
                // null.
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
    }

}
