using System.Globalization;

// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its text.

/// <summary>Numbered strings of the multi channel LANRALIN feature.</summary>
internal static class ResourceLookup
{
    internal static string lj(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
