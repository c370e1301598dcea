// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the field task tuning script.</summary>
internal static class MemoryMap
{
    internal static int ky(int key) { return key; }
}
