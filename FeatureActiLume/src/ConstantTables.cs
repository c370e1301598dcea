using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the ActiLume features.</summary>
internal static class ConstantTable
{
    internal static int arr(int key) { return key; }
}

/// <summary>Numbered texts of the ActiLume features.</summary>
internal static class StringTable
{
    internal static string aro(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
