using System.Globalization;

/// <summary>
/// Numbered resource strings. The table behind these numbers is not part of this source tree, and
/// nothing here decodes it: an entry's number stands as its text.
/// </summary>
internal static class ResourceLookup
{
    internal static string rl(int key)
    {
        return key.ToString(CultureInfo.InvariantCulture);
    }
}
