using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered values of the CLO features.</summary>
internal static class ConfigurationValues
{
    internal static int Get(int key) { return key; }

    internal static int mx(int key) { return key; }

    internal static float sw(int key) { return key; }

    internal static double sx(int key) { return key; }
}

/// <summary>Numbered texts of the CLO features.</summary>
internal static class MessageLookup
{
    internal static string mu(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}

/// <summary>Mask of the CLO HID reset switch; no table gives its value, so it is the parameter's default mask.</summary>
internal static class Bits
{
    internal const ulong ALLOWED = 65535;
}

/// <summary>Numbered values of the CLO HID script (bank, offsets, command ids).</summary>
internal static class ConstantTable
{
    internal static int Get(int key) { return key; }
}
