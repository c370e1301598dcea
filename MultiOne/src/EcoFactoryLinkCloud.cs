/*
 * Sets up and drives the factory data download from one of two cloud backends, chosen by the
 * database setting given at construction. Initialisation builds the database handler and the
 * backend client only when the FactoryLink feature is allowed, and proxy settings and downloads
 * are ignored until it succeeds. A download subscribes to the backend's completion event. The
 * completion handler unsubscribes and clears the in-progress flag, so one download runs at a time
 * and one handler stays attached.
 */
using CloudDatabase = MultiOne.Privileges.CloudDatabase;

namespace MultiOne
{
    using System;
    using ComponentCloud;
    using Cpp;
    using DatabaseHandler.EcoFactoryLink;
    using global::MultiOne.Privileges;
    using MultiOne;
    using Utility;
    using Utility.EventArgs;

    internal class EcoFactoryLinkCloud
    {
        private readonly Logging.ILogging _logger;
        private readonly CloudDatabase _database;
        private readonly PreferencesManager _preferences;

        private bool _downloadInProgress;
        /// <summary>
        /// Set only after a backend client was created, so SetProxySettings and
        /// DownloadFactoryLinkData never reach a client that was never built.
        /// </summary>
        private bool _initCompleted;

        public EcoFactoryLinkCloud(Logging.ILogging logger, CloudDatabase database, PreferencesManager preferences)
        {
            _logger = logger;
            _database = database;
            _preferences = preferences;
            _initCompleted = false;
        }

        public ICloudDatabaseHandler CloudDatabaseHandler { get; private set; }
        [Obsolete]
        public global::Cpp.Cpp Cpp { get; private set; }
        public IComponentCloud ComponentCloud { get; private set; }

        internal bool InitEcoFactoryLinkCloud(PrivilegesController privilegesController)
        {
            if (privilegesController.Privileges.ShowAllowedOnFeature(PrivilegesWrapper.Feature.FactoryLink))
            {
                #pragma warning disable CS0618 // Type or member is obsolete
                if (_database == CloudDatabase.ComponentCloud)
                {
                    CloudDatabaseHandler = new CloudDatabaseHandler(GetDatabase());

                    try
                    {
                        // The stored user name, password and token from the preferences are passed
                        // to the component cloud client.
                        ComponentCloud = ComponentCloudFactory.CreateComponentCloud(_logger, CloudDatabaseHandler, _preferences.Preferences.EcoUserName, _preferences.Preferences.EcoPassword, _preferences.Preferences.EcoToken, null);
                    }
                    catch (UriFormatException) 
                    {
                        // A malformed address during client setup counts as a failed
                        // initialisation. The handler created above stays set, but _initCompleted
                        // remains false.
                        return false;
                    }
                }
                else
                {
                    // Any database value other than ComponentCloud takes this path.
                    CloudDatabaseHandler = new CloudDatabaseHandler(GetDatabase());
                    Cpp = new global::Cpp.Cpp(new LuminaireApiHandler(GetDatabase()), CloudDatabaseHandler, _logger);
                }

                _initCompleted = true;

                return true;
            }

            return false;
        }
        internal void SetProxySettings(bool enabled, string address, ushort? port)
        {
            if (!_initCompleted)
            {
                return;
            }

            if (_database == CloudDatabase.ComponentCloud)
            {
                ComponentCloud.SetProxyPreference(enabled, address, port);
            }
            else
            {
                Cpp.SetProxyPreference(enabled, address, port);
            }

        }

        /// <summary>
        /// Starts downloading the factory data from the backend chosen at start; does nothing
        /// without the FactoryLink privilege, before initialisation or while a download runs.
        /// </summary>
        internal void DownloadFactoryLinkData(PrivilegesController privilegesController)
        {
            if (!_initCompleted || _downloadInProgress ||
                !privilegesController.Privileges.ShowAllowedOnFeature(PrivilegesWrapper.Feature.FactoryLink))
            {
                return;
            }

            // Set before the backend call, so a second request made while this one runs returns
            // early.
            _downloadInProgress = true;
            if (_database == CloudDatabase.ComponentCloud)
            {
                ComponentCloud.DownloadCompleted += ComponentCloudOnDownloadCompleted;
                ComponentCloud.DownloadFixtureTypes();
            }
            else
            {
                Cpp.DownloadCompleted += CppOnDownloadCompleted;
                Cpp.DownloadLuminairesData();
            }
        }

        private void ComponentCloudOnDownloadCompleted(object sender, ResultEventArgs resultEventArgs)
        {
            // After a successful component cloud download, a non-empty message is taken as the new
            // token and saved, so the next client setup reads it from the preferences.
            if (resultEventArgs.Result && !string.IsNullOrEmpty(resultEventArgs.Message))
            {
                _preferences.Preferences.EcoToken = resultEventArgs.Message;
                _preferences.SavePreferences();
            }

            // Pairs with the subscribe in DownloadFactoryLinkData, so repeated downloads don't
            // stack handlers.
            ComponentCloud.DownloadCompleted -= ComponentCloudOnDownloadCompleted;
            _downloadInProgress = false;
        }
        private void CppOnDownloadCompleted(object sender, EventArgs resultEventArgs)
        {
            Cpp.DownloadCompleted -= CppOnDownloadCompleted;
            _downloadInProgress = false;
        }

        private DatabaseEnvironment GetDatabase()
        {
            // Only the Cpp setting maps to the Cpp environment; every other value, including
            // ComponentCloud, maps to EcoFactoryLink.
            if (_database == CloudDatabase.Cpp)
            {
                #pragma warning restore CS0618 // Type or member is obsolete
                return DatabaseEnvironment.Cpp;
            }
            else
            {
                return DatabaseEnvironment.EcoFactoryLink;
            }
        }
    }
}
