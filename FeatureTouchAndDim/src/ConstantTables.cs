// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered names of the touch-and-dim plug-in and its resources.</summary>
internal static class StringLookup
{
    internal static string nh(int key) { return key.ToString(); }
}

/// <summary>Numbered integer constants of the touch-and-dim view model.</summary>
internal static class IntConstants
{
    internal static int nk(int key) { return key; }
}
