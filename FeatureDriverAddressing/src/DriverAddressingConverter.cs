#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;


#endregion Using Directives


/// <summary>
/// Moves saved driver addressing data between feature versions 1 and 2. Version 2 adds the
/// Personality item; version 1 has none.
/// </summary>
internal class DriverAddressingConverter : IFeatureConversion
{

    #region Functions

    /// <summary>
    /// Only versions 1 and 2 are known; any other source or target version is refused.
    /// </summary>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        switch (data.FeatureVersion)
        {
            case 1:
                switch (targetVersion)
                {
                    case 1:
                        return true;

                    case 2:
                        return true;

                    default:
                        return false;
                }

            case 2:
                switch (targetVersion)
                {
                    case 1:
                        // Without a Personality item there is nothing to lose when downgrading.
                        if (!data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
                        {
                            return true;
                        }
                        // Throws if the Personality table has no row; the value must be stored
                        // as a byte.
                        FeatureItemData personality = data.ItemData[FeatureSet.DriverAddressing.Personality];
                        // Version 1 can only stand for personality 1, so a higher personality
                        // would be lost when downgrading and the step is refused.
                        if ((byte)personality.FeatureData.Rows[0][FeatureSet.DriverAddressing.Personality] > 1)
                        {
                            return false;
                        }
                        return true;

                    case 2:
                        return true;

                    default:
                        return false;
                }

            default:
                return false;

        }//switch (data.FeatureVersion)
    }

    /// <summary>
    /// Converts the actual feature data to an older or a newer version
    /// </summary>
    /// <param name="data">Data which should be converted</param>
    /// <param name="targetVersion">Target version to which the data should be converted</param>
    /// <param name="warnings">Is filled with a warning text message if a warning should be displayed to the user</param>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Equal versions fall through both checks and leave the data unchanged. The warnings list
        // is never filled here.
        if (data.FeatureVersion < targetVersion)
        {
            Update(data, targetVersion);
        }

        if (data.FeatureVersion > targetVersion)
        {
            Downgrade(data, targetVersion);
        }
    }

    /// <summary>
    /// Converts the feature data from an older to a newer version
    /// </summary>
    /// <param name="data">Data which should be converted to a newer version</param>
    /// <param name="targetVersion">Target version to which the data should be converted</param>
    private void Update(FeatureData data, int targetVersion)
    {
        // Only a single step is defined, so any target above 1 ends at version 2.
        switch (data.FeatureVersion)
        {
            //Feature version 1 to 2
            case 1:
                if (targetVersion > 1)
                {
                    Update_1_to_2(data);
                }
                break;
        }
    }

    /// <summary>
    /// Converts the feature data from a newer to an older version
    /// </summary>
    /// <param name="data">Data which should be converted to an older version</param>
    /// <param name="targetVersion">Target version to which the data should be converted</param>
    private void Downgrade(FeatureData data, int targetVersion)
    {
        switch (data.FeatureVersion)
        {

            case 2:
                if (targetVersion < 2)
                {
                    Downgrade_2_to_1(data);
                }
                break;

        }//switch (data.FeatureVersion)
    }

    /// <summary>
    /// Updates the given feature data from version 1 to 2
    /// </summary>
    /// <param name="data">Data which should be udated</param>

    private void Update_1_to_2(FeatureData data)
    {
        //DriverAddressing data from version 1 doesn't have item personality, therefore create one
        //and fill it with value 1
        if (!data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
        {
            // The new table matches the layout written by the handler: one Byte column named after
            // the item and a single row. The handler reads it back with a byte cast.
            FeatureItemData personality = new FeatureItemData();
            DataTable personalityDataTable = new DataTable(FeatureSet.DriverAddressing.Personality);
            personalityDataTable.Columns.Add(FeatureSet.DriverAddressing.Personality, typeof(Byte));
            personalityDataTable.Rows.Add((byte)1);
            personality.ItemName = FeatureSet.DriverAddressing.Personality;
            personality.FeatureData = personalityDataTable;

            data.ItemData.Add(personality.ItemName, personality);
        }

        // Set even when the item already existed, so version 1 data with a stray Personality item
        // keeps that item.
        data.FeatureVersion = 2;
    }

    /// <summary>
    /// Downgrades the given feature data from version 2 to 1
    /// </summary>
    /// <param name="data">Data which should be downgraded</param>

    private void Downgrade_2_to_1(FeatureData data)
    {
        // The version is set before the removal. ConversionPossible has already made sure the
        // personality was at most 1, so nothing meaningful is dropped.
        data.FeatureVersion = 1;

        //Item personality doesn't exist in version 1 and will be removed if it exists
        if (data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
        {
            data.ItemData.Remove(FeatureSet.DriverAddressing.Personality);
        }

    }

    #endregion

}//internal class DriverAddressingConverter : IFeatureConversion
