using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Zentevik.CPP.Client
{
  /// <summary>
  /// The list of commands that are supported by the ICP library.
  /// </summary>
  public enum Command
  {
    /// <summary>
    /// This command is used to inform the platform service that the platform service 
    /// should be signed in.
    /// </summary>
    COMMAND_SIGNON = 0,
    /// <summary>
    /// This command is used to get the NGHTTP2 long URL allocated to the application.
    /// Applications should cache the received URL and store it in the in the non 
    /// volatile memory. 
    /// </summary>
    COMMAND_GET_SERVICE_PORTAL = 1,
    /// <summary>
    ///  This command is used to get datetime information from the platform service 
    ///  The datetime information is in the IS08601 format 
    /// </summary>
    COMMAND_GET_DATETIME = 2,
    /// <summary>
    /// This command is used to get time zone information from the platform service 
    /// </summary>		
    COMMAND_GET_TIMEZONES = 3,
    /// <summary>
    /// This command is used to get the component details of the registered components
    /// </summary>
    COMMAND_GET_COMPONENT_DETAILS = 4,
    /// <summary>
    ///  This command is used to download a file associated with a component 
    /// </summary>		
    COMMAND_DOWNLOAD_FILE = 5,
    /// <summary>
    ///  This command is used to deliver a event notification to the application event handler
    /// </summary>
    COMMAND_EVENT_NOTIFICATION = 6,
    /// <summary>
    /// This command is used to fetch event notifications from the platform service 
    /// </summary>
    COMMAND_FETCH_EVENTS = 7,
    /// <summary>
    /// This command is used inform the platform service that the service should be reset. 
    /// Resetting the service would result in the service being re-signed on to the IDS 
    /// and relevant application components stored on the local device file system being 
    /// replaced. 
    /// </summary>
    COMMAND_RESET = 8,
    /// <summary>
    ///  This command is used to upload the measurement data 
    /// </summary>		
    COMMAND_DATA_COLLECTION = 9,
    ///<summary> Internal command. It is used to subscribe feature fence events from the platform service</summary> 		
    COMMAND_SUBSCRIBE_EVENT = 10,
    /// <summary>
    ///  This command is used to get the total measurement data upload size, the size is used for the Callback
    /// </summary>
    COMMAND_GET_UPLOADSIZE = 11,
    /// <summary>
    ///  This command is used to get custom service portal 
    /// </summary>			
    COMMAND_CUSTOM_SERVICE = 12,
    /// <summary>
    ///  This command is used to re sign on the platform service 
    /// </summary>		
    COMMAND_RE_SIGNON_NOTIFICATION = 13,
    /// <summary>
    /// This command is used to inform the platform that the device has to be key provisioned with the KPS sevice
    /// We need to supply the UserSpecific, Certiifcate details, deviceSpec elements along with the proper headers
    /// </summary>
    COMMAND_KEY_PROVISION = 14,
    /// <summary>
    ///  This command is used to Registers Product
    /// </summary>
    COMMAND_REGISTER_PRODUCT = 15,
    /// <summary>
    ///  This command is used to Unregisters the device
    /// </summary>    
    COMMAND_UNREGISTER_PRODUCT = 16,
    /// <summary>
    /// This command is used to Query the device account registration status
    /// </summary>
    COMMAND_QUERY_REGISTRATION_STATUS = 17,
    /// <summary> 
    /// This command is used to Query the TC status of the device
    /// </summary>
    COMMAND_QUERY_TC_STATUS = 18,
    /// <summary>
    /// This command is used to Accept termsandCOnditions/privacyPolicy
    /// </summary>
    COMMAND_ACCEPT_TERMSANDCONDITIONS = 19,
    /// <summary>
    ///  This command is used to inform KeyDeProvisioning, which includes de-registration of a device.
    /// </summary>
    COMMAND_KEY_DEPROVISION = 20,
    /// <summary> 
    /// This command is used to create a event in the Event Distribution Service.
    /// </summary>
    COMMAND_PUBLISH_EVENT = 21,
    /// <summary> 
    /// This command is used to cancel and event in the Event Distribution Service.
    /// </summary>
    COMMAND_CANCEL_EVENT = 22,
    /// <summary> 
    /// This command is used to get event distribution information.
    /// </summary>
    COMMAND_GET_EVENT_DISTRIBUTION_LIST = 23,
    /// <summary>
    ///  This command is used to download data. Using this command, the downloaded data will 
    ///  not be wriiten to a file.
    /// </summary>
    COMMAND_DOWNLOAD_DATA = 24,
    /// <summary>
    /// This command is used to register protocol addresses for 3rd-party push notification service.
    /// </summary> 
    COMMAND_3PNS_REGISTER_PROTOCOLADDRS = 25,
    /// <summary>
    /// This command is used to add a relationship.
    /// </summary>
    COMMAND_PAIRING_ADD_RELATIONSHIP = 26,
    /// <summary>
    ///  This command is used to get the relationship.
    /// </summary> 		
    COMMAND_PAIRING_GET_RELATIONSHIPS = 27,
    /// <summary>
    /// This command is used to add a client permission.
    /// </summary>
    COMMAND_PAIRING_ADD_PERMISSIONS = 28,
    /// <summary>
    /// This command is used to remove the client permission.
    /// </summary>		
    COMMAND_PAIRING_REMOVE_PERMISSIONS = 29,
    /// <summary>
    /// This command is used to get the client permissions.
    /// </summary>
    COMMAND_PAIRING_GET_PERMISSIONS = 30,
    /// <summary>
    /// This command is used to query the permissions.
    /// </summary>
    COMMAND_PAIRING_QUERY_PERMISSION = 31,
    /// <summary>
    /// This command is used to remove a relationship.
    /// </summary>		
    COMMAND_PAIRING_REMOVE_RELATIONSHIP = 32,
    /// <summary>
    ///  This command is used to reset the TTL (time to live) of a relationship. 
    ///  If the time to live is being reset, the service may recalculate the expiration date based on the new time to live.
    /// </summary>
    COMMAND_PAIRING_RESET_TTL = 33,
    /// <summary>
    ///  This command is used to set consumer-provided metadata defining a consumer's role.
    /// </summary>		
    COMMAND_PAIRING_SET_MY_METADATA = 34,
    /// <summary>
    /// This command is used to gt the consumer-provided metadata defining a consumer's role.
    /// </summary>
    COMMAND_PAIRING_GET_MY_METADATA = 35,
    /// <summary>
    /// This command is used to set consumer-provided metadata defining a remote consumer's role in a relationship and a corresponding local consumer's role in the relationship.
    /// </summary>
    COMMAND_PAIRING_SET_RELATIONSHIP_METADATA = 36,
    /// <summary>
    /// This command is used to send a message to one or more devices.
    /// </summary>
    COMMAND_3PNS_SEND_MESSAGE = 37,
    /// <summary>
    /// This command is used to provision the pheripheral devies with the correct certificates
    /// to 3rd party services that wants to use ICP client for bootstrapping.
    /// </summary>
    COMMAND_PERIPHERAL_KEY_PROVISION = 38,
    /// <summary>
    ///  This command is used to unregister protocol addresses for 3rd-party push notification service.
    /// </summary>
    COMMAND_3PNS_UNREGISTER_PROTOCOLADDRS = 39,
    /// <summary> Command - Enum END.</summary>
    COMMAND_END
  }

  /// <summary>
  /// Error definitions
  /// </summary>
  public enum Error
  {
    /// <summary>
    /// On successful operation.
    /// </summary>
    SUCCESS = 0,
    /// <summary>
    /// Error in passed parameter.
    /// </summary>
    ERROR_INVALID_PARAM = 1,
    /// <summary>
    /// Error in OS call.
    /// </summary>
    ERROR_PLATFORM_OS = 2,
    /// <summary>
    /// Authentication failure.
    /// </summary>
    ERROR_AUTHENTICATION_FAILED = 3,
    /// <summary>
    /// Resume not supported.
    /// </summary>
    ERROR_RESUME_NOT_SUPPORTED = 4,
    /// <summary>
    /// Network not available.
    /// </summary>
    ERROR_NETWORK_NOT_AVAILABLE = 5,
    /// <summary>
    /// Error in socket creation.
    /// </summary>
    ERROR_SOCKET_CREATION_FAILED = 6,
    /// <summary>
    /// Error in Sending.
    /// </summary>
    ERROR_SEND_FAILED = 7,
    /// <summary>
    /// Error in receive.
    /// </summary>
    ERROR_RECEIVE_FAILED = 8,
    /// <summary>
    /// Client Error - Server response is not received on CDA Server 
    /// </summary>
    ERROR_SERVER = 9,
    /// <summary>
    ///  Unsupported operation.
    /// </summary>
    ERROR_UNSUPPORTED = 10,
    /// <summary>
    /// Codes 11 to 31 have no doc comments; GetStatusCode maps native errors onto them.
    /// </summary>
    ERROR_DOWNLOAD_ABORTED = 11,
    ERROR_CRC_CHECK_FAILED = 12,
    ERROR_DOWNLOAD_NOT_IN_PROGRESS = 13,
    ERROR_SIZE_OVERFLOW = 14,
    ERROR_MSG_ENCODE = 15,
    ERROR_MSG_DECODE = 16,
    ERROR_GENERAL = 17,
    ERROR_OPERATION_FAILED = 18,
    ERROR_INVALID_REQUEST = 19,
    ERROR_NEED_MORE_DATA_FOR_UPLOAD = 20,
    ERROR_DATA_PARTIALLY_UPLOADED = 21,
    ERROR_NOT_PROVISIONED = 22,
    ERROR_NETWORK_GENERAL = 23,
    ERROR_SERVER_NOT_REACHABLE = 24,
    ERROR_CONNECT_TIMEDOUT = 25,
    ERROR_THREAD_ALREADY_RUNNING = 26,
    ERROR_DATA_UPLOAD_ABORTED = 27,
    ERROR_UPLOAD_NOT_IN_PROGRESS = 28,
    ERROR_FORBIDDEN = 29,
    ERROR_DECRYPTION_FAILED = 30,
    /// <summary>
    /// REQUEST_PENDING means the call was accepted and its result will arrive later through the
    /// callback.
    /// </summary>
    REQUEST_PENDING = 31
  }

  /// <summary>
  /// Callback interface to be invoked when asynchronous requests error or call back. 
  /// </summary>
  internal interface ICallback
  {
    /// <summary>
    /// Response classes implement this to deliver their result to the caller's handler.
    /// </summary>
    void InvokeCallback(Command commandId, Error status, int messageId,
      ICallbackHandler callbackHandlerObj);
  }

  /// <summary>
  /// Interface to be implemented by the sdks or services.
  /// </summary>
  public interface ICallbackHandler
  {
    /// <summary>
    /// Callback that will be invoked once the command request is served.
    /// </summary>
    /// <param name="commandId">The command identifier .</param>
    /// <param name="status">The status .</param>
    /// <param name="messageId">Message Idenifier .</param>
    /// <param name="responseObj"> Response for the command.</param>
    void Callback(Command commandId, Error status, int messageId, object responseObj);
  }

  /// <summary>
  /// A delegate to be invoked as a callback post the requested service operation is completed.
  /// </summary>
  /// <param name="command">The command which invoked the callback.</param>
  /// <param name="status">The result of the service command that was invoked.</param>
  /// <param name="request">Command specific request data.</param>
  /// <param name="response">Command specific response data.</param>
  /// <param name="pMessageId">Message identifier to pair a response with a request.</param>
  [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
  public unsafe delegate void IcpCallbackDelegate(
    icpCommandEn command,
    icpErrorEn status,
    void* request,
    void* response,
    int pMessageId);
}
