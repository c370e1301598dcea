// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered limits and defaults of the Dali102DC model and validator.</summary>
internal static class ConstantTable
{
    internal static int nf(int key) { return key; }
}
