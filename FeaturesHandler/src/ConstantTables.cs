using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the features handler.</summary>
internal static class NumericConstants
{
    internal static int atn(int key) { return key; }
}

/// <summary>Numbered strings of the features handler.</summary>
internal static class StringLookup
{
    internal static string atk(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
