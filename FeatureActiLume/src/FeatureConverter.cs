/*
 * Migrates this feature's stored settings between data versions 1 and 2. ConvertData compares the
 * data's current version with the target and calls at most one one-step converter. That converter
 * rebuilds the single-row general-values table with or without the retention-time column and
 * replaces the old item under the same key. It also sets the new version number, so the data
 * object is changed in place and nothing is returned.
 */
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;
using static Utility.FeatureSet;

internal class FeatureConverter : IFeatureConversion
{
    /// <summary>
    /// Reports every conversion as possible, whatever the data or target version.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return true;
    }
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Upgrades run only from version 1 and only one step: data at version 1 with target 3 ends
        // at version 2, and any other older version is left unchanged.
        if (data.FeatureVersion < targetVersion)
        {
            if (data.FeatureVersion == 1) // 1 => 2
                ConvertVersion1To2(data);
            return;
        }
        // Downgrades run only from version 2 to a target below 2; an equal version falls through
        // both checks and nothing changes.
        if (data.FeatureVersion > targetVersion)
        {
            if (data.FeatureVersion == 2 && targetVersion < 2) // 2 => 1
                ConvertVersion2To1(data);
            return;
        }
    }
    /// <summary>
    /// Rebuilds the general-values table with a sixth column for retention time, copying the five
    /// shared values from the first row of the old table and filling the new one with 0.
    /// </summary>
    static void ConvertVersion1To2(FeatureData data)
    {
        FeatureItemData fid;
        DataTable table = new DataTable(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);

        // Move all data from old featureItem to new featureItem.
        data.FeatureVersion = 2;
        table = new DataTable(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.HoldTimer, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimer, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.RetentionTime, typeof(int));
        fid = data.ItemData[Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues];
        // Values are passed in the column order set above, so adding or reordering a column must
        // change this list the same way.
        table.Rows.Add
        (
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.HoldTimer),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimer),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint),
            0
        );

        // The old item is removed first so the new one can be added under the same item name.
        data.ItemData.Remove(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);

        fid = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues,
            FeatureData = table
        };
        data.ItemData.Add(fid.ItemName, fid);
    }
    /// <summary>
    /// Rebuilds the table with only the five version-1 columns, copied from the first row; the
    /// retention-time value is dropped and any further rows are not carried over.
    /// </summary>
    static void ConvertVersion2To1(FeatureData data)
    {
        FeatureItemData fid;
        DataTable table = new DataTable(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);

        // Move all data from new featureItem to old featureItem.
        data.FeatureVersion = 1;
        table = new DataTable(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.HoldTimer, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimer, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp, typeof(int));
        table.Columns.Add(Utility.FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint, typeof(int));
        fid = data.ItemData[Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues];
        table.Rows.Add
        (
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.HoldTimer),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimer),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.ProlongTimeBackgroundLevel),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.LightStatusOnPowerUp),
            fid.FeatureData.Rows[0].Field<int>(Utility.FeatureSet.ActiLumeWirelessMode.CalibratedSetpoint)
        );

        data.ItemData.Remove(Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues);

        fid = new FeatureItemData()
        {
            ItemName = Utility.FeatureSet.ActiLumeWirelessMode.GeneralValues,
            FeatureData = table
        };
        data.ItemData.Add(fid.ItemName, fid);
    }
}
