// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the self-contained emergency script.</summary>
internal static class ParameterCodeTable
{
    internal static int mn(int key) { return key; }
}
