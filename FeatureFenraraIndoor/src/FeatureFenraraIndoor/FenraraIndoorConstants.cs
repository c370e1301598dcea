using FeatureGenerics;
using Utility;

/// <summary>
/// Column names of the FENRARA indoor tables: each is the name the script that fills the column
/// gives it; the enabled and NTC setting columns, which only the saved table has, take the item's name.
/// </summary>
internal static class FenraraIndoorConstants
{
    internal static string ColumnStartDim => ResourceLookup.sy(27966);
    internal static string ColumnStopDim => ResourceLookup.sy(27939);
    internal static string ColumnTurnOff => ResourceLookup.sy(27952);
    internal static string ColumnDim => ResourceLookup.sy(27947);
    internal static string ColumnBeta => FeatureGenericStrings.Script_BetaValue;
    internal static string ColumnResistance => FeatureGenericStrings.Script_ResistanceValue;
    internal static string ColumnEnabled => FeatureSet.FenraraIndoor.Enabled;
    internal static string ColumnNtcSetting => FeatureSet.FenraraIndoor.SelectedNtcSetting;
}
