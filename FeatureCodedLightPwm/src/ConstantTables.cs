// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the coded-light PWM feature.</summary>
internal static class ConstantTable
{
    internal static int sb(int key) { return key; }
}

/// <summary>Numbered message texts and resource names of the coded-light PWM feature.</summary>
internal static class ResourceLookup
{
    internal static string ry(int key) { return key.ToString(); }
}
