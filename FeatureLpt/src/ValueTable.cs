// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the LPT part.</summary>
internal static class ValueTable
{
    internal static int ll(int key) { return key; }
}
