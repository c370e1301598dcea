// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered parameter keys of the PowerBox view model.</summary>
internal static class StringLookup
{
    internal static string kw(int key) { return key.ToString(); }
}
