namespace Utility
{
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Helper functions for OS process handling.
    /// </summary>
    public static class Process
    {
        /// <summary>
        /// StartProcess at <paramref name="path"/>.
        /// </summary>
        /// <param name="path">Absolute path of application.</param>
        public static void StartProcess(string path)
        {
            // A missing file gives FileNotFoundException with the path, rather than letting
            // Process.Start fail.
            if (File.Exists(path))
            {
                System.Diagnostics.Process.Start(path);
            }
            else
            {
                throw new FileNotFoundException("File does not exist.", path);
            }
        }

        /// <summary>
        /// Get the location of file in %AppData%/DebugLog.txt.
        /// </summary>
        /// <returns>Absolute path if successful; Empty string if failed.</returns>
        public static string GetDebugLocation()
        {
            string path = string.Empty;
            const string fileName = "DebugLog.txt";
            // GetEntryAssembly returns null when called from unmanaged code, and this line would
            // then throw.
            var asmCustAttrs = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            string appName = asmCustAttrs.Length > 0 ? ((AssemblyTitleAttribute)asmCustAttrs[0]).Title : string.Empty;
            if (appName.Length > 0)
            {
                // A path is built only when there is exactly one title attribute and it is
                // non-empty; otherwise the empty string is returned.
                if (asmCustAttrs.Length == 1)
                {
                    path = System.Environment.GetFolderPath(
                        System.Environment.SpecialFolder.ApplicationData);
                    // Example: title "MyTool" gives ApplicationData\MyTool\DebugLog.txt. The
                    // folder is not created here.
                    path = Path.Combine(Path.Combine(path, appName), fileName);
                }
            }

            return path;
        }
    }
}
