// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the FCC view model.</summary>
internal static class NumericConstants
{
    internal static int nv(int key) { return key; }
}

/// <summary>Numbered texts of the FCC feature (script id and messages among them).</summary>
internal static class StringTable
{
    internal static string ns(int key) { return key.ToString(); }
}
