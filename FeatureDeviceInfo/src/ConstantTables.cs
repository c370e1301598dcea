// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the device-info view model.</summary>
internal static class ConstantLookup
{
    internal static int ni(int key) { return key; }
}

/// <summary>Numbered texts of the device-info feature (script ids and limits among them).</summary>
internal static class StringLookup
{
    internal static string nf(int key) { return key.ToString(); }
}
