using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using ConversionWrapper;
using DatabaseHandler.EcoFactoryLink;
using Logging;
using Utility;
using Utility.EventArgs;

namespace ComponentCloud
{
    /// <summary>
    /// REST connection to Component Cloud. The API location is the custom location given, or else
    /// the application setting <c>ComponentCloudApiLocation</c>.
    /// </summary>
    public class ComponentCloud : IComponentCloud
    {
        private const string API_LOCATION_SETTING = "ComponentCloudApiLocation";
        private const int FIXTURE_TYPES_PAGE_SIZE = 1000;

        private readonly ILogging _logger;
        private readonly ICloudDatabaseHandler _cloudDatabaseHandler;
        private readonly string _apiLocation;
        private string _username;
        private string _password;
        private string _authToken;
        private IWebProxy _proxy;

        /// <summary>
        /// Fires when a version of the device database has finished downloading (success or failure).
        /// </summary>
        public event EventHandler<ResultEventArgs> DownloadCompleted;

        /// <summary>
        /// The password and token arrive as the preferences store them, converted by
        /// <see cref="ConvertData"/>. An API location that is no HTTP(S) address throws
        /// <see cref="UriFormatException"/>.
        /// </summary>
        public ComponentCloud(ILogging logger, ICloudDatabaseHandler cloudDatabaseHandler, string username,
                              string password, string authToken, string customApiLocation)
        {
            _logger = logger;
            _cloudDatabaseHandler = cloudDatabaseHandler;
            _username = username;
            _password = string.IsNullOrEmpty(password) ? password : ConvertData(password, false);
            _authToken = string.IsNullOrEmpty(authToken) ? authToken : ConvertData(authToken, false);
            var apiLocation = new Uri(customApiLocation ?? ConfigurationManager.AppSettings[API_LOCATION_SETTING]);
            if (apiLocation.Scheme != Uri.UriSchemeHttp && apiLocation.Scheme != Uri.UriSchemeHttps)
            {
                throw new UriFormatException("The Component Cloud API location is no HTTP(S) address: " + apiLocation);
            }

            _apiLocation = apiLocation.AbsoluteUri.TrimEnd('/');
        }

        /// <summary>
        /// Signs in with the given credentials; on success the value is the new authentication
        /// token, otherwise the reason of the failure.
        /// </summary>
        public Task<KeyValuePair<bool, string>> SignIn(string username, string password)
        {
            return Task.Run(() =>
            {
                try
                {
                    _authToken = Send("signin", Json.Serialize(new Credentials { Username = username, Password = password }), false);
                    _username = username;
                    _password = password;
                    return new KeyValuePair<bool, string>(true, _authToken);
                }
                catch (WebException e)
                {
                    _logger?.Error("Component Cloud sign-in failed.", e);
                    return new KeyValuePair<bool, string>(false, e.Message);
                }
            });
        }

        /// <summary>
        /// Signs out of the connection; the token and credentials are no longer used afterwards.
        /// </summary>
        public bool SignOut()
        {
            try
            {
                Send("signout", string.Empty, false);
                _authToken = null;
                _username = null;
                _password = null;
                return true;
            }
            catch (WebException e)
            {
                _logger?.Error("Component Cloud sign-out failed.", e);
                return false;
            }
        }

        public string ConvertData(string data, bool convert)
        {
            return ConversionDllWrapper.Convert(data, convert);
        }

        /// <summary>
        /// Checks the connection to the component cloud and returns if one already exists.
        /// </summary>
        public Task<bool> CheckConnection()
        {
            return Task.Run(() =>
            {
                try
                {
                    Send("session", null, true);
                    return true;
                }
                catch (WebException e)
                {
                    _logger?.Error("Component Cloud connection check failed.", e);
                    return false;
                }
            });
        }

        /// <summary>
        /// Downloads the fixture types page by page, keeps them in the local database and reports
        /// through <see cref="DownloadCompleted"/>; on success the message is the token in use,
        /// converted for storage, as a download may have renewed it.
        /// </summary>
        public void DownloadFixtureTypes()
        {
            Task.Run(() =>
            {
                try
                {
                    var fixtureTypes = new List<LuminaireType>();
                    LuminaireTypesCollection page;
                    uint startIndex = 0;
                    do
                    {
                        page = Json.Deserialize<LuminaireTypesCollection>(
                            Send("luminaires?numberOfItems=" + FIXTURE_TYPES_PAGE_SIZE + "&startIndex=" + startIndex, null, true));
                        fixtureTypes.AddRange(page.LuminaireTypes);
                        startIndex = page.LastItemIndex;
                    }
                    while (page.TotalItems > page.LuminaireTypes.Count);

                    _cloudDatabaseHandler.SaveLuminaireTypes(fixtureTypes);
                    DownloadCompleted?.Invoke(this, new ResultEventArgs(true, string.IsNullOrEmpty(_authToken) ? _authToken : ConvertData(_authToken, true)));
                }
                catch (WebException e)
                {
                    _logger?.Error("Component Cloud fixture types download failed.", e);
                    DownloadCompleted?.Invoke(this, new ResultEventArgs(false, e.Message, e));
                }
            });
        }

        public bool SetProxyPreference(bool enabled, string address, ushort? port)
        {
            if (enabled && (string.IsNullOrEmpty(address) || port == null))
            {
                return false;
            }

            try
            {
                _proxy = enabled ? new WebProxy(address, port.Value) : null;
                return true;
            }
            catch (UriFormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a request to the API (a GET when <paramref name="body"/> is null, else a POST) and
        /// returns the answer. An expired token is renewed once by signing in again with the
        /// credentials held, when <paramref name="renewToken"/> is set.
        /// </summary>
        private string Send(string resource, string body, bool renewToken)
        {
            try
            {
                using (var client = new WebClient { Proxy = _proxy, Encoding = Encoding.UTF8 })
                {
                    if (!string.IsNullOrEmpty(_authToken))
                    {
                        client.Headers[HttpRequestHeader.Authorization] = "Bearer " + _authToken;
                    }

                    string address = _apiLocation + "/" + resource;
                    if (body == null)
                    {
                        return client.DownloadString(address);
                    }

                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    return client.UploadString(address, body);
                }
            }
            catch (WebException e) when (renewToken && !string.IsNullOrEmpty(_username) && !string.IsNullOrEmpty(_password)
                                         && (e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
            {
                _authToken = Send("signin", Json.Serialize(new Credentials { Username = _username, Password = _password }), false);
                return Send(resource, body, false);
            }
        }

        [DataContract]
        private class Credentials
        {
            [DataMember]
            public string Username { get; set; }

            [DataMember]
            public string Password { get; set; }
        }
    }
}
