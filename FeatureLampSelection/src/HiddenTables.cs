// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the lamp selection script.</summary>
internal static class ConstantProvider
{
    internal static int my(int key) { return key; }
}

/// <summary>Numbered texts of the lamp selection script.</summary>
internal static class LampLabels
{
    internal static string mv(int key) { return key.ToString(); }
}
