/*
 * Converts saved feature data between versions 1 through 5 by stepping one version at a time,
 * adding or removing item tables as each step requires. ConversionPossible is meant to be called
 * first: it rejects versions outside 1 to 5 and refuses downgrades that would drop an enabled
 * dim-to-off setting or certain curve selections. ConvertData then picks the upward or downward
 * chain, and each step method sets FeatureVersion itself so the next guard in the chain sees the
 * new version. Data is changed in place, and the warnings list is not written to.
 */
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

internal class MinDimLevel1To10VConverter : IFeatureConversion
{
    /// <summary>
    /// IsDataConvertible uses these two curve selection values, 5 and 4: version 5 data holding
    /// either one cannot be converted to any lower version.
    /// </summary>
    private const byte ZERO_TO_FIVE_REVERSED_LINEAR_INDEX = 5;

    private const byte ONE_TO_NINE_REVERSED_LINEAR_INDEX = 4;

    /// <summary>
    /// Method that checks if it is possible to convert from the version in featureData to targetVersion.
    /// </summary>
    /// <param name="data">The data</param>
    /// <param name="targetVersion">The target version</param>
    /// <returns>Flag indicating whether it is possible to convert feature data</returns>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // Content checks run before the range checks. A source and target that are equal and
        // within 1 to 5 pass, and ConvertData then leaves the data unchanged.
        if (!IsDataConvertible(data, targetVersion))
        {
            return false;
        }

        if (data.FeatureVersion < 1 || data.FeatureVersion > 5)
        {
            return false;
        }

        return targetVersion >= 1 && targetVersion <= 5;
    }

    /// <summary>
    /// Method that converts data from one version to another. It is assumed that it is checked before (ConversionPossible) that this method
    /// is callable to do this particular conversion.
    /// </summary>
    /// <param name="data">The data to convert</param>
    /// <param name="targetVersion">The target version</param>
    /// <param name="warnings">The list that will contain warnings about the feature data conversion for the user.</param>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        int featureVersion = data.FeatureVersion;

        if (featureVersion < targetVersion)
        {
            ConvertToHigherData(data, targetVersion);
        }
        else if (data.FeatureVersion > targetVersion)
        {
            ConvertToLowerData(data, targetVersion);
        }
    }

    /// <summary>
    /// Returns false only for two downgrades. One is leaving version 4 or 5 for versions 1 to 3
    /// while dim-to-off is switched on. The other is leaving version 5 while the curve selection is
    /// 4 or 5. Only the first row of each table is read.
    /// </summary>
    private static bool IsDataConvertible(FeatureData data, int targetVersion)
    {
        // Conversion is not possible if dim to off is enabled and the target version doesn't support it
        if (data.FeatureVersion >= 4 && targetVersion < 4 && data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues))
        {
            FeatureItemData dimToOffSettings = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues];

            if (dimToOffSettings.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff))
            {
                return false;
            }
        }

        if (data.FeatureVersion == 5 && targetVersion < 5)
        {
            FeatureItemData curve = data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection];
            var curveSelection = curve.FeatureData.Rows[0].Field<byte>(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);

            if (curveSelection == ONE_TO_NINE_REVERSED_LINEAR_INDEX || curveSelection == ZERO_TO_FIVE_REVERSED_LINEAR_INDEX)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Each guard reads FeatureVersion after the previous step updated it, so the steps chain. For
    /// example, 2 to 4 runs ConvertFromV2ToV3 (version becomes 3) and then ConvertFromV3ToV4
    /// (version becomes 4), and stops because 4 &lt; 4 is false. The first step has no target check
    /// because any target above version 1 passes through 2.
    /// </summary>
    private static void ConvertToHigherData(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 1)
        {
            ConvertFromV1ToV2(data);
        }

        if (data.FeatureVersion == 2 && 2 < targetVersion)
        {
            ConvertFromV2ToV3(data);
        }

        if (data.FeatureVersion == 3 && 3 < targetVersion)
        {
            ConvertFromV3ToV4(data);
        }

        if (data.FeatureVersion == 4 && 4 < targetVersion)
        {
            ConvertFromV4ToV5(data);
        }
    }

    /// <summary>
    /// Mirrors the upward chain. For example, 5 to 2 runs the steps to 4, to 3 and to 2, then stops
    /// because 2 &gt; 2 is false. The version 5 step has no target check because every lower target
    /// passes through 4.
    /// </summary>
    private static void ConvertToLowerData(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 5)
        {
            ConvertFromV5ToV4(data);
        }

        if (data.FeatureVersion == 4 && 4 > targetVersion)
        {
            ConvertFromV4ToV3(data);
        }

        if (data.FeatureVersion == 3 && 3 > targetVersion)
        {
            ConvertFromV3ToV2(data);
        }

        if (data.FeatureVersion == 2 && 2 > targetVersion)
        {
            ConvertFromV2ToV1(data);
        }
    }

    #region Conversion to higher version

    private static void ConvertFromV1ToV2(FeatureData data)
    {
        data.FeatureVersion = 2;
        AddEnableItemData(data);
    }

    private static void ConvertFromV2ToV3(FeatureData data)
    {
        data.FeatureVersion = 3;

        if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.Enabled))
        {
            return;
        }

        AddEnableItemData(data);

        FeatureItemData curveItem;
        // The new CurveSelection table has a single byte column and one row holding 0 as the
        // default selection.
        DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        dataTable.Rows.Add(0);

        curveItem = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, FeatureData = dataTable };
        data.ItemData.Add(curveItem.ItemName, curveItem);
    }

    private static void ConvertFromV3ToV4(FeatureData data)
    {
        data.FeatureVersion = 4;
        // Version 4 gains the dim-to-off table, created with dim-to-off disabled.
        AddDimToOffSettingsData(data);
    }

    private static void ConvertFromV4ToV5(FeatureData data)
    {
        // Only the version number changes here; no item table is added or removed.
        data.FeatureVersion = 5;
    }

    #endregion Conversion to higher version

    #region Conversion to lower version

    private static void ConvertFromV5ToV4(FeatureData data)
    {
        data.FeatureVersion = 4;
        // Gives the version 4 data a default dim-to-off table if the version 5 data lacked one; an
        // existing table is kept as it is.
        if (data.ItemData.ContainsKey(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues) == false)
        {
            AddDimToOffSettingsData(data);
        }
    }

    private static void ConvertFromV4ToV3(FeatureData data)
    {
        data.FeatureVersion = 3;
        // Dim-to-off is dropped here. IsDataConvertible has already refused this step when
        // dim-to-off was enabled.
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
    }

    private static void ConvertFromV3ToV2(FeatureData data)
    {
        data.FeatureVersion = 2;
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        // Enabled is removed and then recreated, and its previous state is carried into version 2.
        bool enabled = true;
        FeatureItemData enabledItem;
        if (data.ItemData.TryGetValue(FeatureSet.MinDimLevelOneToTenVolt.Enabled, out enabledItem))
        {
            // Without a stored Enabled item, the value stays true, matching the default that
            // AddEnableItemData writes.
            enabled = enabledItem.FeatureData.Rows[0].Field<bool>(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
        }
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
        AddEnableItemData(data);
        // Overwrites the default true written by AddEnableItemData with the value carried over
        // from the removed item.
        data.ItemData[FeatureSet.MinDimLevelOneToTenVolt.Enabled].FeatureData.Rows[0][FeatureSet.MinDimLevelOneToTenVolt.Enabled] = enabled;
    }

    private static void ConvertFromV2ToV1(FeatureData data)
    {
        data.FeatureVersion = 1;
        // Version 1 has no Enabled item, so its state is discarded.
        data.ItemData.Remove(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
    }
    #endregion Conversion to lower version

    #region Add/Remove Feature data

    /// <summary>
    /// Adds the Enabled table with one bool column and a single row that defaults to true.
    /// ConvertFromV3ToV2 removes any existing Enabled item before calling this.
    /// </summary>
    private static void AddEnableItemData(FeatureData data)
    {
        DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));
        dataTable.Rows.Add(true);
        FeatureItemData enableItem = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled, FeatureData = dataTable };
        data.ItemData.Add(enableItem.ItemName, enableItem);
    }

    /// <summary>
    /// Builds the dim-to-off table with one row. Dim-to-off is disabled, and the two fade-time
    /// columns are filled from the LabelSl and LabelSi strings and stored as strings.
    /// </summary>
    private static void AddDimToOffSettingsData(FeatureData data)
    {
        FeatureItemData dimToOffItem;
        DataTable dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(string));
        dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(string));
        dataTable.Rows.Add(false, FeatureMinDimLevel1To10V.Strings.LabelSl, FeatureMinDimLevel1To10V.Strings.LabelSi);

        dimToOffItem = new FeatureItemData { ItemName = FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, FeatureData = dataTable };

        data.ItemData.Add(dimToOffItem.ItemName, dimToOffItem);
    }

    #endregion Add/Remove Feature data
}
