// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its text.

/// <summary>Numbered texts of the language resources (resource and base names).</summary>
internal static class aw
{
    internal static string sl(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
