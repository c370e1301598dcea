using System.Data.SQLite;
using System.IO;

namespace DatabaseHandler
{
    /// <summary>
    /// One local SQLite database file, Database/NAME.db beside this assembly. On first use the
    /// file is made from the script Database/NAME.sql that ships with it.
    /// </summary>
    internal class SqliteDatabase
    {
        private readonly string _scriptPath;

        /// <summary>
        /// Throws FileNotFoundException when neither the database nor its script is there.
        /// </summary>
        internal SqliteDatabase(string name)
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(SqliteDatabase).Assembly.Location), "Database");
            FilePath = Path.Combine(folder, name + ".db");
            _scriptPath = Path.Combine(folder, name + ".sql");

            if (!File.Exists(FilePath))
            {
                Create();
            }
        }

        internal string FilePath { get; }

        /// <summary>
        /// Opens a connection to the existing file; SQLiteException when it cannot be opened.
        /// </summary>
        internal SQLiteConnection Open()
        {
            var connection = new SQLiteConnection($"Data Source={FilePath};FailIfMissing=True");
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Opens the database and reads its schema, so a missing, unreadable or foreign file
        /// fails here: FileNotFoundException for a missing file, SQLiteException otherwise.
        /// </summary>
        internal void Validate()
        {
            if (!File.Exists(FilePath))
            {
                throw new FileNotFoundException("Database file not found", FilePath);
            }

            using (SQLiteConnection connection = Open())
            using (var command = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master", connection))
            {
                command.ExecuteScalar();
            }
        }

        private void Create()
        {
            if (!File.Exists(_scriptPath))
            {
                throw new FileNotFoundException("Database file and its script not found", FilePath);
            }

            using (var connection = new SQLiteConnection($"Data Source={FilePath}"))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                using (var command = new SQLiteCommand(File.ReadAllText(_scriptPath), connection, transaction))
                {
                    command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
        }
    }
}
