using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using static Utility.FeatureSet;

/// <summary>
/// Moves stored corridor feature data between versions by rewriting FeatureVersion and adding or
/// removing items step by step.
/// </summary>
internal class CorridorFeatureConverter : IFeatureConversion
{
    private const int INFINITE_VALUE = 255;

    /// <summary>
    /// Determines if a conversion can be made between the current data stored and the target version.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    /// <param name="targetVersion">Target feature version that the device uses.</param>
    /// <returns>True is conversion is possible, else false.</returns>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        // This source and target pair is refused even though both versions fall inside the range
        // accepted below.
        if (data.FeatureVersion == ValueProvider.oa(2) && targetVersion == ValueProvider.oa(3))
        {
            return false;
        }

        // Apart from the pair above, both versions must lie between oa(2) and oa(4) inclusive.
        if (data.FeatureVersion < ValueProvider.oa(2))
        {
            return false;
        }

        if (data.FeatureVersion > ValueProvider.oa(4))
        {
            return false;
        }

        if (targetVersion < ValueProvider.oa(2))
        {
            return false;
        }

        return targetVersion <= ValueProvider.oa(4);
    }

    /// <summary>
    /// Converts the feature data from the current version to the target version.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    /// <param name="targetVersion">Target feature version that the device uses.</param>
    /// <param name="warnings">A message to display to the user when this method returns, if conversion is
    /// not possible this message will be displayed. Use string.empty if there is no warning.</param>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // When the versions are equal, neither branch runs and the data is left unchanged.
        if (data.FeatureVersion < targetVersion)
        {
            //go up if device file is older that feature
            ConvertUp(data, targetVersion);
        }
        else if (data.FeatureVersion > targetVersion)
        {
            //go down if device file is newer than feature
            ConvertDown(data, targetVersion);
        }
    }

    /// <summary>
    /// Converts the feature data up to the target version.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    /// <param name="targetVersion">Target feature version that the device uses.</param>
    private void ConvertUp(FeatureData data, int targetVersion)
    {
        // Each check reads data.FeatureVersion, which the previous step may just have rewritten,
        // so one call can chain several steps. Reordering these checks changes which chains
        // happen.
        if (data.FeatureVersion == ValueProvider.oa(2) && targetVersion >= ValueProvider.oa(0))
        {
            ConvertV1ToV3(data);
        }
        if (data.FeatureVersion == ValueProvider.oa(3) && targetVersion > ValueProvider.oa(3))
        {
            ConvertV2ToV3(data);
        }
        if (data.FeatureVersion == ValueProvider.oa(0) && targetVersion > ValueProvider.oa(0))
        {
            ConvertV3ToV4(data);
        }
    }

    /// <summary>
    /// Converts the feature data down to the target version.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    /// <param name="targetVersion">Target feature version that the device uses.</param>
    private void ConvertDown(FeatureData data, int targetVersion)
    {
        // ConvertV4ToV3 sets the version to oa(0), so the next check can lower it further when the
        // target is below oa(0).
        if (data.FeatureVersion == ValueProvider.oa(4))
        {
            ConvertV4ToV3(data);
        }
        if (data.FeatureVersion == ValueProvider.oa(0) && targetVersion < ValueProvider.oa(0))
        {
            ConvertV3ToV2(data);
        }
    }

    /// <summary>
    /// Raises the version of V1 feature data to V3 without changing its items.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    private void ConvertV1ToV3(FeatureData data)
    {
        data.FeatureVersion = ValueProvider.oa(0);
    }

    /// <summary>
    /// Converts the feature data from V2 to V3.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    private void ConvertV2ToV3(FeatureData data)
    {
        data.FeatureVersion = ValueProvider.oa(0);
        //add corridor time fade delay
        DataTable corridorTable = new DataTable(CorridorMode.FadeDelayTime);
        // The table name, column name and item key are all FadeDelayTime, and the new item starts
        // with a single row holding 0.
        corridorTable.Columns.Add(CorridorMode.FadeDelayTime, typeof(int));
        corridorTable.Rows.Add(0); //value 0
        FeatureItemData item = new FeatureItemData()
        {
            ItemName = CorridorMode.FadeDelayTime,
            FeatureData = corridorTable
        };
        data.ItemData.Add(item.ItemName, item);
    }

    /// <summary>
    /// Lowers the version of V3 feature data to V2 and removes the fade delay item.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    private void ConvertV3ToV2(FeatureData data)
    {
        data.FeatureVersion = ValueProvider.oa(3);
        //remove corridor time fade delay
        data.ItemData.Remove(CorridorMode.FadeDelayTime);
    }

    /// <summary>
    /// Converts the feature data from V3 to V4.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    private void ConvertV3ToV4(FeatureData data)
    {
        data.FeatureVersion = ValueProvider.oa(4);
        //change activation time to enabled bool
        FeatureItemData oldActivationItem = data.ItemData[CorridorMode.ActivationTime];
        int oldValue = (int)oldActivationItem.FeatureData.Rows[0][CorridorMode.ActivationTime];
        // INFINITE_VALUE maps to disabled and any other value to enabled, e.g. 255 gives false and
        // 30 gives true.
        bool enabled = (oldValue != INFINITE_VALUE) ? true : false;

        DataTable enableTable = new DataTable(CorridorMode.Enabled);
        enableTable.Columns.Add(CorridorMode.Enabled, typeof(bool));
        enableTable.Rows.Add(enabled);
        FeatureItemData newActivationItem = new FeatureItemData()
        {
            ItemName = CorridorMode.Enabled,
            FeatureData = enableTable
        };
        // The ActivationTime item is kept alongside the new Enabled item, so converting back down
        // only needs to remove Enabled.
        data.ItemData.Add(newActivationItem.ItemName, newActivationItem);
    }

    /// <summary>
    /// Converts the feature data from V4 to V3.
    /// </summary>
    /// <param name="data">Data stored on the device in the device file.</param>
    private void ConvertV4ToV3(FeatureData data)
    {
        // Only Enabled is removed. ActivationTime stays from the earlier upward conversion.
        data.FeatureVersion = ValueProvider.oa(0);
        //remove enabled
        data.ItemData.Remove(CorridorMode.Enabled);
    }
}
