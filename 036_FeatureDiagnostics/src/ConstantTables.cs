using System.Globalization;

// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its text.

/// <summary>Numbered texts of the diagnostics scripts.</summary>
internal static class ResourceIds
{
    internal static string rj(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
