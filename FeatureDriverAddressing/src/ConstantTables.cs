// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the driver addressing scripts.</summary>
internal static class ConstantTable
{
    internal static int me(int key) { return key; }
}
