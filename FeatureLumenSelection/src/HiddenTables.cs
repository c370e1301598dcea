// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the lumen selection script.</summary>
internal static class FeatureConfig
{
    internal static int cf(int key) { return key; }
}

/// <summary>Numbered messages of the lumen selection view model.</summary>
internal static class EmbeddedStringLoader
{
    internal static string LookupString(int key) { return key.ToString(); }
}
