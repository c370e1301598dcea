using System;
using System.Collections.Generic;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// One chunk of a page download, or its failure.
    /// </summary>
    public class LuminairesDownloadEventArgs : EventArgs
    {
        public LuminairesDownloadEventArgs(bool success, string message, Exception exception, IEnumerable<byte> data, bool downloadIsFinished)
        {
            Success = success;
            Message = message;
            Exception = exception;
            Data = data;
            DownloadIsFinished = downloadIsFinished;
        }

        public bool Success { get; }

        public string Message { get; }

        public Exception Exception { get; }

        /// <summary>
        /// The bytes of this chunk of the answer; null when the download failed.
        /// </summary>
        public IEnumerable<byte> Data { get; }

        /// <summary>
        /// True on the last chunk of the page.
        /// </summary>
        public bool DownloadIsFinished { get; }
    }
}
