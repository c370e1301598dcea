using System.Data.SQLite;
using DeviceLayerInterface;
using Utility;

namespace DatabaseHandler
{
    /// <summary>
    /// Stores a device as a virtual device: its identity in DEVICES and its features, with the id
    /// of the script that handles each, in DEVICE_FEATURES, so it loads like a known device.
    /// </summary>
    public class VirtualDeviceCreator
    {
        /// <summary>
        /// Returns the row id of the new DEVICES row, or -1 when the device could not be stored,
        /// for example because a device with the same 12NC and version is already there.
        /// </summary>
        public long CreateDevice(IDevice device)
        {
            try
            {
                using (SQLiteConnection connection = new SqliteDatabase("MultiOne").Open())
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    long id;
                    using (var command = new SQLiteCommand(
                        "INSERT INTO DEVICES (TWELVE_NC, VERSION, NAME) VALUES (@twelveNc, @version, @name); SELECT last_insert_rowid();",
                        connection, transaction))
                    {
                        command.Parameters.AddWithValue("@twelveNc", device.TwelveNC);
                        command.Parameters.AddWithValue("@version", device.Version);
                        command.Parameters.AddWithValue("@name", device.DisplayName);
                        id = (long)command.ExecuteScalar();
                    }

                    foreach (IFeatureSettings feature in device.Features)
                    {
                        using (var command = new SQLiteCommand(
                            "INSERT INTO DEVICE_FEATURES (TWELVE_NC, VERSION, FEATURE_ID, FEATURE_VERSION, FEATURE_ID_EXTENSION, SCRIPT_ID) VALUES (@twelveNc, @version, @featureId, @featureVersion, @featureIdExtension, @scriptId)",
                            connection, transaction))
                        {
                            command.Parameters.AddWithValue("@twelveNc", device.TwelveNC);
                            command.Parameters.AddWithValue("@version", device.Version);
                            command.Parameters.AddWithValue("@featureId", feature.FeatureId);
                            command.Parameters.AddWithValue("@featureVersion", feature.FeatureVersion);
                            command.Parameters.AddWithValue("@featureIdExtension", feature.FeatureIdExtension);
                            command.Parameters.AddWithValue("@scriptId", device.GetFeatureScriptId(feature.FeatureId, feature.FeatureIdExtension));
                            command.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                    return id;
                }
            }
            catch (SQLiteException)
            {
                return -1;
            }
        }
    }
}
