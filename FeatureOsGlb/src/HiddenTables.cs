// The table behind this entry is not part of this source tree, and nothing here decodes it:
// the entry's name stands as its text.

/// <summary>Hidden texts of the OsGlb feature.</summary>
internal static class __CryptoStrings
{
    internal const string OSGLB_SCRIPT_E96B8BC5_D78A_4FA5_A65A_65E518CDBDBC = "OSGLB_SCRIPT_E96B8BC5_D78A_4FA5_A65A_65E518CDBDBC";
}
