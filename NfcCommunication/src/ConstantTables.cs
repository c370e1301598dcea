// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the tag header readers, the discovery and the memory manager.</summary>
internal static class ProtocolConstants
{
    internal static int Value(int key) { return key; }
    internal static int qx(int key) { return key; }
}

/// <summary>Numbered texts of the command handler's exceptions.</summary>
internal static class ErrorMessages
{
    internal static string Get(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
