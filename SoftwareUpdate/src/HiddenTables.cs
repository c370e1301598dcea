// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered values of the software update part.</summary>
internal static class ValueTable
{
    internal static int vt(int key) { return key; }

    internal static int ace(int key) { return key; }
}

/// <summary>Numbered texts of the software update part.</summary>
internal static class ConstantSource
{
    internal static string vq(int key) { return key.ToString(System.Globalization.CultureInfo.InvariantCulture); }
}

/// <summary>The same numbered values under the name the ArtNet update executor uses.</summary>
internal static class ConstantTable
{
    internal static int vt(int key) { return ValueTable.vt(key); }
}
