// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the ZigBee communication module.</summary>
internal static class ConstantProvider
{
    internal static int yj(int key) { return key; }

    internal static int GetValue(int key) { return key; }
}

/// <summary>Numbered resource strings of the ZigBee communication handler.</summary>
internal static class ResourceLookup
{
    internal static string GetString(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}

/// <summary>Numbered strings of the group query.</summary>
internal static class StringResources
{
    internal static string yg(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}

/// <summary>Numbered values of the group query.</summary>
internal static class ValueHelper
{
    internal static int yj(int key) { return key; }
}
