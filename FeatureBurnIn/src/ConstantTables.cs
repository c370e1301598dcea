// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the burn-in script.</summary>
internal static class ConstantValues
{
    internal static int mo(int key) { return key; }
}
