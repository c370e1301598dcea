// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the corridor feature (limits, defaults, feature versions).</summary>
internal static class ValueProvider
{
    internal static int oa(int key) { return key; }
}
