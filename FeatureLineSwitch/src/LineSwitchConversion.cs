using System.Collections.Generic;
using System.Linq;
using Utility;
using FeatureGenerics.Interfaces;
using FeatureGenerics.DataHandler;
using System.Data;

/// <summary>
/// This class contains methods to convert data for this feature between any two supported versions.
/// </summary>
class LineSwitchConversion : IFeatureConversion
{
    private const int VersionOne = 1;
    private const int VersionTwo = 2;
    private const int VersionThree = 3;

    /// <summary>
    /// Returns true if data conversion is possible.
    /// </summary>
    /// <param name="data"> data to convert </param>
    /// <param name="targetVersion"> version to convert the data to </param>
    /// <returns> true if conversion is possible. false otherwise. </returns>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // Both the source and target versions must lie between one and the highest version from
        // ConstantLookup.oi(1), inclusive; anything outside that range is refused.
        if (data.FeatureVersion >= VersionOne && data.FeatureVersion <= ConstantLookup.oi(1))
        {
            if (targetVersion >= VersionOne && targetVersion <= ConstantLookup.oi(1))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Converts data from the higher to the lower version and also from the lower version to higher version.
    /// </summary>
    /// <param name="data"> data to convert </param>
    /// <param name="targetVersion"> target version of the data to be converted. </param>
    /// <param name="warnings"> conversion warnings </param>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {

        // Downward conversion returns at once, so a single call never goes both down and up.
        if (data.FeatureVersion > targetVersion)
        {
            ConvertDataToLowerVersion(data, targetVersion);
            return;
        }

        // Equal versions also land here, which lets data already at the highest version gain
        // missing level two items.
        if (data.FeatureVersion <= targetVersion)
        {
            ConvertDataToHigherVersion(data, targetVersion);
        }
    }

    /// <summary>
    /// Converts data from higher to lower versions.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="targetVersion"></param>
    private static void ConvertDataToLowerVersion(FeatureData data, int targetVersion)
    {
        // The checks run in descending order and each step lowers FeatureVersion, so three to one
        // passes through both blocks in one call.
        if (data.FeatureVersion == ConstantLookup.oi(1) && data.FeatureVersion > VersionThree && targetVersion <= VersionThree)
        {
            data.FeatureVersion = VersionThree;
            data.ItemData.Remove(FeatureSet.LineSwitch.LevelTwoEnabled);
            data.ItemData.Remove(FeatureSet.LineSwitch.LevelTwoDelayTime);
            data.ItemData.Remove(FeatureSet.LineSwitch.LevelTwoValue);
        }

        if (data.FeatureVersion == VersionThree && targetVersion < VersionThree)
        {
            ConvertDataFromVersionThreeToVersionTwo(data);
        }

        if (data.FeatureVersion == VersionTwo && targetVersion < VersionTwo)
        {
            // Dropping to version one discards the fade timing values; they are not kept anywhere.
            ConvertDataFromVersionTwoToVersionOne(data);
        }
    }


    /// <summary>
    /// Converts data features from lower to higher versions.
    /// </summary>
    /// <param name="data"></param>
    /// <param name="targetVersion"></param>
    private static void ConvertDataToHigherVersion(FeatureData data, int targetVersion)
    {
        // The steps run in ascending order and each raises FeatureVersion, so one to the highest
        // version chains through every block in a single call.
        if (data.FeatureVersion == VersionOne && targetVersion > VersionOne)
        {
            ConvertDataFromVersionOneToVersionTwo(data);
        }

        if (data.FeatureVersion == VersionTwo && targetVersion > VersionTwo)
        {
            ConvertDataFromVersionTwoToVersionThree(data);
        }

        if (data.FeatureVersion == VersionThree && targetVersion > VersionThree)
        {
            // Moving past version three adds the level two items and sets the version to the
            // highest value.
            ConvertDataToLevelTwoVersion(data);
        }

        // Runs even when no step above applied, covering data stamped with the highest version but
        // stored without level two items.
        if (data.FeatureVersion == ConstantLookup.oi(1))
        {
            EnsureLevelTwoData(data);
        }
    }

    /// <summary>
    /// Converts the line switch data from version two to version one
    /// </summary>
    /// <param name="data"></param>
    private static void ConvertDataFromVersionTwoToVersionOne(FeatureData data)
    {
        data.FeatureVersion = VersionOne;
        // Remove on a dictionary-like collection does nothing if the key is absent, so a version
        // two record lacking fade values still converts.
        data.ItemData.Remove(FeatureSet.LineSwitch.FadeValues);
    }

    /// <summary>
    /// Converts the line switch data from version one to version two
    /// </summary>
    /// <param name="data"></param>
    private static void ConvertDataFromVersionOneToVersionTwo(FeatureData data)
    {
        data.FeatureVersion = VersionTwo;

        DataTable fadeValuesTable = new DataTable(FeatureSet.LineSwitch.FadeValues);
        fadeValuesTable.Columns.Add(FeatureSet.LineSwitch.FadeOnTime, typeof(int));
        fadeValuesTable.Columns.Add(FeatureSet.LineSwitch.SwitchOffDelayTime, typeof(int));
        fadeValuesTable.Columns.Add(FeatureSet.LineSwitch.FadeOffTime, typeof(int));

        // Version one data had no fade timing, so one row with zero on time, zero off delay and
        // zero off time stands in for it.
        fadeValuesTable.Rows.Add(0, 0, 0);


        FeatureItemData fadeValuesData = new FeatureItemData() { ItemName = FeatureSet.LineSwitch.FadeValues, FeatureData = fadeValuesTable };
        // Add throws if a fade values item already exists, so this step expects version one data
        // without one.
        data.ItemData.Add(fadeValuesData.ItemName, fadeValuesData);

    }


    /// <summary>
    /// Adds the level two data if it is missing
    /// </summary>
    /// <param name="data"></param>
    private static void EnsureLevelTwoData(FeatureData data)
    {
        // Only the enabled item is checked; if it is missing but the delay or value item exists,
        // the following Add throws on the duplicate key.
        if (!data.ItemData.ContainsKey(FeatureSet.LineSwitch.LevelTwoEnabled))
            ConvertDataToLevelTwoVersion(data);
    }

    /// <summary>
    /// Converts the line switch data from version three to version two
    /// </summary>
    /// <param name="data"></param>
    private static void ConvertDataFromVersionThreeToVersionTwo(FeatureData data)
    {
        // Versions two and three hold the same items here, so only the version number changes.
        data.FeatureVersion = VersionTwo;
    }

    /// <summary>
    /// Converts the line switch data from version two to version three
    /// </summary>
    /// <param name="data"></param>
    private static void ConvertDataFromVersionTwoToVersionThree(FeatureData data)
    {
        data.FeatureVersion = VersionThree;
    }

    /// <summary>
    /// Converts the line switch data to the version holding the level two data
    /// </summary>
    /// <param name="data"></param>
    private static void ConvertDataToLevelTwoVersion(FeatureData data)
    {
        DataTable levelTwoEnabledTable, levelTwoDelayTimeTable, levelTwoValueTable;
        FeatureItemData levelTwoEnabledData, levelTwoDelayTimeData, levelTwoValueData;
        // The version is set before the items are added, so if an Add throws the version is
        // already raised while the items are incomplete.
        data.FeatureVersion = ConstantLookup.oi(1);

        levelTwoEnabledTable = new DataTable(FeatureSet.LineSwitch.LevelTwoEnabled);
        levelTwoEnabledTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoEnabled, typeof(bool));
        // Level two starts disabled, with zero delay and zero value below, so converted data
        // behaves as before until someone enables it.
        levelTwoEnabledTable.Rows.Add(false);

        levelTwoEnabledData = new FeatureItemData() { ItemName = FeatureSet.LineSwitch.LevelTwoEnabled, FeatureData = levelTwoEnabledTable };
        data.ItemData.Add(levelTwoEnabledData.ItemName, levelTwoEnabledData);


        levelTwoDelayTimeTable = new DataTable(FeatureSet.LineSwitch.LevelTwoDelayTime);
        levelTwoDelayTimeTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoDelayTime, typeof(int));
        levelTwoDelayTimeTable.Rows.Add(0);

        levelTwoDelayTimeData = new FeatureItemData() { ItemName = FeatureSet.LineSwitch.LevelTwoDelayTime, FeatureData = levelTwoDelayTimeTable };
        data.ItemData.Add(levelTwoDelayTimeData.ItemName, levelTwoDelayTimeData);

        levelTwoValueTable = new DataTable(FeatureSet.LineSwitch.LevelTwoValue);
        levelTwoValueTable.Columns.Add(FeatureSet.LineSwitch.LevelTwoValue, typeof(int));
        levelTwoValueTable.Rows.Add(0);

        levelTwoValueData = new FeatureItemData() { ItemName = FeatureSet.LineSwitch.LevelTwoValue, FeatureData = levelTwoValueTable };
        data.ItemData.Add(levelTwoValueData.ItemName, levelTwoValueData);
    }

}
