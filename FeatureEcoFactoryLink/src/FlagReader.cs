// The table behind these numbered entries is not part of this source tree, and nothing here
// decodes it: an entry's number stands as its value.

/// <summary>Numbered values of the EcoFactoryLink feature (character range, parameter mask).</summary>
internal static class FlagReader
{
    internal static int lg(int key) { return key; }
}
