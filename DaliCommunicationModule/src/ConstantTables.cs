using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the DALI module.</summary>
internal static class ConstantTable
{
    internal static int td(int key) { return key; }

    internal static int Get(int key) { return key; }

    internal static int GetNumberFromResource(int key) { return key; }
}

/// <summary>Numbered strings of the DALI module.</summary>
internal static class StringLookup
{
    internal static string ta(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
