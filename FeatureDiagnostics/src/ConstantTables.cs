using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its text.

/// <summary>Numbered texts of the diagnostics scripts.</summary>
internal static class ResourceIds
{
    internal static string rj(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}

/// <summary>Numbered values of the DiiA light source diagnostics (positions, shifts, scaling).</summary>
internal static class ConstantDecoder
{
    internal static int rm(int key) { return key; }
}
