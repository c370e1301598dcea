/// <summary>
/// Numbered values. The table behind these numbers is not part of this source tree, and nothing
/// here decodes it: an entry's number stands as its value.
/// </summary>
internal static class ValueLookup
{
    internal static int ro(int key)
    {
        return key;
    }
}
