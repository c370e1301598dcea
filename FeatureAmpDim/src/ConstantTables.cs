using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered limits and defaults of the AMP DIM view model.</summary>
internal static class ParameterTable
{
    internal static int Get(int key) { return key; }

    internal static int mr(int key) { return key; }
}

/// <summary>Numbered strings of the AMP DIM feature.</summary>
internal static class StringLookup
{
    internal static string Get(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
