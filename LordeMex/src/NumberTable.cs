using System.Globalization;

/// <summary>
/// Numbered values of the tunable white Dynadimmer table's key filter. The table behind them is
/// not part of this source tree; an entry's number stands as its value.
/// </summary>
internal static class NumberTable
{
    internal static int Get(int key) { return key; }
}

/// <summary>
/// Numbered strings of the tunable white Dynadimmer table's key filter; an entry's number stands as
/// its text.
/// </summary>
internal static class StringTable
{
    internal static string Get(int key) { return key.ToString(CultureInfo.InvariantCulture); }
}
