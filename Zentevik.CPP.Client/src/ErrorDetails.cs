using Zentevik.CPP.Client.Common;

namespace Zentevik.CPP.Client
{
    //City Id 9889
    //Description: This class stores message Id, error description, timestamp,
    //error code, client error code and command Id
    public class ErrorDetails
    {        
        //City Id 3655
        //Purpose: This function is the constructor for the class ErrorDetails.
        internal int messageId;
        internal string errorDescr;
        internal string timeStamp;
        internal uint errorCode;
        internal Error clientErrorCode;
        internal Command commandId;
        public ErrorDetails()
        {
            // Defaults mean no error: SUCCESS, a zero code and COMMAND_END as the command id.
            messageId = Constants.DEFAULT_MESSAGE_ID;
            errorDescr = null;
            timeStamp = null;
            errorCode = 0;
            clientErrorCode = Error.SUCCESS;
            commandId = Command.COMMAND_END;
        }

        /// <summary>
        /// Sets the message identifier.
        /// </summary>
        /// <value>
        /// API call response will be sent to callback function with this messageId.
        /// </value>
        public int SetMessageId
        {
            set
            {
                messageId = value;
            }
        }

        /// <summary>
        /// Gets the message identifier.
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
        /// Gets the error description.
        /// </summary>
        /// <value>
        /// The error description.
        /// </value>
        public string GetErrorDescription
        {
            get
            {
                return errorDescr;
            }
        }

        /// <summary>
        /// Gets the time stamp.
        /// </summary>
        /// <value>
        /// The time stamp.
        /// </value>
        public string GetTimestamp
        {
            get
            {
                return timeStamp;
            }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>
        /// The error code.
        /// </value>
        public uint GetErrorCode
        {
            get
            {
                return errorCode;
            }
        }

        /// <summary>
        /// Gets the client error code.
        /// </summary>
        /// <value>
        /// The client error code.
        /// </value>
        public Error GetClientErrorCode
        {
            get
            {
                return clientErrorCode;
            }
        }

        /// <summary>
        /// Gets the command identifier.
        /// </summary>
        /// <value>
        /// The command identifier to get description of command in which error occurred.
        /// </value>
        public Command GetCommandId
        {
            get
            {
                return commandId;
            }
        }
    }// public class ErrorDetails
}// namespaceEnd
