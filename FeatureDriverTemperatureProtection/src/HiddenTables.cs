// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered values of the driver temperature protection feature.</summary>
internal static class ConfigValues
{
    internal static int mm(int key) { return key; }

    internal static double sl(int key) { return key; }
}

/// <summary>Numbered texts of the driver temperature protection view model.</summary>
internal static class ModelNames
{
    internal static string mj(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}
