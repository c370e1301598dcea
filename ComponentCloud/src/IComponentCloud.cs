using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utility.EventArgs;

namespace ComponentCloud
{
    /// <summary>
    /// The interactions with Component Cloud that the program uses, served by the REST
    /// connection (<see cref="ComponentCloud"/>) or by the mock-up (<see cref="ComponentCloudMock"/>).
    /// </summary>
    public interface IComponentCloud
    {
        /// <summary>
        /// Fires when a version of the device database has finished downloading (success or failure).
        /// </summary>
        event EventHandler<ResultEventArgs> DownloadCompleted;

        /// <summary>
        /// Signs in with Component Cloud user credentials; on success the value is the
        /// authentication token.
        /// </summary>
        Task<KeyValuePair<bool, string>> SignIn(string username, string password);

        /// <summary>
        /// Signs out of the Component Cloud connection.
        /// </summary>
        bool SignOut();

        /// <summary>
        /// Converts data for storage when <paramref name="convert"/> is true, converts it back when false.
        /// </summary>
        string ConvertData(string data, bool convert);

        /// <summary>
        /// Downloads the fixture types; the outcome arrives through <see cref="DownloadCompleted"/>.
        /// </summary>
        void DownloadFixtureTypes();

        /// <summary>
        /// Checks the connection to the component cloud and returns if one already exists.
        /// </summary>
        Task<bool> CheckConnection();

        /// <summary>
        /// Sets the proxy the connection goes through.
        /// </summary>
        bool SetProxyPreference(bool enabled, string address, ushort? port);
    }
}
