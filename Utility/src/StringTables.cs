namespace Utility
{
    /// <summary>
    /// The text table behind these numbered entries is not part of this source tree, and nothing
    /// here decodes it: an entry's number stands as its text, as it does in the literal names of
    /// the feature groups.
    /// </summary>
    internal static class cg
    {
        internal static string pw(int key)
        {
            return key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Numbered resource strings; as with cg, an entry's number stands as its text.
    /// </summary>
    internal static class StringResources
    {
        internal static string Get(int key)
        {
            return cg.pw(key);
        }
    }

    /// <summary>
    /// Numbered encoded strings; as with cg, an entry's number stands as its text.
    /// </summary>
    internal static class EncodedStrings
    {
        internal static string Get(int key)
        {
            return cg.pw(key);
        }
    }
}
