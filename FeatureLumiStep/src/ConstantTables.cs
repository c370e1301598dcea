// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the LumiStep scripts.</summary>
internal static class ConstantTable
{
    internal static int oo(int key) { return key; }
}

/// <summary>Numbered names of the LumiStep scripts.</summary>
internal static class NameTable
{
    internal static string ok(int key) { return key.ToString(); }
}
