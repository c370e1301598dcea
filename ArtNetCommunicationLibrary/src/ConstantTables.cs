using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered values of the packet classes.</summary>
internal static class ValueDecoder
{
    internal static int Decode(int key) { return key; }
    internal static int zd(int key) { return key; }
}

/// <summary>Numbered strings of the library.</summary>
internal static class StringTable
{
    internal static string Get(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
