using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered values of the active cooling feature.</summary>
internal static class ConfigValues
{
    internal static int nb(int key) { return key; }

    internal static int tc(int key) { return key; }
}

/// <summary>Numbered texts of the active cooling schedule.</summary>
internal static class MessageResources
{
    internal static string p21767 => Text(21767);
    internal static string p21771 => Text(21771);
    internal static string p21784 => Text(21784);
    internal static string p21811 => Text(21811);
    internal static string p21814 => Text(21814);
    internal static string p21875 => Text(21875);
    internal static string p22236 => Text(22236);

    private static string Text(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
