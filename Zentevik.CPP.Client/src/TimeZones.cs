using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Zentevik.CPP.Client
{
    /// <summary>
    /// Wrapper class for store time zone. An instance of this will be present in the timezone list.
    /// </summary>
    public class TimeZone
    {
        /// <summary>
        /// Fields default to private. With a null pointer the strings stay null and DST support
        /// stays false.
        /// </summary>
        string id;                      // Id
        string displayName;             // Display name
        bool supportsDST;               // Dst support, true if device time zone supports DST, false otherwise

        /// <summary>
        /// Constructor for the TimeZone class.
        /// Initializes the class members by unmarshalling data from the native icpTimeZonesSt structure.
        /// </summary>
        /// <param name="pTimeZone">Pointer to a unmanaged icpTimeZonesSt structure</param>
        internal unsafe TimeZone(icpTimeZonesSt* pTimeZone)
        {
            if (IntPtr.Zero != (IntPtr)pTimeZone)
            {
                // The id and display name are read without a null check; a null native pointer
                // yields a null string.
                IntPtr byteptrId = (IntPtr)pTimeZone->id;
                this.id = Marshal.PtrToStringAnsi(byteptrId);

                IntPtr byteptrDisplayName = (IntPtr)pTimeZone->displayName;
                this.displayName = Marshal.PtrToStringAnsi(byteptrDisplayName);

                // Only exactly 1 counts as DST support; any other non-zero value reads as false.
                this.supportsDST = (1 == pTimeZone->supportsDST) ? true : false;
            }
        }

        /// <summary>
        /// Timezone ID.
        /// </summary>
        public string GetId
        {
            get { return id; }
        }
        /// <summary>
        /// Timezone Display Name.
        /// </summary>
        public string GetDisplayName
        {
            get { return displayName; }
        }
        /// <summary>
        /// Flag indicating if DST is Supported.
        /// </summary>
        public bool GetSupportsDST
        {
            get { return supportsDST; }
        }
    }

    /// <summary>
    /// Wrapper class for the TimeZonesResponse structure
    /// Contains the list of available time zones
    /// </summary>
    public class TimeZonesResponse : ICallback
    {
        /// <summary>
        /// The list starts null, and the total count is stored separately from it.
        /// </summary>
        List<TimeZone> timezones = null;	   // Instances of object derived from TimeZone class stored in a List

        int totalTimeZones;                    // Holds total number of time zones from the response 
        /// <summary>
        /// Number of Timezones in the List.
        /// </summary>
        public int GetTotalTimeZones
        {
            get { return totalTimeZones; }
        }
        /// <summary>
        /// TimeZone List.
        /// </summary>
        public List<TimeZone> GetTimeZones
        {
            // The live list is returned, not a copy.
            get { return timezones; }
        }
        /// <summary>
        /// Callback invoked for the client process time zones response.
        /// </summary>
        /// <param name="commandId">Command identifier</param>
        /// <param name="status">Error response of the timezone response</param>
        /// <param name="messageId">Message Identifier used for this instance of timezone operation</param>
        /// <param name="callbackHandlerObj">Contains the virtual function for callback</param>
        public virtual void InvokeCallback(Zentevik.CPP.Client.Command commandId, Zentevik.CPP.Client.Error status, int messageId, ICallbackHandler callbackHandlerObj)
        {
            if (null != callbackHandlerObj)
            {
                // On failure the handler gets null instead of this object.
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
