using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the FENRARA features.</summary>
internal static class StatusCodes
{
    internal static int tb(int key) { return key; }

    internal static double aae(int key) { return key; }
}

/// <summary>Numbered strings of the FENRARA features.</summary>
internal static class ResourceLookup
{
    internal static string sy(int key) { return key.ToString(CultureInfo.InvariantCulture); }

    internal static string Resolve(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
