namespace NetworkLayout
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("NetworkLayout.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Controller IP address.
        /// </summary>
        internal static string Devices_ArtNet_Properties_ControllerIp
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_ControllerIp", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Controller port.
        /// </summary>
        internal static string Devices_ArtNet_Properties_ControllerPort
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_ControllerPort", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device identifier.
        /// </summary>
        internal static string Devices_ArtNet_Properties_DALI_DeviceIdentifier
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_DALI_DeviceIdentifier", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Supported DALI version.
        /// </summary>
        internal static string Devices_ArtNet_Properties_DALI_SupportedVersion
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_DALI_SupportedVersion", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device type.
        /// </summary>
        internal static string Devices_ArtNet_Properties_DeviceType
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_DeviceType", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DMX address.
        /// </summary>
        internal static string Devices_ArtNet_Properties_DmxAddress
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_DmxAddress", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DMX patch number.
        /// </summary>
        internal static string Devices_ArtNet_Properties_DmxPatchNumber
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_DmxPatchNumber", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to DMX universe.
        /// </summary>
        internal static string Devices_ArtNet_Properties_DmxUniverse
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_DmxUniverse", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware revision.
        /// </summary>
        internal static string Devices_ArtNet_Properties_FirmwareRevision
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_FirmwareRevision", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware version.
        /// </summary>
        internal static string Devices_ArtNet_Properties_FirmwareVersion
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_FirmwareVersion", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hardware version.
        /// </summary>
        internal static string Devices_ArtNet_Properties_HardwareVersion
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_HardwareVersion", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to 12NC.
        /// </summary>
        internal static string Devices_ArtNet_Properties_TwelveNumber
        {
            get { return ResourceManager.GetString("Devices_ArtNet_Properties_TwelveNumber", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not implemented.
        /// </summary>
        internal static string Devices_NotImplemented
        {
            get { return ResourceManager.GetString("Devices_NotImplemented", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Version not implemented.
        /// </summary>
        internal static string Devices_VersionNotImplemented
        {
            get { return ResourceManager.GetString("Devices_VersionNotImplemented", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Broadcast.
        /// </summary>
        internal static string Networks_Drivers_BroadCastAddress
        {
            get { return ResourceManager.GetString("Networks_Drivers_BroadCastAddress", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group .
        /// </summary>
        internal static string Networks_Drivers_GroupAddress
        {
            get { return ResourceManager.GetString("Networks_Drivers_GroupAddress", resourceCulture); }
        }
    }
}
