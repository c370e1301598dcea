// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered message texts of the interface selection script.</summary>
internal static class MessageTexts
{
    internal static string ln(int key) { return key.ToString(); }
}

/// <summary>Numbered values of the interface selection script.</summary>
internal static class ConfigValues
{
    internal static int lq(int key) { return key; }
}
