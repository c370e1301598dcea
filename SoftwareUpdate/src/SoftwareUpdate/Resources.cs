using System.Collections.Generic;

namespace SoftwareUpdate
{
    /// <summary>
    /// Keys of the texts the software update part looks up through Resources.
    /// </summary>
    internal static class ResourceKeys
    {
        internal const string AcceptedFilesArtNet = "AcceptedFilesArtNet";
    }

    /// <summary>
    /// Texts of the software update part by key. The ArtNet executor starts as a UU file update,
    /// so its accepted files are the UU files, the same filter the DALI executor gives.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, string> Values = new Dictionary<string, string>
        {
            { ResourceKeys.AcceptedFilesArtNet, @"UU file (*.uu)|*.uu" }
        };

        internal static string GetResourceValue(string key)
        {
            return Values[key];
        }
    }
}
