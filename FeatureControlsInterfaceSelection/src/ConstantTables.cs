// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered constants of the interface selection scripts.</summary>
internal static class ConstantIndex
{
    internal static int pq(int key) { return key; }
}
