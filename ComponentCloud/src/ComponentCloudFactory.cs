using System.Linq;
using ConversionWrapper;
using DatabaseHandler.EcoFactoryLink;
using Logging;

namespace ComponentCloud
{
    /// <summary>
    /// Static factory class used to construct the appropriate form of 
    /// <see cref="IComponentCloud"/> implemented thus far.
    /// </summary>
    public static class ComponentCloudFactory
    {
        /// <summary>
        /// Constructs the specific <see cref="IComponentCloud"/> object based on the 
        /// parameters that are provided. If <paramref name="debug"/> is true a "fake"
        /// interaction with the component cloud is returned. If <paramref name="debug"/>
        /// is false the real component cloud connection is returned.
        /// </summary>
        /// <param name="logger">A logging object.</param>
        /// <param name="cloudDatabaseHandler">A handler for the local database. Necessary to 
        /// keep only the latest downloaded device data.</param>
        /// <param name="username">Component Cloud username.</param>
        /// <param name="password">Component Cloud password.</param>
        /// <param name="authToken">Authentication token received from a previous existing connection.
        /// Pass this parameter to maintain a "stateful" connection throughout the startup and configuration
        /// process. This AuthToken WILL EXPIRE unless used at least once every 30 minutes.</param>
        /// <param name="customApiLocation">If using a custom Component Cloud API, this is the 
        /// location of said API, e.g. https://127.0.0.1:2000/api. If not using a custom API, this
        /// parameter can just be left as null.</param>
        /// <param name="debug">If true, any connection to Component Cloud will be "faked" and instead
        /// the underlying MockComponentCloud object handles any interactions with Component Cloud.
        /// If false a REST connection to the component cloud is established.</param>
        /// <returns>An object implementing <see cref="IComponentCloud"/> which can be used to handle
        /// all messages with Component Cloud.</returns>
        public static IComponentCloud CreateComponentCloud(ILogging logger,
                                                           ICloudDatabaseHandler cloudDatabaseHandler,
                                                           string username,
                                                           string password,
                                                           string authToken,
                                                           string customApiLocation,
                                                           bool debug = false)
        {
            // With debug set, every other argument is ignored, so credentials, token and custom
            // API location have no effect on the returned object.
            if (debug)
            {
                // A new mock is built on each call; it holds no connection state and needs neither
                // logger nor database handler.
                return new ComponentCloudMock();
            }
            else
            {
                // All arguments are passed through unchanged, including a null customApiLocation
                // or authToken; this factory does no validation of them.
                return new ComponentCloud(logger,
                                          cloudDatabaseHandler,
                                          username,
                                          password,
                                          authToken,
                                          customApiLocation);
            }
        }
    }
}
