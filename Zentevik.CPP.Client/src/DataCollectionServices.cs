/*
 * Builds data-collection settings, cancels uploads, and converts native command and error enum
 * values into the public Command and Error enums. DataCollectionServices keeps the application
 * callback handler and a set of upload settings. CancelUpload is its only method that calls native
 * code: it wraps the stored handler in a DataUploadNative, gets back a raw int code, and passes
 * that code through ErrorMap. CommandMap and ErrorMap are stateless switch tables. Native values
 * with no matching case become COMMAND_END or ERROR_GENERAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Managed class enencapsulating the Data Upload and Data Download commands
    /// </summary>
    public class DataCollectionServices
    {
        /// <summary>
        /// The constructor sets this to -1, so GetMessageId returns -1 until something assigns an
        /// id.
        /// </summary>
        private int messageId;
        private string serviceTag;
        private string guid;
        private List<MetadataNameValuePair> metaDataList;
        private string deviceID;
        private string deviceType;
        private string deviceLanguage;
        private string deviceCountry;
        private uint crc32;
        /// <summary>
        /// The same handler is given to each DataUploadNative that CancelUpload creates, so native
        /// upload callbacks reach the application object supplied here.
        /// </summary>
        private ICallbackHandler callbackHandler;

       
        /// <summary>
        /// Constructor for the DataCollectionServices class.
        /// </summary>
        /// <param name="callbackHandlerObj"> application callback object that handles client process data upload response.</param>
        public DataCollectionServices(ICallbackHandler callbackHandlerObj)
            : base()
        {
            // The handler is stored as given, even when it is null. The response classes'
            // InvokeCallback methods check for null and then skip the application call, so a null
            // handler silences callbacks without throwing.
            callbackHandler = callbackHandlerObj;
            this.messageId = -1;
            this.serviceTag = null;
            this.guid = null;
            this.metaDataList = null;
            this.deviceID = null;
            this.deviceType = null;
            this.deviceLanguage = null;
            this.deviceCountry = null;
            // The call to base() and these assignments give a fully reset object: no message id,
            // every string and the metadata list null, and a zero CRC.
            this.crc32 = 0;
        }
        /// <summary>
        /// This method cancels an upload
        /// </summary>
        public Error CancelUpload()
        {
            // result starts at 0 and is always replaced by the native return value before it is
            // mapped.
            int result = 0;
            DataUploadNative uploadObj = null;
            ErrorMap statObj = null;
            // ErrorMap has no state, so a new instance on each call costs nothing but an
            // allocation.
            statObj = new ErrorMap();
            // A new DataUploadNative is created on each call. Its CancelUpload first frees its own
            // request and response structures and then calls the native cancel routine, so the
            // freeing always happens before the cancel.
            uploadObj = new DataUploadNative(callbackHandler);

            result = uploadObj.CancelUpload();
            // The raw int is cast to icpErrorEn before it is mapped. For example, a value matching
            // icpErrorEn.ICP_RESULT_FAILURE_DATA_UPLOAD_NOT_IN_PROGRESS becomes
            // Error.ERROR_UPLOAD_NOT_IN_PROGRESS. An int matching no listed member becomes
            // ERROR_GENERAL.
            Error statusResult = statObj.GetStatusCode((icpErrorEn)result);
            return statusResult;
        }
        
        /// <summary>
        /// MessageId of the last operation performed. will be present at the response to compare against the request.
        /// </summary>
        public int GetMessageId
        {
            // This is read-only, so callers cannot change the id that responses are compared
            // against.
            get { return messageId; }
        }

        /// <summary>
        /// Service tag to be used.
        /// </summary>
        public string SetServiceTag
        {
            // This and the setters below are write-only. Callers can assign values but cannot read
            // them back through this class, and no value is checked when it is stored.
            set { serviceTag = value; }
        }

        /// <summary>
        /// Guid to be used.(only for the resume operation)
        /// </summary>
        public string SetGuid
        {
            set { guid = value; }
        }

        /// <summary>
        /// Metadata to be used for the archive.
        /// </summary>
        public List<MetadataNameValuePair> SetMetadataList
        {
            // Only the list reference is stored. If the caller later adds to or removes from the
            // same list, those changes show through this field.
            set { metaDataList = value; }
        }

        /// <summary>
        /// deviceId to be used for the archive.
        /// </summary>
        public string SetDeviceID
        {
            set { deviceID = value; }
        }

        /// <summary>
        /// deviceType to be used for the archive.
        /// </summary>
        public string SetDeviceType
        {
            set { deviceType = value; }
        }

        /// <summary>
        /// Language to be used fot the upload.
        /// </summary>
        public string SetDeviceLanguage
        {
            set { deviceLanguage = value;}
        }

        /// <summary>
        /// Country code to be used for the upload.
        /// </summary>
        public string SetDeviceCountry
        {
            set { deviceCountry = value;}
        }

        /// <summary>
        /// crc value to be used for the upload.
        /// </summary>
        public uint SetCRC32
        {
            // The value is stored as given. No CRC is computed or checked here.
            set { crc32 = value;}
        }
    }
    /// <summary>
    /// Utility class for mapping the command input and command output parameters from an enum type value to
    /// a value of the corresponding C# enum type
    /// </summary>
    internal class CommandMap
    {
        /// <summary>
        /// Translates a native command value into the public Command value. Each listed case maps
        /// one to one. Any native command with no case, including one added later, returns
        /// COMMAND_END, so a new native command needs a case here to be reported as itself.
        /// </summary>
        internal Command GetCommandId(icpCommandEn command)
        {
            // The starting value matches the default branch, so the result is COMMAND_END on every
            // path that no case handles.
            Command commandId = Command.COMMAND_END;
            switch (command)
            {
                case icpCommandEn.ICP_SIGNON:
                    commandId = Command.COMMAND_SIGNON;
                    break;
                case icpCommandEn.ICP_GET_SERVICE_PORTAL:
                    commandId = Command.COMMAND_GET_SERVICE_PORTAL;
                    break;
                case icpCommandEn.ICP_GET_DATETIME:
                    commandId = Command.COMMAND_GET_DATETIME;
                    break;
                case icpCommandEn.ICP_GET_TIMEZONES:
                    commandId = Command.COMMAND_GET_TIMEZONES;
                    break;
                case icpCommandEn.ICP_GET_COMPONENT_DETAILS:
                    commandId = Command.COMMAND_GET_COMPONENT_DETAILS;
                    break;
                case icpCommandEn.ICP_DOWNLOAD_FILE:
                    commandId = Command.COMMAND_DOWNLOAD_FILE;
                    break;
                case icpCommandEn.ICP_EVENT_NOTIFICATION:
                    commandId = Command.COMMAND_EVENT_NOTIFICATION;
                    break;
                case icpCommandEn.ICP_FETCH_EVENTS:
                    commandId = Command.COMMAND_FETCH_EVENTS;
                    break;
                case icpCommandEn.ICP_RESET:
                    commandId = Command.COMMAND_RESET;
                    break;
                case icpCommandEn.ICP_DATA_COLLECTION:
                    commandId = Command.COMMAND_DATA_COLLECTION;
                    break;
                case icpCommandEn.ICP_SUBSCRIBE_EVENT:
                    commandId = Command.COMMAND_SUBSCRIBE_EVENT;
                    break;
                case icpCommandEn.ICP_GET_UPLOADSIZE:
                    commandId = Command.COMMAND_GET_UPLOADSIZE;
                    break;
                case icpCommandEn.ICP_CUSTOM_SERVICE:
                    commandId = Command.COMMAND_CUSTOM_SERVICE;
                    break;
                case icpCommandEn.ICP_RE_SIGNON_NOTIFICATION:
                    commandId = Command.COMMAND_RE_SIGNON_NOTIFICATION;
                    break;
                case icpCommandEn.ICP_KEY_PROVISION:
                    commandId = Command.COMMAND_KEY_PROVISION;
                    break;
                // The native ICP_CALLBACK_ prefix is dropped here. For example,
                // ICP_CALLBACK_REGISTER_PRODUCT becomes COMMAND_REGISTER_PRODUCT.
                case icpCommandEn.ICP_CALLBACK_REGISTER_PRODUCT:
                    commandId = Command.COMMAND_REGISTER_PRODUCT;
                    break;
                case icpCommandEn.ICP_CALLBACK_UNREGISTER_PRODUCT:
                    commandId = Command.COMMAND_UNREGISTER_PRODUCT;
                    break;
                case icpCommandEn.ICP_CALLBACK_QUERY_REGISTRATION_STATUS:
                    commandId = Command.COMMAND_QUERY_REGISTRATION_STATUS;
                    break;
                // The names differ in these two cases: ICP_CALLBACK_QUERY_TNC_STATUS becomes
                // COMMAND_QUERY_TC_STATUS, and ICP_CALLBACK_TNC_ACCEPTANCE becomes
                // COMMAND_ACCEPT_TERMSANDCONDITIONS.
                case icpCommandEn.ICP_CALLBACK_QUERY_TNC_STATUS:
                    commandId = Command.COMMAND_QUERY_TC_STATUS;
                    break;
                case icpCommandEn.ICP_CALLBACK_TNC_ACCEPTANCE:
                    commandId = Command.COMMAND_ACCEPT_TERMSANDCONDITIONS;
                    break;
                case icpCommandEn.ICP_KEY_DEPROVISION:
                    commandId = Command.COMMAND_KEY_DEPROVISION;
                    break;
                case icpCommandEn.ICP_PUBLISH_EVENT:
                    commandId = Command.COMMAND_PUBLISH_EVENT;
                    break;
                case icpCommandEn.ICP_CANCEL_EVENT:
                    commandId = Command.COMMAND_CANCEL_EVENT;
                    break;
                case icpCommandEn.ICP_GET_EVENT_DISTRIBUTION_LIST:
                    commandId = Command.COMMAND_GET_EVENT_DISTRIBUTION_LIST;
                    break;
                case icpCommandEn.ICP_DOWNLOAD_DATA:
                    commandId = Command.COMMAND_DOWNLOAD_DATA;
                    break;
                case icpCommandEn.ICP_3PNS_REGISTER_PROTOCOLADDRS:
                    commandId = Command.COMMAND_3PNS_REGISTER_PROTOCOLADDRS;
                    break;
                case icpCommandEn.ICP_PAIRING_ADD_RELATIONSHIP:
                    commandId = Command.COMMAND_PAIRING_ADD_RELATIONSHIP;
                    break;
                case icpCommandEn.ICP_PAIRING_GET_RELATIONSHIPS:
                    commandId = Command.COMMAND_PAIRING_GET_RELATIONSHIPS;
                    break;
                case icpCommandEn.ICP_PAIRING_ADD_PERMISSIONS:
                    commandId = Command.COMMAND_PAIRING_ADD_PERMISSIONS;
                    break;
                case icpCommandEn.ICP_PAIRING_REMOVE_PERMISSIONS:
                    commandId = Command.COMMAND_PAIRING_REMOVE_PERMISSIONS;
                    break;
                case icpCommandEn.ICP_PAIRING_GET_PERMISSIONS:
                    commandId = Command.COMMAND_PAIRING_GET_PERMISSIONS;
                    break;
                case icpCommandEn.ICP_PAIRING_QUERY_PERMISSION:
                    commandId = Command.COMMAND_PAIRING_QUERY_PERMISSION;
                    break;
                case icpCommandEn.ICP_PAIRING_REMOVE_RELATIONSHIP:
                    commandId = Command.COMMAND_PAIRING_REMOVE_RELATIONSHIP;
                    break;
                case icpCommandEn.ICP_PAIRING_RESET_TTL:
                    commandId = Command.COMMAND_PAIRING_RESET_TTL;
                    break;
                case icpCommandEn.ICP_PAIRING_SET_MY_METADATA:
                    commandId = Command.COMMAND_PAIRING_SET_MY_METADATA;
                    break;
                case icpCommandEn.ICP_PAIRING_GET_MY_METADATA:
                    commandId = Command.COMMAND_PAIRING_GET_MY_METADATA;
                    break;
                case icpCommandEn.ICP_PAIRING_SET_RELATIONSHIP_METADATA:
                    commandId = Command.COMMAND_PAIRING_SET_RELATIONSHIP_METADATA;
                    break;
                case icpCommandEn.ICP_3PNS_SEND_MESSAGE:
                    commandId = Command.COMMAND_3PNS_SEND_MESSAGE;
                    break;
                case icpCommandEn.ICP_PERIPHERAL_KEY_PROVISION:
                    commandId = Command.COMMAND_PERIPHERAL_KEY_PROVISION;
                    break;
                case icpCommandEn.ICP_3PNS_UNREGISTER_PROTOCOLADDRS:
                    commandId = Command.COMMAND_3PNS_UNREGISTER_PROTOCOLADDRS;
                    break;
                // COMMAND_END is the value for unrecognised commands, so callers can test for it
                // instead of getting an exception.
                default:
                    commandId = Command.COMMAND_END;
                    break;
            }
            return commandId;

        }
    }


    /// <summary>
    /// Utility class for mapping the error codes from an enum type value to
    /// a value of the corresponding C# enum type
    /// </summary> 
    internal class ErrorMap
    {
        /// <summary>
        /// Translates a native result code into the public Error value that CancelUpload returns
        /// and that the response callbacks pass on.
        /// </summary>
        internal Error GetStatusCode(icpErrorEn status)
        {
            // Unlisted codes fall to the default branch and are reported as a general error.
            Error stat = Error.SUCCESS;

            // stat starts as SUCCESS, but every branch, the default included, assigns it again.
            // SUCCESS comes back only when the input is ICP_RESULT_SUCCESS.
            switch (status)
            {
                case icpErrorEn.ICP_RESULT_SUCCESS:
                    stat = Error.SUCCESS;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_INVALID_PARAM:
                    stat = Error.ERROR_INVALID_PARAM;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_PLATFORM:
                    stat = Error.ERROR_PLATFORM_OS;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_AUTHENTICATION:
                    stat = Error.ERROR_AUTHENTICATION_FAILED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_RESUME_NOT_SUPPORTED:
                    stat = Error.ERROR_RESUME_NOT_SUPPORTED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_NETWORK_INTERFACE:
                    stat = Error.ERROR_NETWORK_NOT_AVAILABLE;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_SOCKET_CREATE:
                    stat = Error.ERROR_SOCKET_CREATION_FAILED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_SEND:
                    stat = Error.ERROR_SEND_FAILED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_RECV:
                    stat = Error.ERROR_RECEIVE_FAILED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_SERVER:
                    stat = Error.ERROR_SERVER;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_UNSUPPORTED:
                    stat = Error.ERROR_UNSUPPORTED;
                    break;
                // The names differ here: a native byte count that is too large is reported as
                // ERROR_DOWNLOAD_ABORTED.
                case icpErrorEn.ICP_RESULT_FAILURE_BYTES_WRITTEN_TOO_LARGE:
                    stat = Error.ERROR_DOWNLOAD_ABORTED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_FILE_CRC_CHECK_FAILED:
                    stat = Error.ERROR_CRC_CHECK_FAILED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_DATA_DOWNLOAD_NOT_IN_PROGRESS:
                    stat = Error.ERROR_DOWNLOAD_NOT_IN_PROGRESS;
                    break;
                // A native data size larger than the buffer is reported as ERROR_SIZE_OVERFLOW.
                case icpErrorEn.ICP_RESULT_FAILURE_DATA_SIZE_EXCEEDS_BUFFER_SIZE:
                    stat = Error.ERROR_SIZE_OVERFLOW;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_MESSAGE_ENCODE:
                    stat = Error.ERROR_MSG_ENCODE;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_MESSAGE_DECODE:
                    stat = Error.ERROR_MSG_DECODE;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_GENERAL:
                    stat = Error.ERROR_GENERAL;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_OPERATION:
                    stat = Error.ERROR_OPERATION_FAILED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_INVALID_REQUEST:
                    stat = Error.ERROR_INVALID_REQUEST;
                    break;
                // DataUploadNative.DataUploadCallbackHandler checks for
                // ERROR_NEED_MORE_DATA_FOR_UPLOAD. On that status it copies the next chunk into
                // the native buffer and updates the chunk offset. On any other status it frees the
                // upload structures.
                case icpErrorEn.ICP_RESULT_FAILURE_SEND_NEED_MORE_REQUEST:
                    stat = Error.ERROR_NEED_MORE_DATA_FOR_UPLOAD;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_DATA_PARTIAL_UPLOAD:
                    stat = Error.ERROR_DATA_PARTIALLY_UPLOADED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILED_NOT_PROVISIONED:
                    stat = Error.ERROR_NOT_PROVISIONED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_NETWORK:
                    stat = Error.ERROR_NETWORK_GENERAL;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_SERVER_NOT_REACHABLE:
                    stat = Error.ERROR_SERVER_NOT_REACHABLE;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_CONNECT_TIMEDOUT:
                    stat = Error.ERROR_CONNECT_TIMEDOUT;
                    break;
                // The public name differs here: an operation that is already ongoing is reported
                // as ERROR_THREAD_ALREADY_RUNNING.
                case icpErrorEn.ICP_RESULT_FAILURE_OPERATION_ALREADY_ONGOING:
                    stat = Error.ERROR_THREAD_ALREADY_RUNNING;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_DATA_SEND_ABORTED:
                    stat = Error.ERROR_DATA_UPLOAD_ABORTED;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_DATA_UPLOAD_NOT_IN_PROGRESS:
                    stat = Error.ERROR_UPLOAD_NOT_IN_PROGRESS;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_FORBIDDEN:
                    stat = Error.ERROR_FORBIDDEN;
                    break;
                case icpErrorEn.ICP_RESULT_FAILURE_DECRYPTION:
                    stat = Error.ERROR_DECRYPTION_FAILED;
                    break;
                // This native member has no ICP_ prefix. It maps to REQUEST_PENDING, the only
                // non-SUCCESS result here whose name has no ERROR_ prefix.
                case icpErrorEn.RESULT_PENDING:
                    stat = Error.REQUEST_PENDING;
                    break;
                // Any value not listed above, whether a new native code or an out-of-range int
                // cast from CancelUpload, ends up here.
                default:
                    stat = Error.ERROR_GENERAL;
                    break;
            }
            // Exactly one Error value is returned for every input, and no exception is raised for
            // an unknown code.
            return stat;
        }
    }
}
