// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.
namespace FeatureComBox
{
    /// <summary>Numbered change flags of the ComBox view model.</summary>
    internal static class ChangeFlags
    {
        internal static int mq(int key) { return key; }
    }

    /// <summary>Numbered texts of the ComBox feature.</summary>
    internal static class ResourceStrings
    {
        internal static string mn(int key) { return key.ToString(); }
    }
}
