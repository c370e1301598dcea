using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// Conversion for the Occupancy Daylight feature:
/// Version 0 => 1 : The occupancy mode and eco level items are added.
/// Version 1 => 0 : The occupancy mode and eco level items are removed.
/// </summary>
internal class OccupancyDaylightConversion : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // Only versions 0 and 1 are known, for both source and target, so negative or higher
        // versions are refused.
        return data.FeatureVersion >= 0 && data.FeatureVersion <= 1
            && targetVersion >= 0 && targetVersion <= 1;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal versions leave the data untouched. With only two versions, each direction needs a
        // single step.
        if (data.FeatureVersion == targetVersion) return;

        if (data.FeatureVersion == 0)
        {
            if (targetVersion > 0) ConvertFeatureVersion00To01(data);
            return;
        }
        if (data.FeatureVersion == 1)
        {
            if (targetVersion < 1) ConvertFeatureVersion01To00(data);
            return;
        }
    }

    /// <summary>
    /// Occupancy Daylight version conversion from version 00 to 01.
    /// Adds the occupancy mode and the eco level items, each holding
    /// a single 8-bit value initialized to zero.
    /// </summary>
    /// <param name="data"></param>
    static void ConvertFeatureVersion00To01(FeatureData data)
    {
        data.FeatureVersion = 1;

        // Each added item is a one-row, one-column byte table. The table name, column name and
        // item name are all the same, and the value starts at 0.
        DataTable table = new DataTable(FeatureSet.OccupancyDaylight.OccupancyMode);
        table.Columns.Add(FeatureSet.OccupancyDaylight.OccupancyMode, typeof(byte));
        table.Rows.Add((byte)0);

        // new version
        FeatureItemData occMode = new FeatureItemData()
                        {
                            ItemName = FeatureSet.OccupancyDaylight.OccupancyMode,
                            FeatureData = table
                        };

        data.ItemData.Add(occMode.ItemName, occMode);

        DataTable ecoTable = new DataTable(FeatureSet.OccupancyDaylight.EcoLevel);
        ecoTable.Columns.Add(FeatureSet.OccupancyDaylight.EcoLevel, typeof(byte));
        ecoTable.Rows.Add((byte)0);
        FeatureItemData ecoLevel = new FeatureItemData() { ItemName = FeatureSet.OccupancyDaylight.EcoLevel, FeatureData = ecoTable };

        data.ItemData.Add(ecoLevel.ItemName, ecoLevel);
    }

    static void ConvertFeatureVersion01To00(FeatureData data)
    {
        data.FeatureVersion = 0;
        
        // Each removal is guarded, so version 1 data that lacks either item still converts to
        // version 0 without failing.
        if(data.ItemData.ContainsKey(FeatureSet.OccupancyDaylight.OccupancyMode))
        {
            data.ItemData.Remove(FeatureSet.OccupancyDaylight.OccupancyMode);
        }

        if (data.ItemData.ContainsKey(FeatureSet.OccupancyDaylight.EcoLevel))
        {
            data.ItemData.Remove(FeatureSet.OccupancyDaylight.EcoLevel);
        }
    }
}
