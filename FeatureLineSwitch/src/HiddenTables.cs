// The tables behind these entries are not part of this source tree, and nothing here decodes
// them: a numbered entry's number, and a named entry's name, stands as its value.

/// <summary>Numbered values of the line-switch scripts.</summary>
internal static class ConstantLookup
{
    internal static int oi(int key) { return key; }
}

/// <summary>Numbered texts of the line-switch feature (script ids among them).</summary>
internal static class StringLookup
{
    internal static string of(int key) { return key.ToString(); }
}

/// <summary>Named range texts of the fade value checks.</summary>
internal static class LsoS
{
    internal static string am => nameof(am);
    internal static string be => nameof(be);
}

/// <summary>Named field texts of the fade value checks.</summary>
internal static class CommonStrings
{
    internal static string FadeOnTimeStringX => nameof(FadeOnTimeStringX);
    internal static string SwitchOffDelayTimeStringX => nameof(SwitchOffDelayTimeStringX);
    internal static string FadeOffTimeStringX => nameof(FadeOffTimeStringX);
}
