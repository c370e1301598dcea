namespace Zentevik.CPP.Client.Common
{
    /// <summary>
    /// Constants shared by the wrapper classes.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// The message id of an object through which no asynchronous request has been issued yet.
        /// </summary>
        internal const int DEFAULT_MESSAGE_ID = -1;

        /// <summary>
        /// Initial capacity of the client cache; it grows as requests are added.
        /// </summary>
        internal const int DEFAULT_SIZE_ICP_CLIENT_CACHE = 10;
    }
}
