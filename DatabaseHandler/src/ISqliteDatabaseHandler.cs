using System.Data;

namespace DatabaseHandler
{
    /// <summary>
    /// The program's local database (Database/MultiOne.db).
    /// </summary>
    public interface ISqliteDatabaseHandler
    {
        /// <summary>
        /// Opens the database and reads its schema: FileNotFoundException when the file is
        /// missing, SQLiteException when it cannot be opened or read.
        /// </summary>
        void ValidateDatabaseConnection();

        /// <summary>
        /// Every feature version with its type: columns FEATURE_ID (string), FEATURE_VERSION
        /// (int) and FEATURE_TYPE (string). SQLiteException when the database cannot be read.
        /// </summary>
        DataTable GetFeatureTypeByFeatures();

        /// <summary>
        /// The name of the device with this 12NC and version, or null when the database does not
        /// know it. DatabaseException when the database cannot be opened or read.
        /// </summary>
        string GetDeviceName(string twelveNc, string version);

        /// <summary>
        /// Every device the database knows, by name and version: columns TWELVE_NC, VERSION and
        /// NAME (strings). DatabaseException when the database cannot be opened or read.
        /// </summary>
        DataTable GetDevices();

        /// <summary>
        /// The features of the device with this 12NC and version: columns FEATURE_ID (string),
        /// FEATURE_VERSION (int), FEATURE_ID_EXTENSION (int or DBNull) and SCRIPT_ID (string or
        /// DBNull). DatabaseException when the database cannot be opened or read.
        /// </summary>
        DataTable GetDeviceFeatures(string twelveNc, string version);
    }
}
