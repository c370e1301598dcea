using Zentevik.CPP.Client.Common;


namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Holds fetch-events parameters set through write-only properties. The defaults are an empty
    /// filter list and an empty service tag.
    /// </summary>
    public class FetchEvents
    {
        //Member Variables
        //Purpose: FetchEvents is used for fetching events from the device.
        int messageId;
        string serviceTag;
        string filterList;

        ICallbackHandler callbackHandler;

        //City Id 4214
        //Purpose: This function is the constructor for the class FetchEvents
        public FetchEvents(ICallbackHandler callbackHandlerObj)
        {
            callbackHandler = callbackHandlerObj;

            messageId = Constants.DEFAULT_MESSAGE_ID;
            filterList = "";
            serviceTag = "";
        }

        /// <summary>
        /// Gets the message identifier that was generated when ICSelriNia
        /// API is called.
        /// </summary>
        /// <value>
        /// The message identifier.
        /// </value>
        public int GetMessageId
        {
            get
            {
                return messageId;
            }
        }
        /// <summary>
        /// Sets the device service tag.
        /// </summary>
        /// <value>
        /// This service tag uniquely identifies the device.
        /// </value>
        public string SetServiceTag
        {
            set
            {
                serviceTag = value;
            }
        }

        /// <summary>
        /// Sets the filter list.
        /// </summary>
        /// <value>
        /// The filter list.
        /// </value>
        /// <example>
        /// "pt, cpt, cn?1, 2, 4"
        /// The fetch events list pertains to the events, classes and instance numbers
        /// that the client has received notifications for.
        /// </example>
        public string SetFilterList
        {
            set
            {
                filterList = value;
            }
        }
    }//public class FetchEvents
}//namespaceEnd
