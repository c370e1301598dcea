// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the DALI 102 four-channel control.</summary>
internal static class dcq
{
    internal static int pji(int key) { return key; }
}
