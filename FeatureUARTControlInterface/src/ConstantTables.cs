// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the UART script and view model.</summary>
internal static class ValueLookup
{
    internal static int mg(int key) { return key; }
}

/// <summary>Numbered texts of the UART view model.</summary>
internal static class ResourceLookup
{
    internal static string md(int key) { return key.ToString(); }
}
