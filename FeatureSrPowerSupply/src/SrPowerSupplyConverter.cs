/*
 * Moves stored power supply feature data between versions ArrayIndex.lw(0) and ArrayIndex.lw(1).
 * ConversionPossible is meant to be asked first: it rejects versions outside that range and, for a
 * downgrade to lw(0), requires that the data lose nothing. ConvertData then picks a direction.
 * Upgrading adds four boolean items, while downgrading only rewrites the version number. The
 * warnings list is not written to here.
 */
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

#pragma warning disable 1591

class SrPowerSupplyConverter : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        int version = data.FeatureVersion;
        // Both the stored and the requested version must lie from lw(0) to lw(1) inclusive.
        bool possible = version >= ArrayIndex.lw(0) && version <= ArrayIndex.lw(1)
                        && targetVersion >= ArrayIndex.lw(0) && targetVersion <= ArrayIndex.lw(1);

        // Only a downgrade whose target is lw(0) needs the extra data check.
        if (version > targetVersion && targetVersion == ArrayIndex.lw(0))
        {
            possible &= Convert1To0Possible(data);
        }

        return possible;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal versions also take the upgrade path, and because each item is added only when
        // missing, rerunning it keeps existing values.
        if (data.FeatureVersion <= targetVersion)
        {
            ConvertUp(data, targetVersion);
        }
        else
        {
            ConvertDown(data, targetVersion);
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this holds when Enabled exists and its first row is
    /// false, or when none of the four newer items exist. For example, Enabled true with
    /// SrPsuHeartBeat present gives false, and Enabled missing with no newer items gives true.
    /// </summary>
    private static bool Convert1To0Possible(FeatureData data) =>
        data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.Enabled) &&
        !(bool)data.ItemData[FeatureSet.SrPowerSupply.Enabled].FeatureData.Rows[0][
            FeatureSet.SrPowerSupply.Enabled]
        || !data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuCurrentSelect)
        && !data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuAutoDisable)
        && !data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuHeartBeat)
        && !data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuLastGasp);

    private static void ConvertUp(FeatureData data, int targetVersion)
    {
        if (targetVersion > ArrayIndex.lw(0))
        {
            Convert0To1(data);
        }
    }

    private static void ConvertDown(FeatureData data, int targetVersion)
    {
        // Only data stored at lw(1) is changed, and anything else is left as it is.
        if (data.FeatureVersion == ArrayIndex.lw(1) && targetVersion < ArrayIndex.lw(1))
        {
            Convert1To0(data);
        }
    }

    private static void Convert0To1(FeatureData data)
    {
        // The version is set first, and then each item is added as a one-column, one-row boolean
        // table named after that item.
        data.FeatureVersion = ArrayIndex.lw(1);
        ConvertSrPsuCurrentSelect_0To1(data);
        ConvertSrPsuAutoDisable_0To1(data);
        ConvertSrPsuHeartBeat_0To1(data);
        ConvertSrPsuLastGasp_0To1(data);
    }

    private static void Convert1To0(FeatureData data)
    {
        // The four items added on upgrade stay in ItemData, and only the version number drops.
        data.FeatureVersion = ArrayIndex.lw(0);
    }

    private static void ConvertSrPsuCurrentSelect_0To1(FeatureData data)
    {
        FeatureItemData itemData;
        if (!data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuCurrentSelect))
        {
            DataTable enabledTable = new DataTable(FeatureSet.SrPowerSupply.SrPsuCurrentSelect);
            enabledTable.Columns.Add(FeatureSet.SrPowerSupply.SrPsuCurrentSelect, typeof(bool));
            // The single row holds false, so upgraded data starts with this value false.
            enabledTable.Rows.Add(false);
            itemData = new FeatureItemData { ItemName = FeatureSet.SrPowerSupply.SrPsuCurrentSelect, FeatureData = enabledTable };
            data.ItemData.Add(itemData.ItemName, itemData);
        }
    }

    private static void ConvertSrPsuHeartBeat_0To1(FeatureData data)
    {
        FeatureItemData itemData;
        if (!data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuHeartBeat))
        {
            DataTable enabledTable = new DataTable(FeatureSet.SrPowerSupply.SrPsuHeartBeat);
            enabledTable.Columns.Add(FeatureSet.SrPowerSupply.SrPsuHeartBeat, typeof(bool));
            enabledTable.Rows.Add(false);
            itemData = new FeatureItemData { ItemName = FeatureSet.SrPowerSupply.SrPsuHeartBeat, FeatureData = enabledTable };
            data.ItemData.Add(itemData.ItemName, itemData);
        }
    }

    private static void ConvertSrPsuAutoDisable_0To1(FeatureData data)
    {
        FeatureItemData itemData;
        if (!data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuAutoDisable))
        {
            DataTable enabledTable = new DataTable(FeatureSet.SrPowerSupply.SrPsuAutoDisable);
            enabledTable.Columns.Add(FeatureSet.SrPowerSupply.SrPsuAutoDisable, typeof(bool));
            enabledTable.Rows.Add(false);
            itemData = new FeatureItemData { ItemName = FeatureSet.SrPowerSupply.SrPsuAutoDisable, FeatureData = enabledTable };
            data.ItemData.Add(itemData.ItemName, itemData);
        }
    }

    private static void ConvertSrPsuLastGasp_0To1(FeatureData data)
    {
        FeatureItemData itemData;
        if (!data.ItemData.ContainsKey(FeatureSet.SrPowerSupply.SrPsuLastGasp))
        {
            DataTable enabledTable = new DataTable(FeatureSet.SrPowerSupply.SrPsuLastGasp);
            enabledTable.Columns.Add(FeatureSet.SrPowerSupply.SrPsuLastGasp, typeof(bool));
            enabledTable.Rows.Add(false);
            itemData = new FeatureItemData { ItemName = FeatureSet.SrPowerSupply.SrPsuLastGasp, FeatureData = enabledTable };
            // The dictionary key is ItemName, which matches the table and column name.
            data.ItemData.Add(itemData.ItemName, itemData);
        }
    }
}
