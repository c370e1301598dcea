// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the MinDimLevel scripts.</summary>
internal static class ConstantTable
{
    internal static int ci(int key) { return key; }
}

/// <summary>Numbered message texts of the MinDimLevel scripts.</summary>
internal static class ResourceStrings
{
    internal static string ly(int key) { return key.ToString(); }
}
