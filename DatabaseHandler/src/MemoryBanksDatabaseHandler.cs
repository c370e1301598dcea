using System.Data.SQLite;

namespace DatabaseHandler
{
    public class MemoryBanksDatabaseHandler : IMemoryBanksDatabaseHandler
    {
        private const string CannotReadMessage = "Could not read the memory banks database";

        private static readonly object InstanceLock = new object();
        private static MemoryBanksDatabaseHandler _instance;

        private readonly SqliteDatabase _database;

        private MemoryBanksDatabaseHandler()
        {
            _database = new SqliteDatabase("MemoryBanks");
        }

        /// <summary>
        /// The one handler, made on first use; on first start that also makes the database from
        /// its script. FileNotFoundException when both the database and its script are missing.
        /// </summary>
        public static MemoryBanksDatabaseHandler Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    return _instance ?? (_instance = new MemoryBanksDatabaseHandler());
                }
            }
        }

        /// <summary>
        /// Opens the database and reads its schema: FileNotFoundException when the file is
        /// missing, SQLiteException when it cannot be opened or read.
        /// </summary>
        public void ValidateDatabaseConnection()
        {
            _database.Validate();
        }

        public bool CheckIfMemoryBankIsSupported(int memoryBank, int majorVersion, int minorVersion)
        {
            try
            {
                using (SQLiteConnection connection = _database.Open())
                using (SQLiteCommand command = CreateCommand(connection,
                    "SELECT COUNT(*) FROM MEMORY_BANK_PARAMETERS WHERE MEMORY_BANK_ID = @memoryBank AND MAJOR_VERSION = @majorVersion AND MINOR_VERSION = @minorVersion",
                    memoryBank, majorVersion, minorVersion))
                {
                    return (long)command.ExecuteScalar() > 0;
                }
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException(CannotReadMessage, e);
            }
        }

        public ParameterValues GetParameterValues(int memoryBank, int majorVersion, int minorVersion, string parameterName)
        {
            try
            {
                using (SQLiteConnection connection = _database.Open())
                using (SQLiteCommand command = CreateCommand(connection,
                    "SELECT BYTE_OFFSET, BYTES_TO_READ FROM MEMORY_BANK_PARAMETERS WHERE MEMORY_BANK_ID = @memoryBank AND MAJOR_VERSION = @majorVersion AND MINOR_VERSION = @minorVersion AND PARAMETER_NAME = @parameterName",
                    memoryBank, majorVersion, minorVersion))
                {
                    command.Parameters.AddWithValue("@parameterName", parameterName);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            return null;
                        }

                        return new ParameterValues
                        {
                            Offset = reader.GetInt32(0),
                            BytesToRead = reader.GetInt32(1)
                        };
                    }
                }
            }
            catch (SQLiteException e)
            {
                throw new DatabaseException(CannotReadMessage, e);
            }
        }

        private static SQLiteCommand CreateCommand(SQLiteConnection connection, string query, int memoryBank, int majorVersion, int minorVersion)
        {
            var command = new SQLiteCommand(query, connection);
            command.Parameters.AddWithValue("@memoryBank", memoryBank);
            command.Parameters.AddWithValue("@majorVersion", majorVersion);
            command.Parameters.AddWithValue("@minorVersion", minorVersion);
            return command;
        }

        /// <summary>
        /// Where a parameter sits in its memory bank.
        /// </summary>
        public class ParameterValues
        {
            public int Offset { get; set; }

            public int BytesToRead { get; set; }
        }
    }
}
