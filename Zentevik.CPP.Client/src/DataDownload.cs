using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Holds download parameters set through write-only properties. The defaults are offset 0, size
    /// 0 and an empty service tag.
    /// </summary>
    public class DataDownload
    {
        //Member Variables
        //Purpose: DataDownload is used for downloading data to the device.
        int messageId;
        string serviceTag;
        uint offset;
        uint size;

        ICallbackHandler callbackHandler;

        //Purpose: This function is the constructor for the class DataDownload
        public DataDownload(ICallbackHandler callbackHandlerObj)
        {
            callbackHandler = callbackHandlerObj;

            messageId = Constants.DEFAULT_MESSAGE_ID;
            offset = 0;
            size = 0;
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
        /// Sets the download offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        public uint SetOffset
        {
            set
            {
                offset = value;
            }
        }

        /// <summary>
        /// Sets the download size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        public uint SetSize
        {
            set
            {
                size = value;
            }
        }
    }//public class DataDownload
}//namespaceEnd
