using System.IO;
using Utility;

namespace MultiOne.FirmwareUpdate
{
    /// <summary>
    /// Finds firmware files on disk; every method returns an empty string when nothing fits.
    /// </summary>
    internal static class FirmwareUpdateUtility
    {
        /// <summary>
        /// The full path of the file in the application folder, if it exists there.
        /// </summary>
        internal static string GetSpecificFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }

            string path = Path.Combine(Path.GetDirectoryName(AssemblyInfo.GetAssemblyLocation()), fileName);
            return File.Exists(path) ? path : string.Empty;
        }

        /// <summary>
        /// The one file with the given extension in the folder; none or more than one gives empty.
        /// </summary>
        internal static string GetSingleFileFromLocation(string location, string extension)
        {
            if (!Directory.Exists(location))
            {
                return string.Empty;
            }

            string[] files = Directory.GetFiles(location, "*" + extension);
            return files.Length == 1 ? files[0] : string.Empty;
        }
    }
}
