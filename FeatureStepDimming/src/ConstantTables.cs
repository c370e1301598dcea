// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the step dimming script.</summary>
internal static class ValueTable
{
    internal static int lq(int key) { return key; }
}
