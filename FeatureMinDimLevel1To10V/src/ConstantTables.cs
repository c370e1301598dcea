using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the 1-10 V minimum dim level feature.</summary>
internal static class ConstantLookup
{
    internal static int oe(int key) { return key; }

    internal static double ut(int key) { return key; }
}

/// <summary>Numbered script ids and resource names of the 1-10 V minimum dim level feature.</summary>
internal static class MessageCodes
{
    internal static string ob(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
