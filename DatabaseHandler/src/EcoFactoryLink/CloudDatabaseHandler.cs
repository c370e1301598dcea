using System.Collections.Generic;
using System.Data.SQLite;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// Keeps the data of one cloud (the environment) in the local database Database/MultiOne.db.
    /// </summary>
    public class CloudDatabaseHandler : ICloudDatabaseHandler
    {
        private readonly DatabaseEnvironment _environment;
        private readonly SqliteDatabase _database;

        /// <summary>
        /// On first start this makes the database from its script. FileNotFoundException when
        /// both the database and its script are missing.
        /// </summary>
        public CloudDatabaseHandler(DatabaseEnvironment environment)
        {
            _environment = environment;
            _database = new SqliteDatabase("MultiOne");
        }

        public void SaveLuminaireTypes(List<LuminaireType> luminaireTypes)
        {
            using (SQLiteConnection connection = _database.Open())
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            {
                using (var delete = new SQLiteCommand("DELETE FROM LUMINAIRE_TYPES WHERE DATABASE_ENVIRONMENT = @environment", connection, transaction))
                {
                    delete.Parameters.AddWithValue("@environment", _environment.ToString());
                    delete.ExecuteNonQuery();
                }

                using (var insert = new SQLiteCommand("INSERT INTO LUMINAIRE_TYPES (DATABASE_ENVIRONMENT, NAME, VERSION) VALUES (@environment, @name, @version)", connection, transaction))
                {
                    foreach (LuminaireType luminaireType in luminaireTypes)
                    {
                        insert.Parameters.Clear();
                        insert.Parameters.AddWithValue("@environment", _environment.ToString());
                        insert.Parameters.AddWithValue("@name", luminaireType.Name);
                        insert.Parameters.AddWithValue("@version", luminaireType.Version);
                        insert.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
        }
    }
}
