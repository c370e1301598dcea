using NVMModule;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security;
using System.Security.Cryptography.X509Certificates;

[assembly: System.Reflection.AssemblyDescription("ICP CSharp client")]
[assembly: System.Reflection.AssemblyProduct("ICSelriNiaDotNetWrapper")]
[assembly: System.CLSCompliant(true)]

namespace Zentevik.CPP.Client
{
  /// <summary>
  /// Class holds the public interface methods.  
  /// </summary>
  public class ICSelriNia
  {
    /// <summary>
    /// Only one ICSelriNia exists per process; GetInstance creates it on first use and returns the
    /// same object afterwards.
    /// </summary>
    private static ICSelriNia instance;
    private ICallbackHandler callbackHandler;
    private int messageId;
    private string offset;
    private string timeZone;
    private bool applyDST;
    private uint servicesFromIndex;
    private uint maxNumberOfServicePortals;
    private uint timezonesFromIndex;
    private uint maxNrOfTimeZones;

    /// <summary>
    /// The constructor is private so callers must go through GetInstance, which keeps the single
    /// shared instance.
    /// </summary>
    private ICSelriNia(ICallbackHandler callbackHandlerObj)
    {
      this.callbackHandler = callbackHandlerObj;
      // A message ID of -1 means no asynchronous request has been issued yet through this object.
      this.messageId = -1;
      this.InitializeMembers();
    }

    /// <summary>
    /// Empty strings and zero counts are the starting values until the Set properties are assigned.
    /// </summary>
    private void InitializeMembers()
    {
      offset = "";
      timeZone = "";
      applyDST = false;
      servicesFromIndex = 0;
      maxNumberOfServicePortals = 0;
      timezonesFromIndex = 0;
      maxNrOfTimeZones = 0;
    }

    /// <summary>
    /// Gets an singelton instance of ICSelriNia. Bindings need to call GetInstance instead 
    /// of creating an instance using the new keyword. If there is no instance already the 
    /// function creates a new one else it will return the existing one.
    /// </summary>
    /// <returns>The instance.</returns>
    /// <param name="callbackHandlerObj">Asynchronous callback interface.</param>
    public static ICSelriNia GetInstance(ICallbackHandler callbackHandlerObj)
    {
      // This check has no lock, so two threads calling at the same time can each create an
      // instance.
      if (null == instance)
      {
        // The handler from the first call is kept; handlers passed in later calls are ignored.
        instance = new ICSelriNia(callbackHandlerObj);
      }

      return instance;
    }
    /// <summary>
    /// Updates the component details, This function has to be used for each SDK compoents that will use ICP to update
    /// version. If the component element is present in the MDF for this component and the device property list is not 
    /// empty, the component details present in the MDF will be updated with this information. Else the component details 
    /// will be added to the platform property list to get it updated. Please note that release versions need to be provided 
    /// in the order in which they were released. (2.4 release must be mentioned before 2.5 release) 
    /// Please note that the function has to be used to initialize the component details, getting updated on a individual
    /// component basis is not currently supported.
    /// </summary>
    /// <param name="componentList"> The component information. This is a list of structures.The list may contain
    /// one or more components. the component information includes
    /// 1.Component name which includes the entire path.
    /// 2.Component version 2.4.0
    /// 3.Component release version, 2.4
    /// 4.Is PreRelease, flag to indicate whether the component is a prerelease version.
    /// 5.Is customer accessible, flag which indicates whethere the component is meant for customer accessibility
    /// or not.
    /// </param>
    public void UpdateComponentInfo(List<Component> componentList)
    {
      // NVMHandler keeps its data in static fields, so a new handler here still updates the shared
      // component list.
      NVMHandler nvmHandlerObj = null;

      nvmHandlerObj = new NVMHandler();
      nvmHandlerObj.UpdateComponentDetails(componentList);
    }
    /// <summary>
    /// Updates the device properties, This function is used to update the platform property list which is available in the
    /// MDF. In the device properties device-class element is of prime importance, the device classes supported by the 
    /// sevice are pre-defined and hence the service/sdk has to use one of the pre-defined device class values.
    /// Device class is used by the service/sdk managment package to decide the content that needs to be downloaded to the 
    /// device. This function has to be used for each Platform definition variable, the list appraoch is just for ease of use
    /// and the underlying ICP stack will behave as if individual calls have been made.
    /// </summary>
    /// <param name="devicePropertyList"> The device property information. This is a list of structures. The list may contain
    /// one or more device properties, the devic property which includes the device class element and some key value pairs.
    /// 1.Device class -> eg: DSL, this is a pre-defined set of values, currently only DSL is a valid value for device class.
    /// 2.Key/Value pair ->
    ///   eg: for SOFTWARE_PLATFORM , CPPSDK-IOS, CPPSDK-ANDROID are the valid key value pairs. (Please note that the key has
    ///   to be one among the pre-defined values as discussed in the design, the value can be anything the service/sdk wants.
    /// NOTE : If device class is not DSL then term platform will be used in subsequent details.</param>
    public void UpdateDevicePropertyInfo(List<DeviceProperty> devicePropertyList)
    {
      // The device property list is static and shared across handlers, so this replaces the list
      // the whole process sees.
      NVMHandler nvmHandlerObj = null;

      nvmHandlerObj = new NVMHandler();
      nvmHandlerObj.UpdateDeviceProperties(devicePropertyList);
    }

    /// <summary>
    /// Gets the current ICP version.
    /// </summary>
    /// <returns>The current ICP version.</returns>
    public string GetVersion()
    {
      // A fresh native wrapper is created per call because the version is read straight from the
      // native library.
      ICSelriNiaNative icselriNiaNativeObj = null;
      icselriNiaNativeObj = new ICSelriNiaNative();
      string version = icselriNiaNativeObj.GetClientVersionNative();
      return version;
    }
    /// <summary>
    /// Initializes the client which includes reading data from non volatile memory and ICP initialization.
    /// This is intended for the non secure connection.
    /// </summary>
    /// <param name="nvmObj">Holds the data to be written into NVM, read from NVM if not valid data is provided</param>
    /// <param name="configObj">The handler that provides all necessary configuration data for initialization of ICP</param>
    /// <param name="certificate"> The certificate details, this is in base64 encoded format</param>
    /// <returns>SUCCESS on successful initialization else ERROR_CODE</returns>
    public Error ClientInit(NVMModule.NVMModule nvmObj, ConfigurationHandler configObj, Byte[] certificate)
    {
      Error status = Error.SUCCESS;

      int errorCode = 0;

      string currentNameSpace = null;

      StackTrace stackTraceInstance = null;

      ICSelriNiaNative icselriNiaNativeObj = null;

      NVMHandler nvmHandlerObj = null;

      ErrorMap errorMapObj = null;

      errorMapObj = new ErrorMap();

      nvmHandlerObj = new NVMHandler();

      icselriNiaNativeObj = null;

      stackTraceInstance = null;

      currentNameSpace = null;

      errorCode = 0;

      do
      {
        // A cache that already exists means the client has been initialised, so a second init
        // returns SUCCESS and changes nothing.
        if (null != ICSelriNiaCache.clientCache)
        {
          status = Error.SUCCESS;
          break;
        }

        // The identity fields and the certificate are required because UpdateNVMDetails copies
        // them without its own null checks.
        if ((null == nvmObj) || (null == certificate)
            || (null == nvmObj.eui64) || (null == nvmObj.privateKey) || (null == nvmObj.productId))
        {
          status = Error.ERROR_INVALID_PARAM;
          break;
        }

        icselriNiaNativeObj = new ICSelriNiaNative();

        // Get the current namespace, that will be used in getting the application nvm location
        stackTraceInstance = new StackTrace();
        // Frame 1 is the method that called ClientInit, so its namespace names the application
        // that owns the NVM location.
        currentNameSpace = stackTraceInstance.GetFrame(1).
  GetMethod().ReflectedType.Namespace;

        NVMHandler.appNamespace = currentNameSpace;

        // If no path is given, key provisioning NVM data goes to the current directory.
        if (null == nvmObj.kpsNVMPath)
        {
          nvmObj.kpsNVMPath = ".";
        }

        // The NVM statics must be filled before native init, which reads them during start-up.
        nvmHandlerObj.UpdateNVMDetails(nvmObj, certificate);

        errorCode = icselriNiaNativeObj.ClientInitNative(this.callbackHandler, configObj);

        // The native error code is mapped to the public Error enum before it is returned.
        status = errorMapObj.GetStatusCode((icpErrorEn)errorCode);

        break;
      }
      while (true);

      return status;
    }

    /// <summary>
    /// Initializes the client which includes reading data from non volatile memory and ICP initialization.
    /// This is intended for the TLS connection. This is eliminates the requirement of having the device 
    /// certificate
    /// </summary>
    /// <param name="nvmObj">Holds the data to be written into NVM, read from NVM if not valid data is provided</param>
    /// <param name="configObj">The handler that provides all necessary configuration data for initialization of ICP</param>
    /// <returns>SUCCESS on successful initialization else ERROR_CODE</returns>
    public Error ClientInit(NVMModule.NVMModule nvmObj, ConfigurationHandler configObj)
    {
      Error status = Error.SUCCESS;
      int errorCode = 0;
      ICSelriNiaNative icselriNiaNativeObj = null;
      NVMHandler nvmHandlerObj = null;
      ErrorMap errorMapObj = null;
      errorMapObj = new ErrorMap();
      nvmHandlerObj = new NVMHandler();

      do
      {
        // A second initialisation is treated as success as long as the cache already exists.
        if (null != ICSelriNiaCache.clientCache)
        {
          status = Error.SUCCESS;

          break;
        }

        if ((null == nvmObj) || (null == nvmObj.eui64) || (null == nvmObj.privateKey) || (null == nvmObj.productId))
        {
          status = Error.ERROR_INVALID_PARAM;
          break;
        }

        icselriNiaNativeObj = new ICSelriNiaNative();

        // This function should be used only for the TLS connection, return error if tls is not enabled
        if (!icselriNiaNativeObj.IsTLSEnabledNative())
        {
          status = Error.ERROR_INVALID_PARAM;
          break;
        }

        // A null certificate is passed because this overload has no certificate parameter.
        nvmHandlerObj.UpdateNVMDetails(nvmObj, null);

        errorCode = icselriNiaNativeObj.ClientInitNative(this.callbackHandler, configObj);

        status = errorMapObj.GetStatusCode((icpErrorEn)errorCode);

        break;
      }
      while (true);

      return status;
    }
    /// <summary>
    /// Gets the error details for TLS connectivity issues.
    /// </summary>
    /// <param name="errorDetails">Error details object.</param>
    /// <returns>status code</returns>
    public Error GetErrorDetails(ErrorDetails errorDetails)
    {
      int errorCode = 0;
      ICSelriNiaNative icselriNiaNativeObj = null;
      ErrorMap errorMapObj = null;
      icselriNiaNativeObj = null;
      errorCode = 0;
      errorMapObj = new ErrorMap();
      icselriNiaNativeObj = new ICSelriNiaNative();

      // The native layer fills the fields of errorDetails that the caller passes in.
      errorCode = icselriNiaNativeObj.ClientErrorDetailsNative(errorDetails);

      Error status = errorMapObj.GetStatusCode((icpErrorEn)errorCode);

      return status;
    }

    /// <summary>
    /// Closes the ICP client and releases the instance.
    /// </summary>
    /// <returns>SUCCESS on successful closure else ERROR_CODE</returns>
    public Error ClientClose()
    {
      int errorCode = 0;
      ICSelriNiaNative icselriNiaNativeObj = null;
      ErrorMap errorMapObj = null;

      icselriNiaNativeObj = null;
      errorCode = 0;
      errorMapObj = new ErrorMap();

      Error status;

      // Without a cache the client was never initialised, and closing it reports
      // ERROR_PLATFORM_OS.
      if (null == ICSelriNiaCache.clientCache)
      {
        status = Error.ERROR_PLATFORM_OS;
      }
      else
      {
        icselriNiaNativeObj = new ICSelriNiaNative();

        errorCode = icselriNiaNativeObj.ClientCloseNative();

        status = errorMapObj.GetStatusCode((icpErrorEn)errorCode);
      }

      return status;
    }
    /// <summary>
    /// Get the TLS status.
    /// </summary>
    /// <returns>TLS Success OR ERROR</returns>
    public bool IsTLSEnabled()
    {
      ICSelriNiaNative icpNativeObj = null;
      icpNativeObj = new ICSelriNiaNative();

      bool tlsStatus = icpNativeObj.IsTLSEnabledNative();

      return tlsStatus;
    }
    /// <summary>
    /// The offset time in minutes, this is the time difference between 
    /// the local time and the server time.
    /// </summary>
    public string SetOffset
    {
      // This property can only be set; the wrapper keeps the value as a string and does not parse
      // it.
      set { this.offset = value; }
    }
    /// <summary>
    /// The timezone.
    /// </summary>
    public string SetTimezone
    {
      set { this.timeZone = value; }
    }
    /// <summary>
    /// To see whether DST can apply.
    /// </summary>
    /// <value><c>true</c> if set apply ds; otherwise, <c>false</c>.</value>
    public bool SetApplyDST
    {
      set { this.applyDST = value; }
    }
    /// <summary>
    /// An index from which the services information should be extracted, this is used
    /// to get details only for a specific number of services starting from the user 
    /// specified index value.
    /// </summary>
    public uint SetServiceFromIndex
    {
      // This value and SetServicePageSize together choose which slice of the service list is
      // returned, for example index 10 with page size 5.
      set { this.servicesFromIndex = value; }
    }
    /// <summary>
    /// An index from which the services information should be extracted, this  value
    /// is used to specify the maximum number of services that should be listed. In 
    /// combination with serviceFromIndex than user can get the information for a 
    /// specific number of servie starting from a specified index value.
    /// </summary>
    public uint SetServicePageSize
    {
      set { this.maxNumberOfServicePortals = value; }
    }
    /// <summary>
    /// An index from which the service time zone information should be extracted, 
    /// this is used to get details only for a specific number of timezones
    /// starting from the user specified index value.
    /// </summary>
    public uint SetTimeZonesFromIndex
    {
      set { this.timezonesFromIndex = value; }
    }
    /// <summary>
    /// An index from which the service time zone information should be extracted, 
    /// this  value is used to specify the maximum number of services that should
    /// be listed. In combination with serviceFromIndex than user can get the 
    /// information for a specific number of service starting from a specified 
    /// index value. 
    /// </summary>
    public uint SetTimeZonesPageSize
    {
      set { this.maxNrOfTimeZones = value; }
    }

    /// <summary>
    /// The incremental message ID for each async call.
    /// </summary>
    public int GetMessageId
    {
      // The value stays -1 because nothing shown here assigns it.
      get { return this.messageId; }
    }
  }
}
