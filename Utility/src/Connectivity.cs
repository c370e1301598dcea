using System;
using System.Net;

namespace Utility
{
    /// <summary>
    ///     Implements overridden <see cref="System.Net.WebClient" /> native class with custom parameters for connectivity
    ///     evaluation from REST web service or similar TCP-based connections.
    /// </summary>
    internal class RestWebClient : WebClient
    {
        /// <summary>
        /// Value in milliseconds, applied to each request created by this client.
        /// </summary>
        private readonly int _timeout;

        internal RestWebClient(int timeout)
        {
            _timeout = timeout;
        }

        /// <summary> Connectivity handler for different URL request schemes from different networking stack.</summary>
        /// <param name="address">The URL of a target location served to evaluate a connectivity on.</param>
        /// <returns>WebRequest object with the timeout applied, or null if no request was created.</returns>
        protected override WebRequest GetWebRequest(Uri address)
        {
            // The base call can return null, so the timeout is only set when a request exists.
            var wr = base.GetWebRequest(address);
            if (wr == null)
                return null;

            wr.Timeout = _timeout;
            return wr;
        }
    }

    /// <summary>
    ///     Provides generalized solutions for networking operations.
    /// </summary>
    public static class Connectivity
    {
        /// <summary>
        ///     Inspects whether the client machine can establish a connection through given resource if possible.
        /// </summary>
        /// <param name="url">Target URL for intranet/internet connection evaluation.</param>
        /// <param name="proxyEnabled">User preference for proxy service usage.</param>
        /// <param name="proxyAddress">The target proxy URL or IP Address for a connection tunnel.</param>
        /// <param name="proxyPort">The target proxy port.</param>
        /// <param name="timeout">Time duration for which the code should wait for before terminating the operation.</param>
        /// <returns>true if connection is successfully established; otherwise, false.</returns>
        public static bool CheckForActiveInternetConnection(string url, bool proxyEnabled, string proxyAddress, ushort? proxyPort, int timeout = 10)
        {
            // Validated before the try block so this exception reaches the caller instead of being
            // turned into false.
            if (proxyEnabled && proxyPort == null)
                throw new ArgumentException(Strings.ProxyPortMustNotBeNull);

            try
            {
                // The timeout argument is in seconds and is converted to milliseconds here: the
                // default 10 becomes 10000.
                using (var httpWebClient = new RestWebClient(timeout * 1000))
                {
                    if (proxyEnabled)
                    {
                        var webProxy = new WebProxy(proxyAddress, proxyPort.Value);
                        httpWebClient.Proxy = webProxy;
                    }

                    // Bypassing the cache ensures a cached response cannot report a connection
                    // that is no longer present.
                    httpWebClient.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                    using (var stream = httpWebClient.OpenRead(url))
                    {
                        // Opening the response stream is the reachability test; nothing is read
                        // from it.
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a bad URL, proxy error or timeout, is reported as no
                // connection.
                return false;
            }
        }
    }
}
