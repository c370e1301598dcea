// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the coded light injector script.</summary>
internal static class ConstantSource
{
    internal static int pk(int key) { return key; }
}

/// <summary>Numbered message texts of the coded light injector script.</summary>
internal static class ResourceStrings
{
    internal static string ph(int key) { return key.ToString(); }
}
