// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the coded mains script.</summary>
internal static class Bits
{
    internal static int nd(int key) { return key; }
}
