using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the OEM traceability feature.</summary>
internal static class CodeSource
{
    internal static int qj(int key) { return key; }

    internal static long wt(int key) { return key; }
}

/// <summary>Numbered texts (limits, defaults, messages) of the OEM traceability feature.</summary>
internal static class FormatStringTable
{
    internal static string qg(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
