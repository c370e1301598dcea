// The tables behind these numbered entries are not part of this source tree, and nothing here
// decodes them: an entry's number stands as its value.

/// <summary>Numbered values of the DynadimmerDualChannel scripts and view model.</summary>
internal static class NumberSource
{
    internal static int rn(int key) { return key; }
}

/// <summary>Numbered column names of the DynadimmerDualChannel scripts.</summary>
internal static class ColumnNameCodes
{
    internal static string rk(int key) { return key.ToString(); }
}

/// <summary>One entry of the numbered country table: us is its name, ut its number.</summary>
internal sealed class CountryEntry
{
    internal string us;
    internal int ut;
}

/// <summary>Numbered country table of the midnight setting; its entries are not part of this
/// source tree, so the list it gives is empty.</summary>
internal static class CountryCatalog
{
    internal static System.Collections.Generic.List<CountryEntry> ds() { return new System.Collections.Generic.List<CountryEntry>(); }
}
