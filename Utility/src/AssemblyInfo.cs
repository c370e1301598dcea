using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    /// <summary>
    /// Facts about the running program, read from the attributes of its entry assembly.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>
        /// Metadata key of a time-limited build; its value is the last day of the trial
        /// (yyyy-MM-dd). Builds without it are not time-limited.
        /// </summary>
        private const string TimeBombKey = "TimeBomb";

        /// <summary>
        /// Metadata key telling whether the build shows its user software key ("true").
        /// </summary>
        private const string UserSoftwareKeyKey = "UserSoftwareKey";

        private static Assembly EntryAssembly
        {
            get { return Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly(); }
        }

        public static string GetApplicationTitle()
        {
            var title = EntryAssembly.GetCustomAttribute<AssemblyTitleAttribute>();
            return string.IsNullOrEmpty(title?.Title) ? EntryAssembly.GetName().Name : title.Title;
        }

        public static string GetProductName()
        {
            var product = EntryAssembly.GetCustomAttribute<AssemblyProductAttribute>();
            return string.IsNullOrEmpty(product?.Product) ? GetApplicationTitle() : product.Product;
        }

        public static string GetApplicationVersionFull()
        {
            return EntryAssembly.GetName().Version.ToString();
        }

        public static SimpleVersion GetApplicationVersionSimple()
        {
            var version = EntryAssembly.GetName().Version;
            return new SimpleVersion(version.Major, version.Minor, version.Build, version.Revision);
        }

        public static string GetAssemblyLocation()
        {
            return EntryAssembly.Location;
        }

        /// <summary>
        /// The program's folder under the user's application data; it is created when missing.
        /// </summary>
        public static string GetApplicationDataPath()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), GetProductName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A subfolder of the application data folder that belongs to this installation only:
        /// its name is a hash of the program's location, so two installations keep apart.
        /// </summary>
        public static string GetApplicationDataPathWithApplicationSpecificHash()
        {
            string hash;
            using (var sha = SHA256.Create())
            {
                var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(GetAssemblyLocation().ToUpperInvariant()));
                hash = string.Concat(bytes.Take(8).Select(b => b.ToString("X2", CultureInfo.InvariantCulture)));
            }

            var path = Path.Combine(GetApplicationDataPath(), hash);
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool GetUserSoftwareKey()
        {
            return string.Equals(GetMetadata(UserSoftwareKeyKey), "true", StringComparison.OrdinalIgnoreCase);
        }

        public static bool GetTimeBomb()
        {
            return GetMetadata(TimeBombKey) != null;
        }

        /// <summary>
        /// The last day of the trial; only meaningful when GetTimeBomb is true.
        /// </summary>
        public static DateTime EndOfTrialPeriod()
        {
            return DateTime.ParseExact(GetMetadata(TimeBombKey), "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static bool WithinTrialPeriod()
        {
            return DateTime.Today <= EndOfTrialPeriod();
        }

        private static string GetMetadata(string key)
        {
            return EntryAssembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                .Where(a => a.Key == key)
                .Select(a => a.Value)
                .FirstOrDefault();
        }
    }
}
