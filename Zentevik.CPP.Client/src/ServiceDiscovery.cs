using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentevik.CPP.Client
{
    /// <summary>
    ///  Wrapper class containing service properties.
    /// </summary>
    public class ServiceProperty
    {
        private string name;                        // service property name
        private string value;                       // service property value

        /// <summary>
        /// Constructor for the ServiceProperty class.
        /// Initializes the class members by unmarshalling data from the native icpServiceParametersSt structure.
        /// </summary>
        /// <param name="pParam">Pointer to a unmanaged memory allocated in native code</param>
        internal unsafe ServiceProperty(icpServiceParametersSt* pParam)
        {
            // A null parameter pointer, or a null name or value field, leaves that string null
            // instead of empty.
            if (IntPtr.Zero != (IntPtr)pParam)
            {
                if (IntPtr.Zero != (IntPtr)pParam->name)
                {
                    IntPtr byteptrName = (IntPtr)pParam->name;
                    this.name = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(byteptrName);
                }
                if (IntPtr.Zero != (IntPtr)pParam->value)
                {
                    IntPtr byteptrValue = (IntPtr)pParam->value;
                    this.value = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(byteptrValue);
                }
            }
        }
        /// <summary>
        /// Property Name.
        /// </summary>
        public string GetName
        {
            get { return name; }
        }
        /// <summary>
        /// Property Value.
        /// </summary>
        public string GetValue
        {
            get { return value; }
        }
    }

    /// <summary>
    ///  Wrapper class for a service node containing list of service properties and list of URLs.
    /// </summary>
    public class Service
    {
        /// <summary>
        /// None of these fields is set by code in this file, so a Service read here holds defaults
        /// unless they are filled elsewhere.
        /// </summary>
        private string tag;                                     // Service tag of the service

        private bool isTrusted;                                 // Flag to indicate the service is trusted or not

        /// <summary>
        /// Properties and Urls start as null, not as empty lists, so callers must handle null.
        /// </summary>
        private List<ServiceProperty> properties = null;         // List that holds service properites

        private List<string> urls = null;                             // List that holds urls
        /// <summary>
        /// Service Tag.
        /// </summary>
        public string GetTag
        {
            get { return tag; }
        }
        /// <summary>
        /// Flag to indicate if Service is trusted.
        /// </summary>
        public bool GetIsTrusted
        {
            get { return isTrusted; }
        }
        /// <summary>
        /// A List of Service properties.
        /// </summary>
        public ICollection<ServiceProperty> GetProperties
        {
            // The internal list itself is returned, so callers can change the stored properties
            // through it.
            get { return properties; }
        }
        /// <summary>
        /// A List of URL's.
        /// </summary>
        public ICollection<string> GetUrls
        {
            get { return urls; }
        }
    }

    /// <summary>
    ///  Wrapper class for the services list containing a list of service properties and list of URLs.
    /// </summary>
   public class ServiceResponse : ICallback
    {
        /// <summary>
        /// The services list starts null; GetTotalServices is stored on its own and is not checked
        /// against the list count.
        /// </summary>
        private List<Service> services = null;			 // List that holds services

        private int totalServices;				        // Holds total number of service from the response
        /// <summary>
        /// Service Count.
        /// </summary>
        public int GetTotalServices
        {
            get { return totalServices; }
        }
        /// <summary>
        /// A List of Services.
        /// </summary>
        public ICollection<Service> GetServices
        {
            get { return services; }
        }
        /// <summary>
        /// Callback invoked for the client process service discovery response.
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response of the service discovery command</param>
        /// <param name="messageId">Message Identifier used for this instance of service discovery operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // On failure the handler gets null instead of this object, so a partly filled
                // response is never exposed.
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
