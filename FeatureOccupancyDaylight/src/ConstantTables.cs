using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value (as a number) or as its text (as a string).

/// <summary>Numbered constants of the occupancy and daylight feature.</summary>
internal static class ConstantTable
{
    internal static int nq(int key) { return key; }

    internal static double uk(int key) { return key; }
}

/// <summary>Numbered resource names and keys of the occupancy and daylight feature.</summary>
internal static class ResourceIdTable
{
    internal static string nn(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
