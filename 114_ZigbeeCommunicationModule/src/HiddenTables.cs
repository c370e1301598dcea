// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the ZigBee communication module.</summary>
internal static class ConstantProvider
{
    internal static int yj(int key) { return key; }

    internal static int GetValue(int key) { return key; }
}
