/// <summary>
/// Limits of the CCT value.
/// </summary>
internal static class CctConstants
{
    /// <summary>
    /// The largest value the two-byte CCT field of the memory bank holds.
    /// </summary>
    internal const int CctMaxValue = ushort.MaxValue;
}

// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values of the CCT script.</summary>
internal static class BankConstants
{
    internal static int bb(int key) { return key; }
}
