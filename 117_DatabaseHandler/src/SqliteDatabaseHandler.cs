using System.Data;
using System.Data.SQLite;

namespace DatabaseHandler
{
    public class SqliteDatabaseHandler : ISqliteDatabaseHandler
    {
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
    }
}
