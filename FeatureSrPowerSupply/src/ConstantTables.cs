// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered memory bank values and feature versions of the power supply script.</summary>
internal static class ArrayIndex
{
    internal static int lw(int key) { return key; }
}

/// <summary>Numbered memory bank values and read/write states of the power supply monitor script.</summary>
internal static class ConstantTable
{
    internal static int cc(int key) { return key; }
}
