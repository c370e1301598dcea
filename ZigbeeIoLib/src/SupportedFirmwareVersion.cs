/*
 * Gives the firmware version range the library accepts: it begins at the fixed 4.1.3 and ends at
 * the library assembly's own version cut to Major.Minor.Build, so an assembly version A.B.C.D
 * yields A.B.C.
 */
using System;
using System.Reflection;

namespace ZigbeeIoLib
{
    internal class SupportedFirmwareVersion
    {
        private const string SUPPORTED_FIRMWARE_VERSION_RANGE_BEGIN = "4.1.3";

        public static Version SupportedFirmwareVersionRangeBegin
        {
            get { return new Version(SUPPORTED_FIRMWARE_VERSION_RANGE_BEGIN); }
        }

        public static Version SupportedFirmareVersionRangeEnd
        {
            get 
            { 
                Version libVersion = Assembly.GetExecutingAssembly().GetName().Version;
                return new Version(libVersion.Major, libVersion.Minor, libVersion.Build);
            }
        }
    }
}
