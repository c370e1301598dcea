// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the LordeMex feature controls.</summary>
internal static class ConstantTable
{
    internal static int Get(int key) { return key; }
}
