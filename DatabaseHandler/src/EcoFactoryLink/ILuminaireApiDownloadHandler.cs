using System;
using Utility.EventArgs;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// Downloads the luminaire types of a cloud page by page; results arrive through the events.
    /// </summary>
    public interface ILuminaireApiDownloadHandler
    {
        /// <summary>
        /// Fires when <see cref="Initialize"/> has reached the API, or failed to.
        /// </summary>
        event EventHandler<ResultEventArgs> InitializeDone;

        /// <summary>
        /// Fires for each chunk of a page, the last one with DownloadIsFinished set, or once on failure.
        /// </summary>
        event EventHandler<LuminairesDownloadEventArgs> LuminairesDownloadDone;

        void Initialize();

        /// <summary>
        /// Downloads a page of at most <paramref name="numberOfItems"/> types from
        /// <paramref name="startIndex"/> on, handed over in chunks of <paramref name="chunkSize"/> bytes.
        /// </summary>
        void DownloadLuminairesData(uint numberOfItems, uint chunkSize, uint startIndex);

        /// <summary>
        /// Sets the proxy the requests go through; none when <paramref name="enabled"/> is false.
        /// </summary>
        void SetProxyPreference(bool enabled, string address, ushort? port);
    }
}
