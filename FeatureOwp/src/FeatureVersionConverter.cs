/*
 * Decides whether stored Owp feature data can move between format versions 1 through 8, and
 * upgrades it in place. Moves are allowed only upward and never from 1 to exactly 2. An upgrade
 * runs a cascade of single-step converters, and each step sets data.FeatureVersion so the next
 * check in ConvertData picks up where it left off. Only the steps out of versions 1 and 2 reshape
 * the items, turning a boolean Enabled item into an EnabledFeatures list and, when disabled, an
 * empty Password.
 */
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

class FeatureVersionConverter : IFeatureConversion
{
    /// <summary>
    /// Examples: 1 to 2 is false, 3 to 1 is false, 5 to 5 is true (ConvertData then changes
    /// nothing), 1 to 8 is true, and 9 to 9 is false because both versions must lie in 1..8.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        return !(data.FeatureVersion == 1 && targetVersion == 2) && !(data.FeatureVersion <= 8 && targetVersion < data.FeatureVersion) &&
               (data.FeatureVersion >= 1 && data.FeatureVersion <= 8 && targetVersion >= 1 && targetVersion <= 8);
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // The blocks must stay in ascending order: converting 1 to 5 runs 1To3, then 3To4 sees
        // version 3, then 4To5; a target of 2 from version 1 matches no block.
        if (data.FeatureVersion < targetVersion)
        {
            if (data.FeatureVersion == 1 && targetVersion > 2)
            {
                ConvertVersion1To3(data);
            }

            if (data.FeatureVersion == 2 && targetVersion > 2)
            {
                ConvertVersion2To3(data);
            }

            if (data.FeatureVersion == 3 && targetVersion > 3)
            {
                ConvertVersion3To4(data);
            }

            if (data.FeatureVersion == 4 && targetVersion > 4)
            {
                ConvertVersion4To5(data);
            }

            if (data.FeatureVersion == 5 && targetVersion > 5)
            {
                ConvertVersion5To6(data);
            }

            if (data.FeatureVersion == 6)
            {
                if (targetVersion > 6)
                {
                    ConvertVersion6To7(data);
                }
            }

            if (data.FeatureVersion == 7)
            {
                if (targetVersion > 7)
                {
                    ConvertVersion7To8(data);
                }
            }
        }
    }

    static void ConvertVersion1To3(FeatureData data)
    {
        data.FeatureVersion = 3;

        // Reads the old flag from the first row of the Enabled item, which must exist and hold a
        // bool for the cast; version 1 data enables six feature ids.
        ConvertEnabledToFeatureSelection(data, new List<string>{FeatureSet.BriretecMin.FeatureId, FeatureSet.Lanralin.FeatureId, FeatureSet.FenraraIndoor.FeatureId, FeatureSet.FenraraOutdoor.FeatureId, FeatureSet.Clo.FeatureId, FeatureSet.CloLite.FeatureId}, (bool)data.ItemData[FeatureSet.Owp.Enabled].FeatureData.Rows[0][FeatureSet.Owp.Enabled]);
        // Enabled is dropped so the converted data carries only the new items.
        data.ItemData.Remove(FeatureSet.Owp.Enabled);
    }

    static void ConvertVersion2To3(FeatureData data)
    {
        data.FeatureVersion = 3;

        // Same as the version 1 step except that MinDimLevelOneToTenVolt is added to the list,
        // seven ids in all.
        ConvertEnabledToFeatureSelection(data, new List<string> { FeatureSet.BriretecMin.FeatureId, FeatureSet.Lanralin.FeatureId, FeatureSet.FenraraIndoor.FeatureId, FeatureSet.FenraraOutdoor.FeatureId, FeatureSet.Clo.FeatureId, FeatureSet.CloLite.FeatureId, FeatureSet.MinDimLevelOneToTenVolt.FeatureId }, (bool)data.ItemData[FeatureSet.Owp.Enabled].FeatureData.Rows[0][FeatureSet.Owp.Enabled]);
        data.ItemData.Remove(FeatureSet.Owp.Enabled);
    }

    static void ConvertVersion3To4(FeatureData data)
    {
        // Steps from version 3 upward only raise the version number and leave the item data as it
        // is.
        data.FeatureVersion = 4;
    }

    static void ConvertVersion4To5(FeatureData data)
    {
        data.FeatureVersion = 5;
    }

    static void ConvertVersion5To6(FeatureData data)
    {
        data.FeatureVersion = 6;
    }

    static void ConvertVersion6To7(FeatureData data)
    {
        data.FeatureVersion = 7;
    }

    static void ConvertVersion7To8(FeatureData data)
    {
        data.FeatureVersion = 8;
    }

    static void ConvertEnabledToFeatureSelection(FeatureData data, List<string> owpFeatures, bool owpEnabled)
    {
        // The table and its single column share the EnabledFeatures name, and each row holds one
        // feature id.
        DataTable featureTable = new DataTable(FeatureSet.Owp.EnabledFeatures);
        featureTable.Columns.Add(FeatureSet.Owp.EnabledFeatures, typeof(string));
        FeatureItemData enabledFeatureData;

        if (owpEnabled)
        {
            // Add the OWP selection data
            foreach (string feature in owpFeatures)
            {
                featureTable.Rows.Add(feature);
            }
        }
        else
        {
            // A disabled OWP is stored as an empty password without any selected features
            DataTable password = new DataTable(FeatureSet.Owp.Password);
            password.Columns.Add(FeatureSet.Owp.Password, typeof(string));

            password.Rows.Add(string.Empty);

            FeatureItemData passwordItemData = new FeatureItemData
            {
                ItemName = FeatureSet.Owp.Password,
                FeatureData = password
            };

            data.ItemData.Add(passwordItemData.ItemName, passwordItemData);
        }

        // Added in both branches, so disabled data still gets an EnabledFeatures item, just with
        // no rows.
        enabledFeatureData = new FeatureItemData
        {
            ItemName = FeatureSet.Owp.EnabledFeatures,
            FeatureData = featureTable
        };

        data.ItemData.Add(enabledFeatureData.ItemName, enabledFeatureData);
    }
}
