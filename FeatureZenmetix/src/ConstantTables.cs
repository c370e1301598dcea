// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the Zenmetix scripts and view model.</summary>
internal static class ConstantLookup
{
    internal static int pd(int key) { return key; }

    internal static double vj(int key) { return key; }
}

/// <summary>Numbered names of the Zenmetix scripts and view model.</summary>
internal static class StringLookup
{
    internal static string pa(int key) { return key.ToString(); }
}
