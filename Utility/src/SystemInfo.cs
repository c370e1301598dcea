using System;
using System.Globalization;
using System.Security.Principal;

namespace Utility
{
    /// <summary>
    /// Facts about the machine and user the program runs on, for the About box and crash logs.
    /// </summary>
    public static class SystemInfo
    {
        public static string OperatingSystemName
        {
            get { return Environment.OSVersion.VersionString; }
        }

        public static string ComputerName
        {
            get { return Environment.MachineName; }
        }

        public static bool RunningAsAdministrator
        {
            get
            {
                using (var identity = WindowsIdentity.GetCurrent())
                {
                    return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
                }
            }
        }

        public static string CultureInfoSummary
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "Culture: {0}, UI culture: {1}",
                    CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name);
            }
        }

        /// <summary>
        /// All of the above, one fact a line.
        /// </summary>
        public static string FullSystemInfo
        {
            get
            {
                return string.Join(Environment.NewLine,
                    "Operating system: " + OperatingSystemName,
                    "Computer name: " + ComputerName,
                    "Running as administrator: " + RunningAsAdministrator,
                    CultureInfoSummary);
            }
        }
    }
}
