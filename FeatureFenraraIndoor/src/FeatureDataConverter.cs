/*
 * Converts a FeatureData between versions 1 and 4, one version step at a time, up or down. Each
 * step sets FeatureVersion itself, and Upgrade and Downgrade test that field again after each
 * step, so the steps chain until the target is reached. Going from 2 to 3 rebuilds the Values
 * table with an EmergencyFeedback column set to true. Going from 3 to 4 adds a
 * LedLightEnginesEnabled item set to false. The downgrade steps remove these again, and the steps
 * between 1 and 2 change only the number.
 */
using System.Collections.Generic;
using System.Data;

using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureFenraraIndoor;

using Utility;
using DeviceLayerInterface;

internal class FeatureDataConverter : IFeatureConversion
{
    /// <summary>
    /// Both versions must lie in 1..4 inclusive, so 0 or 5 on either side is refused. Equal
    /// versions are accepted, and ConvertData then leaves the data as it is.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return data.FeatureVersion >= 1 && data.FeatureVersion <= 4
            && targetVersion >= 1 && targetVersion <= 4;
    }

    /// <summary>
    /// Nothing is done when the two versions are equal.
    /// </summary>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        if (data.FeatureVersion < targetVersion)
        {
            Upgrade(data, targetVersion);
        }
        else if (data.FeatureVersion > targetVersion)
        {
            Downgrade(data, targetVersion);
        }
    }

    /// <summary>
    /// A step runs only if FeatureVersion, as set by the step before it, matches its start. For 1
    /// to 3: 1→2 sets 2, then 2→3 runs because 3 &gt; 2, then 3→4 is skipped because 3 is not &gt;
    /// 3. The first step needs no target check, since this is only reached when version &lt;
    /// target.
    /// </summary>
    private static void Upgrade(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 1)
        {
            FromVersion1ToVersion2(data);
        }

        if (data.FeatureVersion == 2 && targetVersion > 2)
        {
            FromVersion2ToVersion3(data);
        }

        if (data.FeatureVersion == 3 && targetVersion > 3)
        {
            FromVersion3ToVersion4(data);
        }
    }

    /// <summary>
    /// Mirrors Upgrade. For 4 to 2: 4→3 runs, then 3→2 runs because 2 &lt; 3, then 2→1 is skipped
    /// because 2 is not &lt; 2.
    /// </summary>
    private static void Downgrade(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion == 4)
        {
            FromVersion4ToVersion3(data);
        }

        if (data.FeatureVersion == 3 && targetVersion < 3)
        {
            FromVersion3ToVersion2(data);
        }

        if (data.FeatureVersion == 2 && targetVersion < 2)
        {
            FromVersion2ToVersion1(data);
        }
    }

    /// <summary>
    /// Versions 1 and 2 share one data layout.
    /// </summary>
    private static void FromVersion1ToVersion2(FeatureData data)
    {
        data.FeatureVersion = 2;
    }

    private static void FromVersion2ToVersion3(FeatureData data)
    {
        DataTable table;
        int minimumIntensityPower;
        int maximumIntensityRequestId;
        int maximumIntensityReportId;
        int maximumIntensityDeviceId;
        int maximumIntensityCoreModelId;
        int deviceNumber;
        DataTable convertedTable;

        // The version is set before the table is read and rebuilt.
        data.FeatureVersion = 3;

        // Only row 0 is read. It must exist and hold int values in these six columns, or the
        // indexer or the cast throws.
        table = data.ItemData[FeatureSet.FenraraIndoor.Values].FeatureData;
        minimumIntensityPower = (int)table.Rows[0][FENRARAIndoorVariableDefinitions.MinimumIntensityPower];
        maximumIntensityRequestId = (int)table.Rows[0][FENRARAIndoorVariableDefinitions.MaximumIntensityRequestId];
        maximumIntensityReportId = (int)table.Rows[0][FENRARAIndoorVariableDefinitions.MaximumIntensityReportId];
        maximumIntensityDeviceId = (int)table.Rows[0][FENRARAIndoorVariableDefinitions.MaximumIntensityDeviceId];
        maximumIntensityCoreModelId = (int)table.Rows[0][FENRARAIndoorVariableDefinitions.MaximumIntensityCoreModelId];
        deviceNumber = (int)table.Rows[0][FENRARAIndoorVariableDefinitions.DeviceNumber];

        // A new table replaces the old one, so any further rows or columns of the version 2 table
        // are not carried over. The values given to Rows.Add are positional and must follow the
        // order in which the columns are added.
        convertedTable = new DataTable();
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.MinimumIntensityPower, typeof(int));
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.MaximumIntensityRequestId, typeof(int));
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.MaximumIntensityReportId, typeof(int));
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.MaximumIntensityDeviceId, typeof(int));
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.MaximumIntensityCoreModelId, typeof(int));
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.DeviceNumber, typeof(int));
        convertedTable.Columns.Add(FENRARAIndoorVariableDefinitions.EmergencyFeedback, typeof(bool));
        convertedTable.Rows.Add(minimumIntensityPower, maximumIntensityRequestId, maximumIntensityReportId, maximumIntensityDeviceId, maximumIntensityCoreModelId, deviceNumber, true);

        data.ItemData[FeatureSet.FenraraIndoor.Values].FeatureData = convertedTable;
    }

    private static void FromVersion3ToVersion4(FeatureData data)
    {
        data.FeatureVersion = 4;

        // The new item and its one-column table are both named LedLightEnginesEnabled, and the
        // item holds one row with the value false.
        var presetsTable = new DataTable(FeatureSet.FenraraIndoor.LedLightEnginesEnabled);
        presetsTable.Columns.Add(FeatureSet.FenraraIndoor.LedLightEnginesEnabled, typeof(bool));
        presetsTable.Rows.Add(false);

        var itemData = new FeatureItemData { ItemName = FeatureSet.FenraraIndoor.LedLightEnginesEnabled, FeatureData = presetsTable };
        data.ItemData.Add(itemData.ItemName, itemData);
    }

    /// <summary>
    /// Removes the item that FromVersion3ToVersion4 added, keyed by its ItemName.
    /// </summary>
    private static void FromVersion4ToVersion3(FeatureData data)
    {
        data.FeatureVersion = 3;
        data.ItemData.Remove(FeatureSet.FenraraIndoor.LedLightEnginesEnabled);
    }

    /// <summary>
    /// Unlike the upgrade, this edits the existing Values table in place and drops only the
    /// EmergencyFeedback column.
    /// </summary>
    private static void FromVersion3ToVersion2(FeatureData data)
    {
        data.FeatureVersion = 2;

        DataTable table = data.ItemData[FeatureSet.FenraraIndoor.Values].FeatureData;
        table.Columns.Remove(FENRARAIndoorVariableDefinitions.EmergencyFeedback);
    }

    private static void FromVersion2ToVersion1(FeatureData data)
    {
        data.FeatureVersion = 1;
    }
}
