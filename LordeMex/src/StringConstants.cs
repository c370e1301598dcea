using System.Globalization;

/// <summary>
/// Numbered strings of the Dynadimmer table controls and the location dialog. The table behind
/// them is not part of this source tree; an entry's number stands as its text.
/// </summary>
internal static class StringConstants
{
    internal static string ltg(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
