using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the tunable white feature.</summary>
internal static class CodeTable
{
    internal static int qu(int key) { return key; }

    internal static double yb(int key) { return key; }
}

/// <summary>Numbered texts (names, formats, resource keys) of the tunable white feature.</summary>
internal static class MessageTable
{
    internal static string qr(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
