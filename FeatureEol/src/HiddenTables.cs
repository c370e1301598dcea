// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the end-of-life scripts.</summary>
internal static class NumericConstants
{
    internal static int lt(int key) { return key; }
}

/// <summary>Numbered texts of the end-of-life feature (parameter name and range texts among them).</summary>
internal static class StringLookup
{
    internal static string lq(int key) { return key.ToString(); }
}
