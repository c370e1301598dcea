using DatabaseHandler.EcoFactoryLink;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ConversionWrapper;
using Utility.EventArgs;

namespace ComponentCloud
{
    /// <summary>
    /// Mock-up for when a connection to the actual Component Cloud is not necessary (e.g. there's no Internet).
    /// </summary>
    public class ComponentCloudMock : IComponentCloud
    {
        #region Events
        /// <summary>
        /// Fires when a version of the device database has finished
        /// downloading (success or failure).
        /// </summary>
        public event EventHandler<ResultEventArgs> DownloadCompleted;

        /// <summary>
        /// Fires when an upload to Component Cloud finishes (successfully or unsuccessfully).
        /// </summary>
        public event EventHandler<ResultEventArgs> UploadCompleted;
        #endregion

        #region Public Functions
        /// <summary>
        /// Attempts to sign into Component Cloud with the provided Component Cloud user credentials. 
        /// <para/>This function just returns true and doesn't do anything else.
        /// </summary>
        /// <param name="username">Component Cloud username for this Eco-Factory Facility user.</param>
        /// <param name="password">Component cloud password for this Eco-Factory Facility user.</param>
        /// <returns>True if the sign-in was successful otherwise false.</returns>
        public Task<KeyValuePair<bool, string>> SignIn(string username, string password)
        {
            // Wrapped in a Task so callers can await the mock exactly as they await the real
            // sign-in; the credentials are never inspected, so any input, including null, reports
            // success.
            return Task.Run(() =>
            {
                return new KeyValuePair<bool, string>(true, "Component Cloud REST interface has been disabled due to debug mode.");
            });
        }

        /// <summary>
        /// Signs out of component cloud connection when/if downloads and
        /// transactions with Component Cloud are finished.
        /// </summary>
        public bool SignOut()
        {
            // Always succeeds, whether or not SignIn was ever called.
            return true;
        }

        /// <summary>
        /// Unlike the other members, this does real work through the conversion wrapper even in
        /// debug mode, so it behaves as it would against the live connection.
        /// </summary>
        public string ConvertData(string data, bool convert)
        {
            return ConversionDllWrapper.Convert(data, convert);
        }

        /// <summary>
        /// Downloads fixture data from component cloud. 
        /// <para/>Only raises an event specifying the download has ended.
        /// </summary>
        public void DownloadFixtureTypes()
        {
            // Raised synchronously on the caller's thread before this method returns, so handlers
            // must be attached beforehand; with no subscribers nothing happens.
            DownloadCompleted?.Invoke(this, new ResultEventArgs(true));
        }

        /// <summary>
        /// Stages a fixture driver combination for upload (does nothing) but
        /// raises the uploaded event.
        /// </summary>
        /// <param name="fixturePayload">The JSON fixture payload.</param>
        public void UploadFixtureDriverCombinations(DevicePayload devicePayload, FixturePayload fixturePayload)
        {
            // Both payloads are ignored, null included; success is reported synchronously on the
            // calling thread.
            UploadCompleted?.Invoke(this, new ResultEventArgs(true));
        }

        /// <summary>
        /// Checks the connection to the component cloud and returns if one already exists.
        /// </summary>
        /// <returns>True if a connection already exists otherwise false.</returns>
        public Task<bool> CheckConnection()
        {
            // Always reports a live connection, so code gated on connectivity proceeds without
            // internet access.
            return Task.Run(() => 
            {
                return true;
            });
        }

        /// <summary>
        /// Proxy settings are not supported by the mock-up.
        /// </summary>
        public bool SetProxyPreference(bool enabled, string address, ushort? port)
        {
            // Callers that may receive the mock must handle this exception rather than expect a
            // false return.
            throw new NotSupportedException();
        }
        #endregion
    }
}
