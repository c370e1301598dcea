using System.Configuration;
using System.Globalization;
using System.Net;

namespace ArtNetCommunicationLibrary
{
    /// <summary>
    /// Where the library sends its Art-Net packets. FromAppSettings reads these keys of the
    /// program's appSettings (its .config file); a missing key keeps the default:
    ///   ArtNetTargetAddress  address ArtPoll goes to; default 127.0.0.1, this machine. For real
    ///                        nodes, the broadcast address of the Art-Net network (e.g. 2.255.255.255).
    ///   ArtNetPort           UDP port the nodes listen on; default 6454, Art-Net's port.
    ///   ArtNetLocalPort      UDP port the library listens on; default 0, any free port. 6454 for
    ///                        nodes that answer to Art-Net's port only.
    ///   ArtNetReplyTimeout   milliseconds to wait for replies; default 3000.
    /// </summary>
    internal class ArtNetSettings
    {
        internal IPAddress TargetAddress { get; set; } = IPAddress.Loopback;

        internal int Port { get; set; } = 6454;

        internal int LocalPort { get; set; }

        internal int ReplyTimeout { get; set; } = 3000;

        internal static ArtNetSettings FromAppSettings()
        {
            var values = ConfigurationManager.AppSettings;
            var settings = new ArtNetSettings();
            if (values["ArtNetTargetAddress"] != null)
                settings.TargetAddress = IPAddress.Parse(values["ArtNetTargetAddress"]);
            if (values["ArtNetPort"] != null)
                settings.Port = int.Parse(values["ArtNetPort"], CultureInfo.InvariantCulture);
            if (values["ArtNetLocalPort"] != null)
                settings.LocalPort = int.Parse(values["ArtNetLocalPort"], CultureInfo.InvariantCulture);
            if (values["ArtNetReplyTimeout"] != null)
                settings.ReplyTimeout = int.Parse(values["ArtNetReplyTimeout"], CultureInfo.InvariantCulture);
            return settings;
        }
    }
}
