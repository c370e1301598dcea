// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the corridor feature (limits, defaults, feature versions).</summary>
internal static class ValueProvider
{
    internal static int oa(int key) { return key; }
}

/// <summary>Numbered texts of the corridor feature.</summary>
internal static class StringTable
{
    internal static string nx(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
