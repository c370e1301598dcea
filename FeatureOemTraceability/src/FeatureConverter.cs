/*
 * Converts OEM traceability feature data between format versions 1 to 6 by changing the given
 * FeatureData in place. ConversionPossible is the gate: it allows in-range upgrades except 4 to 5,
 * and allows only the 5→3, 5→4 and 6→4 downgrades, and those only while the stored UseDeviceUid
 * flag is false. ConvertData then turns version 1 OEM numeric fields into strings, makes sure the
 * dynamic date item exists, and runs either the chained upgrade steps or one downgrade step.
 * Upgrades from 3 to 5 and from 4 to 6 add a UseDeviceUid item, and the downgrades remove it.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class FeatureConverter : IFeatureConversion
{
    /// <summary>
    /// Value in the single row of a newly added UseDeviceUid item; false is also what
    /// DowngradePossible needs, so freshly upgraded data can be downgraded again.
    /// </summary>
    const bool USE_DEVICE_UID_DEFAULT = false;
    /// <summary>
    /// Default for the dynamic date item that ConvertData adds whenever it is absent.
    /// </summary>
    const bool USE_DYNAMIC_DATE_DEFAULT = false;

    // FeatureSet.OemTraceability is a property, so its item names are read through it.
    static string OemGtin => FeatureSet.OemTraceability.OemGtin;
    static string OemIdentificationNumber => FeatureSet.OemTraceability.OemIdentificationNumber;
    static string UseDeviceUid => FeatureSet.OemTraceability.UseDeviceUid;
    static string UseDynamicDateIndicator => FeatureSet.OemTraceability.UseDynamicDateIndicator;
    static string CCTPart209 => FeatureSet.OemTraceability.CCTPart209;
    /// <summary>
    /// Default for the single row of the CCTPart209 item built by AddCctPart209Item.
    /// </summary>
    const bool USE_DEFAULT_CCT_PART_209 = false;

    /// <summary>
    /// Inclusive bounds that ConversionIsSupported checks for both source and target; the downgrade
    /// branch of ConversionPossible returns before this result is used.
    /// </summary>
    const int MIN_VERSION = 1;
    const int MAX_VERSION = 6;

    #region Conversion Possible

    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        bool conversionSupported = ConversionIsSupported(data, targetVersion);

        // Downgrades are decided only by DowngradePossible, so the range check above does not
        // apply to them.
        if (data.FeatureVersion > targetVersion)
        {
            return DowngradePossible(data, targetVersion);
        }

        // No step converts 4 to 5: FeatureDataVersion_4_to_target acts only for targets above 5.
        if (data.FeatureVersion == 4 && targetVersion == 5)
        {
            return false;
        }

        if (conversionSupported)
        {
            // Equal versions return true; ConvertData then only does the version 1 string
            // conversion and adds the dynamic date item.
            return targetVersion >= data.FeatureVersion;
        }

        return false;
    }

    private static bool ConversionIsSupported(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion < MIN_VERSION || data.FeatureVersion > MAX_VERSION)
            return false;

        if (targetVersion < MIN_VERSION || targetVersion > MAX_VERSION)
            return false;

        return true;
    }

    private static bool DowngradePossible(FeatureData data, int targetVersion)
    {
        bool toVersion3 = data.FeatureVersion == 5 && targetVersion == 3;
        bool toVersion4 = (data.FeatureVersion == 6 || data.FeatureVersion == 5) && targetVersion == 4;

        if (!toVersion3 && !toVersion4)
            return false;

        // Only downgrades to versions without the UseDeviceUid item reach here; the flag sits in
        // the item's first row, and the cast needs that cell to be a bool.
        FeatureItemData featureItemData = data.ItemData[UseDeviceUid];

        bool useDeviceUid = (bool)featureItemData.FeatureData.Rows[0][UseDeviceUid];

        // A set flag blocks the downgrade, because the downgrade steps remove the item and its
        // setting with it.
        return !useDeviceUid;
    }

    #endregion // Conversion Possible

    #region Conversion

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Runs before any version change, while the item's Data still describes the version 1
        // numeric column types.
        if (data.FeatureVersion == 1)
        {
            ConvertOemFieldsToString(data);
        }

        // Added for every call, including downgrades and same-version calls; an existing item is
        // kept.
        AddUseDynamicDateItem(data);

        // An upgrade leaves FeatureVersion at or below the target, so the downgrade check below
        // never fires after it.
        if (data.FeatureVersion < targetVersion)
        {
            UpgradeFeatureData(data, targetVersion);
        }

        if (data.FeatureVersion > targetVersion)
        {
            DowngradeFeatureData(data, targetVersion);
        }
    }

    #endregion // Conversion

    #region ConvertData Methods

    /// <summary>
    /// Steps run in ascending order and each tests the current FeatureVersion, so one call can walk
    /// several versions: 1→6 goes 1→2→3→4 and then 4→6, adding UseDeviceUid, while 1→5 goes 1→2→3
    /// and then 3→5.
    /// </summary>
    private static void UpgradeFeatureData(FeatureData data, int targetVersion)
    {
        FeatureDataVersion_1_to_target(data, targetVersion);
        FeatureDataVersion_2_to_target(data, targetVersion);
        FeatureDataVersion_3_to_target(data, targetVersion);
        FeatureDataVersion_4_to_target(data, targetVersion);
        FeatureDataVersion_5_to_target(data, targetVersion);
    }

    private static void FeatureDataVersion_1_to_target(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion != 1)
            return;
        if (targetVersion <= 1)
            return;

        ConvertFeatureTo_2_method(data);
    }

    private static void FeatureDataVersion_2_to_target(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion != 2)
            return;
        if (targetVersion <= 2)
            return;

        ConvertFeatureTo_3_method(data);
    }

    private static void FeatureDataVersion_3_to_target(FeatureData data, int targetVersion)
    {
        // A target of exactly 5 jumps straight from 3 to 5; the version is then no longer 3, so
        // the check below returns.
        if (data.FeatureVersion == 3 && targetVersion == 5)
        {
            ConvertFeature_v3_to_v5(data);
        }

        if (data.FeatureVersion != 3)
            return;

        // Targets 4 and 6 pass through 4; a target of 6 is finished by
        // FeatureDataVersion_4_to_target.
        if (targetVersion == 4 || targetVersion > 5)
        {
            ConvertFeatureTo_4_method(data);
        }
    }

    private static void FeatureDataVersion_4_to_target(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion != 4)
            return;
        // Leaves a 4→5 request at version 4; only a target of 6 moves on.
        if (targetVersion <= 5)
            return;

        ConvertFeature_v4_to_v6(data);
    }

    private static void FeatureDataVersion_5_to_target(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion != 5)
            return;
        if (targetVersion <= 5)
            return;

        // Data at 5 already holds UseDeviceUid from the 3→5 step or its own save, so only the
        // number changes.
        ConvertFeatureTo_6_method(data);
    }

    private static void DowngradeFeatureData(FeatureData data, int targetVersion)
    {
        // Any other downgrade pair leaves the data unchanged; ConversionPossible rejects those
        // pairs.
        if ((data.FeatureVersion == 6 || data.FeatureVersion == 5) && targetVersion == 4)
        {
            ConvertFeatureToV4(data);
        }

        if (data.FeatureVersion == 5 && targetVersion == 3)
        {
            ConvertFeature_v5_to_v3(data);
        }
    }

    #endregion // ConvertData Methods

    #region Methods

    /// <summary>
    /// These steps change only the version number; no items are added or removed.
    /// </summary>
    private static void ConvertFeatureTo_2_method(FeatureData data)
    {
        data.FeatureVersion = 2;
    }

    private static void ConvertFeatureTo_3_method(FeatureData data)
    {
        data.FeatureVersion = 3;
    }

    private static void ConvertFeatureTo_4_method(FeatureData data)
    {
        data.FeatureVersion = 4;
    }

    private static void ConvertFeature_v3_to_v5(FeatureData data)
    {
        data.FeatureVersion = 5;
        // The add is skipped when the item exists, so a stored flag survives.
        AddUseDeviceUidItem(data);
    }

    private static void ConvertFeature_v4_to_v6(FeatureData data)
    {
        data.FeatureVersion = 6;
        AddUseDeviceUidItem(data);
    }

    private static void ConvertFeatureTo_6_method(FeatureData data)
    {
        data.FeatureVersion = 6;
    }

    private static void ConvertFeatureToV4(FeatureData data)
    {
        data.FeatureVersion = 4;
        // Removing the item discards its flag, which DowngradePossible allows only when it is
        // false.
        data.ItemData.Remove(UseDeviceUid);
    }

    private static void ConvertFeature_v5_to_v3(FeatureData data)
    {
        data.FeatureVersion = 3;
        data.ItemData.Remove(UseDeviceUid);
    }

    #endregion // Methods

    #region Convert Version 1 Features

    private static void ConvertOemFieldsToString(FeatureData data)
    {
        // The GTIN stored as long and the OEM identification number stored as ulong each become a
        // single-row string table.
        AlterFeatureDataTable(data, typeof(long), OemGtin);
        AlterFeatureDataTable(data, typeof(ulong), OemIdentificationNumber);
    }

    private static void AlterFeatureDataTable(FeatureData featureData, Type dataType, string fieldName)
    {
        FeatureItemData oemGtinItem;
        FeatureItemData itemData = featureData.ItemData[fieldName];

        if (itemData?.Data == null)
            return;

        // Only an item whose first described column has the expected numeric type is rewritten;
        // items without Data or with another type are left as they are.
        if (!itemData.Data.Columns.Any() || itemData.Data.Columns[0].Type != dataType.FullName)
            return;

        // The value comes from the FeatureData table's first row; Data only supplies the column
        // type. Example: a GTIN of 12345 becomes "00000012345", and values of 11 or more digits
        // stay as they are, since PadLeft never truncates.
        string data = itemData.FeatureData.Rows[0][fieldName].ToString();

        // remove item from dictionary
        featureData.ItemData.Remove(fieldName);

        // the oem gtin requires padding with zeros in order
        // to fit the 11 character requirement
        if (fieldName == OemGtin)
            data = data.PadLeft(11, '0');

        var dataTable = new DataTable(fieldName);

        // The old numeric table is dropped; the replacement holds one string column named after
        // the field and one row.
        dataTable.Columns.Add(fieldName, typeof(string));

        dataTable.Rows.Add(data);

        oemGtinItem = new FeatureItemData
        {
            ItemName = fieldName,
            FeatureData = dataTable
        };

        // add back item, but with new dataTable
        featureData.ItemData.Add(oemGtinItem.ItemName, oemGtinItem);
    }

    #endregion

    #region Added Items

    private static void AddUseDeviceUidItem(FeatureData data)
    {
        // Skipped when present, so repeated upgrades keep the stored value.
        if (!data.ItemData.ContainsKey(UseDeviceUid))
        {
            var useDeviceUidTable = new DataTable(UseDeviceUid);

            useDeviceUidTable.Columns.Add(UseDeviceUid, typeof(bool));

            useDeviceUidTable.Rows.Add(USE_DEVICE_UID_DEFAULT);

            var useDeviceUidItem = new FeatureItemData
            {
                ItemName = UseDeviceUid,
                FeatureData = useDeviceUidTable
            };

            data.ItemData.Add(useDeviceUidItem.ItemName, useDeviceUidItem);
        }
    }

    private static void AddUseDynamicDateItem(FeatureData data)
    {
        // Same pattern as AddUseDeviceUidItem: one bool column, one row set to false, only when
        // the item is absent.
        if (!data.ItemData.ContainsKey(UseDynamicDateIndicator))
        {
            DataTable useDynamicDateTable = new DataTable(UseDynamicDateIndicator);
            useDynamicDateTable.Columns.Add(UseDynamicDateIndicator, typeof(bool));
            useDynamicDateTable.Rows.Add(USE_DYNAMIC_DATE_DEFAULT);
            FeatureItemData useDynamicDateItem = new FeatureItemData
            {
                ItemName = UseDynamicDateIndicator,
                FeatureData = useDynamicDateTable
            };
            data.ItemData.Add(useDynamicDateItem.ItemName, useDynamicDateItem);
        }
    }

    /// <summary>
    /// Adds a CCTPart209 item with one bool column and one false row, only when the item is absent.
    /// </summary>
    private static void AddCctPart209Item(FeatureData data)
    {
        if (!data.ItemData.ContainsKey(CCTPart209))
        {
            DataTable cctPart209Table = new DataTable(CCTPart209);
            cctPart209Table.Columns.Add(CCTPart209, typeof(bool));
            cctPart209Table.Rows.Add(USE_DEFAULT_CCT_PART_209);
            FeatureItemData cctPart209Item = new FeatureItemData
            {
                ItemName = CCTPart209,
                FeatureData = cctPart209Table
            };
            data.ItemData.Add(cctPart209Item.ItemName, cctPart209Item);
        }
    }

    #endregion
}
