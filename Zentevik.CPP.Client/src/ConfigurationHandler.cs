using System.Collections.Generic;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// This is a plain holder for client settings. Setters and getters are separate write-only and
    /// read-only properties, and no value is checked.
    /// </summary>
    public class ConfigurationHandler
    {
        #region Public interface
        /// <summary>
        /// Set Filter list for the default tags to be ignorged while creating request xml.
        /// </summary>
        public string SetFilterList
        {
            // A null filter list is stored as is.
            set { filterList = value; }
        }

        /// <summary>
        /// Set http request time out.
        /// </summary>
        public int SetHttpTimeout
        {
            // Timeouts and counts accept any int, including zero and negative values.
            set { httpTimeout = value; }
        }

        /// <summary>
        /// Set Priority for the configuration.
        /// </summary>
        public int SetPriority
        {
            set { priority = value; }
        }

        /// <summary>
        /// Set stack size.
        /// </summary>
        public int SetStackSize
        {
            set { stackSize = value; }
        }

        /// <summary>
        /// Set max number of retries for http request which is in pending state.
        /// </summary>
        public int SetMaxNumOfRetries
        {
            set { maxNumOfRetries = value; }
        }

        /// <summary>
        /// Set ping pong time out.
        /// </summary>
        public int SetPingPongTimeout
        {
            set { pingPongTimeout = value; }
        }

        /// <summary>
        /// Filter list for the default tags to be ignored while creating request.
        /// </summary>
        public string GetFilterList
        {
            get { return filterList; }
        }

        /// <summary>
        /// Http time out for conection to the server.
        /// </summary>
        public int GetHttpTimeout
        {
            get { return httpTimeout; }
        }
        /// <summary>
        /// Priority of the client for.
        /// </summary>
        public int GetPriority
        {
            get { return priority; }
        }

        /// <summary>
        /// Stack size of the process.
        /// </summary>
        public int GetStackSize
        {
            get { return stackSize; }
        }

        /// <summary>
        /// Max number of retries of http requests in pending state.
        /// </summary>
        public int GetMaxNumOfRetries
        {
            get { return maxNumOfRetries; }
        }

        /// <summary>
        /// Ping pong time out duration in seconds.
        /// </summary>
        public int GetPingPongTimeout
        {
            // The unit stated here is seconds; nothing in this class converts or enforces it.
            get { return pingPongTimeout; }
        }

        #endregion Public Interface

        #region Private Variables
        /// <summary>
        /// All fields default to null or zero until set.
        /// </summary>
        private string filterList;
        private int httpTimeout;
        private int priority;
        private int stackSize;
        private int maxNumOfRetries;
        private int pingPongTimeout;
        #endregion Private Varibles

    }
}
