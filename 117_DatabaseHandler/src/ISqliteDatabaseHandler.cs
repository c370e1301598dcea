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
    }
}
