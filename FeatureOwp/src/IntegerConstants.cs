// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered integer values of the OWP feature.</summary>
internal static class IntegerConstants
{
    internal static int pn(int key) { return key; }
}
