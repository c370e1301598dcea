// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the CLO dual channel feature.</summary>
internal static class ConstantLookup
{
    internal static int ld(int key) { return key; }
}
