namespace Cpp
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using DatabaseHandler.EcoFactoryLink;
    using Logging;
    using Utility.EventArgs;

    [Obsolete]
    public class Cpp
    {
        #region Constants

        private const uint NUMBER_OF_ITEMS = 1000;
        private const uint CHUNK_SIZE = 1024;

        #endregion Constants

        #region Attributes

        private readonly ILogging _logger;
        private readonly ICloudDatabaseHandler _cloudDatabaseHandler;
        private readonly ILuminaireApiDownloadHandler _luminaireApiDownloadHandler;
        private readonly List<LuminaireType> _luminaireTypes = new List<LuminaireType>();
        private List<byte> _luminaireTypesSubset = new List<byte>();

        #endregion

        #region Constructor

        public Cpp(ILuminaireApiDownloadHandler luminaireApiDownloadHandler, ICloudDatabaseHandler cloudDatabaseHandler,
            ILogging logger)
        {
            _cloudDatabaseHandler = cloudDatabaseHandler;
            _luminaireApiDownloadHandler = luminaireApiDownloadHandler;
            _logger = logger;
        }

        #endregion

        #region Events

        /// <summary>
        /// Check connection task done.
        /// </summary>
        public event EventHandler<ResultEventArgs> CheckConnectionDone;

        /// <summary>
        /// Download from API completed.
        /// </summary>
        public event EventHandler<ResultEventArgs> DownloadCompleted;

        #endregion Events

        #region Methods

        public void DownloadLuminairesData()
        {
            // Both events are routed to different OnApiResponseReceived overloads, chosen by their
            // event-args type.
            _luminaireApiDownloadHandler.InitializeDone -= OnApiResponseReceived;
            _luminaireApiDownloadHandler.LuminairesDownloadDone -= OnApiResponseReceived;
            _luminaireApiDownloadHandler.InitializeDone += OnApiResponseReceived;
            _luminaireApiDownloadHandler.LuminairesDownloadDone += OnApiResponseReceived;
            _luminaireApiDownloadHandler.Initialize();
        }

        public void CheckConnection()
        {
            _luminaireApiDownloadHandler.InitializeDone += OnCheckConnectionDone;
            _luminaireApiDownloadHandler.Initialize();
        }

        /// <summary>
        /// Let the user know if has proxy and the proxy settings.
        /// </summary>
        /// <param name="enabled">If <code>TRUE</code>, proxy exist.</param>
        /// <param name="address">Proxy address.</param>
        /// <param name="port">Proxy port.</param>
        public void SetProxyPreference(bool enabled, string address, ushort? port)
        {
            _luminaireApiDownloadHandler.SetProxyPreference(enabled, address, port);
        }

        #endregion Methods

        #region Util Methods

        internal void OnApiResponseReceived(object sender, LuminairesDownloadEventArgs e)
        {
            if (e.Success)
            {
                OnApiResponseReceived(e);
            }
            else
            {
                OnApiResponseReceived(e.Message, e.Exception);
            }
        }

        /// <summary>
        /// Receives the result of the API initialization and starts the download.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApiResponseReceived(object sender, ResultEventArgs e)
        {
            // The handler is unsubscribed so that a later Initialize, such as from
            // CheckConnection, does not restart the download. LuminairesDownloadDone stays
            // subscribed so it can receive every chunk.
            _luminaireApiDownloadHandler.InitializeDone -= OnApiResponseReceived;
            if (e.Result)
            {
                _luminaireTypesSubset = new List<byte>();
                _luminaireTypes.Clear();
                // The first page starts at index 0. Later pages continue from the index returned
                // by the previous page.
                _luminaireApiDownloadHandler.DownloadLuminairesData(NUMBER_OF_ITEMS, CHUNK_SIZE, 0);
                return;
            }

            OnApiResponseReceived(e.Message, e.Exception);
            DownloadCompleted?.Invoke(this, new ResultEventArgs(false, null, null));
        }

        /// <summary>
        /// Receives the result of the connection check.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCheckConnectionDone(object sender, ResultEventArgs e)
        {
            // This is a one-shot handler, so each CheckConnection call raises CheckConnectionDone
            // once.
            _luminaireApiDownloadHandler.InitializeDone -= OnCheckConnectionDone;
            CheckConnectionDone?.Invoke(this, e);
        }

        /// <summary>
        /// This method receives and saves the data received from the API.
        /// </summary>
        /// <param name="response"></param>
        private void OnApiResponseReceived(LuminairesDownloadEventArgs response)
        {
            if (response.Data != null)
            {
                OnApiResponseReceived(response.Data, response.DownloadIsFinished);
                return;
            }
            // A successful response without data only logs CppStrings.Ok through the error logger
            // and raises no completion event.
            OnApiResponseReceived(CppStrings.Ok, null);
        }

        /// <summary>
        /// This method receives and saves the data received from the API.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="downloadIsFinished">
        /// This variable has the information if data had more data. If the bool is <code>FALSE</code>, has more data.
        /// </param>
        private void OnApiResponseReceived(IEnumerable<byte> data, bool downloadIsFinished)
        {
            // Chunks are buffered until the handler reports the download finished. The buffer is
            // replaced before each new request so that pages do not mix.
            _luminaireTypesSubset.AddRange(data);
            if (!downloadIsFinished)
            {
                return;
            }

            byte[] responseBytes = _luminaireTypesSubset.ToArray();
            // The received bytes are decoded as UTF-8 and then re-encoded as UTF-16
            // (Encoding.Unicode), so Deserialize reads UTF-16 text, not the bytes that arrived.
            string json = Encoding.UTF8.GetString(responseBytes, 0, _luminaireTypesSubset.Count);
            MemoryStream memStream = new MemoryStream(Encoding.Unicode.GetBytes(json));
            LuminaireTypesCollection collection = Deserialize(memStream);
            if (collection == null)
            {
                OnApiResponseReceived(
                    CppStrings.NullLuminaireTypes, null);
                DownloadCompleted?.Invoke(this, new ResultEventArgs(false, null, null));
                return;
            }

            _luminaireTypes.AddRange(collection.LuminaireTypes);
            // More pages are requested while the reported total exceeds the number of types in
            // this page. For example, with a total of 2500 and a 1000-item page, the next request
            // starts at LastItemIndex. Types from every page accumulate in _luminaireTypes and are
            // saved only when no further page is requested.
            if (collection.TotalItems > collection.LuminaireTypes.Count)
            {
                _luminaireTypesSubset = new List<byte>();
                _luminaireApiDownloadHandler.DownloadLuminairesData(NUMBER_OF_ITEMS, CHUNK_SIZE, collection.LastItemIndex);
                return;
            }
            else
            {
                _cloudDatabaseHandler.SaveLuminaireTypes(_luminaireTypes);
            }

            // This event fires with true once the last page has been received and saved.
            DownloadCompleted?.Invoke(this, new ResultEventArgs(true, null, null));
        }

        /// <summary>
        /// Deserializing a Json into a <c>LuminaireTypesCollection</c> object.
        /// </summary>
        /// <param name="memStream">Memory stream.</param>
        /// <returns>LuminaireTypesCollection</returns>
        private LuminaireTypesCollection Deserialize(MemoryStream memStream)
        {
            try
            {
                LuminaireTypesCollection collection = Utility.Json.Deserialize<LuminaireTypesCollection>(memStream);
                return collection;
            }
            catch (Exception ex)
            {
                // Any deserialization exception is logged and turned into null, and the caller
                // reports that as a failed download.
                OnApiResponseReceived(string.Format(CppStrings.DeserializeError, ex.Message), ex);
                return null;
            }
        }

        /// <summary>
        /// Logs the data resulting from the method as an error.
        /// </summary>
        /// <param name="message">Relevant information</param>
        /// <param name="ex">Exception thrown in the process</param>
        private void OnApiResponseReceived(string message, Exception ex = null)
        {
            // The logger is optional. When it is null, errors are dropped silently.
            if (_logger != null)
            {
                _logger.Error(message, ex);
            }
        }

        #endregion Util Methods
    }
}
