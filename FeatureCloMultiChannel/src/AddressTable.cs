// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the CLO multi-channel feature.</summary>
internal static class AddressTable
{
    internal static int le(int key) { return key; }
}
