// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the start-up fade time scripts.</summary>
internal static class ConfigValues
{
    internal static int Get(int key) { return key; }
}
