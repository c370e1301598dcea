using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Utility.EventArgs;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// Downloads the luminaire types of one cloud (the environment) from its REST API. The API
    /// location is the application setting named after the environment, <c>CppApiLocation</c> or
    /// <c>EcoFactoryLinkApiLocation</c>; a page is <c>GET API/luminaires?numberOfItems=N&amp;startIndex=S</c>,
    /// answered with a <see cref="LuminaireTypesCollection"/> in JSON. Each call works on a worker
    /// thread and answers through its event.
    /// </summary>
    public class LuminaireApiHandler : ILuminaireApiDownloadHandler
    {
        private const string API_LOCATION_SETTING = "ApiLocation";

        private readonly DatabaseEnvironment _environment;
        private string _apiLocation;
        private IWebProxy _proxy;

        public LuminaireApiHandler(DatabaseEnvironment environment)
        {
            _environment = environment;
        }

        public event EventHandler<ResultEventArgs> InitializeDone;

        public event EventHandler<LuminairesDownloadEventArgs> LuminairesDownloadDone;

        /// <summary>
        /// Reads the API location and asks the API for an empty page; false when the setting is
        /// missing or no HTTP(S) address, or the API does not answer.
        /// </summary>
        public void Initialize()
        {
            Task.Run(() =>
            {
                try
                {
                    _apiLocation = new Uri(ConfigurationManager.AppSettings[_environment + API_LOCATION_SETTING]).AbsoluteUri.TrimEnd('/');
                    using (Request(0, 0))
                    {
                    }
                }
                catch (Exception e)
                {
                    InitializeDone?.Invoke(this, new ResultEventArgs(false, e.Message, e));
                    return;
                }

                InitializeDone?.Invoke(this, new ResultEventArgs(true));
            });
        }

        public void DownloadLuminairesData(uint numberOfItems, uint chunkSize, uint startIndex)
        {
            Task.Run(() =>
            {
                try
                {
                    using (WebResponse response = Request(numberOfItems, startIndex))
                    using (Stream stream = response.GetResponseStream())
                    {
                        var buffer = new byte[chunkSize];
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            LuminairesDownloadDone?.Invoke(this, new LuminairesDownloadEventArgs(true, null, null, buffer.Take(read).ToArray(), false));
                        }
                    }
                }
                catch (Exception e)
                {
                    LuminairesDownloadDone?.Invoke(this, new LuminairesDownloadEventArgs(false, e.Message, e, null, false));
                    return;
                }

                LuminairesDownloadDone?.Invoke(this, new LuminairesDownloadEventArgs(true, null, null, new byte[0], true));
            });
        }

        public void SetProxyPreference(bool enabled, string address, ushort? port)
        {
            _proxy = enabled ? new WebProxy(address, port.Value) : null;
        }

        /// <summary>
        /// Sends the GET of a page; WebException when the API answers with an error or not at all,
        /// InvalidCastException when the API location is no HTTP(S) address.
        /// </summary>
        private WebResponse Request(uint numberOfItems, uint startIndex)
        {
            var request = (HttpWebRequest)WebRequest.Create($"{_apiLocation}/luminaires?numberOfItems={numberOfItems}&startIndex={startIndex}");
            request.Proxy = _proxy;
            return request.GetResponse();
        }
    }
}
