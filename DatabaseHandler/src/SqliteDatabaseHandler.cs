using System.Data;
using System.Data.SQLite;

namespace DatabaseHandler
{
    public class SqliteDatabaseHandler : ISqliteDatabaseHandler
    {
        private const string CannotReadMessage = "Could not read the device database";

        private static readonly object InstanceLock = new object();
        private static SqliteDatabaseHandler _instance;

        private readonly SqliteDatabase _database;

        private SqliteDatabaseHandler()
        {
            _database = new SqliteDatabase("MultiOne");
        }

        /// <summary>
        /// The one handler, made on first use; on first start that also makes the database from
        /// its script. FileNotFoundException when both the database and its script are missing.
        /// </summary>
        public static SqliteDatabaseHandler Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    return _instance ?? (_instance = new SqliteDatabaseHandler());
                }
            }
        }

        public void ValidateDatabaseConnection()
        {
            _database.Validate();
        }

        public DataTable GetFeatureTypeByFeatures()
        {
            var table = new DataTable();
            using (SQLiteConnection connection = _database.Open())
            using (var adapter = new SQLiteDataAdapter("SELECT FEATURE_ID, FEATURE_VERSION, FEATURE_TYPE FROM FEATURES", connection))
            {
                adapter.Fill(table);
            }

            return table;
        }

        public string GetDeviceName(string twelveNc, string version)
        {
            try
            {
                using (SQLiteConnection connection = _database.Open())
                using (SQLiteCommand command = CreateDeviceCommand(connection, "SELECT NAME FROM DEVICES WHERE TWELVE_NC = @twelveNc AND VERSION = @version", twelveNc, version))
                {
                    return command.ExecuteScalar() as string;
                }
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException(CannotReadMessage, e);
            }
        }

        public DataTable GetDevices()
        {
            var table = new DataTable();
            try
            {
                using (SQLiteConnection connection = _database.Open())
                using (var adapter = new SQLiteDataAdapter("SELECT TWELVE_NC, VERSION, NAME FROM DEVICES ORDER BY NAME, VERSION", connection))
                {
                    adapter.Fill(table);
                }
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException(CannotReadMessage, e);
            }

            return table;
        }

        public DataTable GetDeviceFeatures(string twelveNc, string version)
        {
            var table = new DataTable();
            try
            {
                using (SQLiteConnection connection = _database.Open())
                using (SQLiteCommand command = CreateDeviceCommand(connection,
                    "SELECT FEATURE_ID, FEATURE_VERSION, FEATURE_ID_EXTENSION, SCRIPT_ID FROM DEVICE_FEATURES WHERE TWELVE_NC = @twelveNc AND VERSION = @version",
                    twelveNc, version))
                using (var adapter = new SQLiteDataAdapter(command))
                {
                    adapter.Fill(table);
                }
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException(CannotReadMessage, e);
            }

            return table;
        }

        private static SQLiteCommand CreateDeviceCommand(SQLiteConnection connection, string query, string twelveNc, string version)
        {
            var command = new SQLiteCommand(query, connection);
            command.Parameters.AddWithValue("@twelveNc", twelveNc);
            command.Parameters.AddWithValue("@version", version);
            return command;
        }
    }
}
