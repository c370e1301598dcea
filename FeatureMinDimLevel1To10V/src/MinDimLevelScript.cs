using DeviceLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using CommLayer;
using Utility;
using CommLayerInterface;
using FeatureGenerics;

/// <summary>
/// Base for min dim level writes; keeps one single-column table per value in FeatureData, keyed by
/// the FeatureSet name.
/// </summary>
internal abstract class MinDimLevelScript: FeatureScript
{
    protected MinDimLevelScript(ICommunicationManager commManager) :
        base(commManager)
    {
        // The table name, column name and FeatureData key are the same string, so lookups by that
        // name find both.
        DataTable tableMinDimLevel = new DataTable(
            FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);

        tableMinDimLevel.Columns.Add(
            Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
            typeof(int));

        FeatureData.Add(
            Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
            tableMinDimLevel);

        DataTable tableEnabled = new DataTable(
            Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled);

        tableEnabled.Columns.Add(
            Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled,
            typeof(bool));

        FeatureData.Add(Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled,
            tableEnabled);
    }

    /// <summary>
    /// Clears pending min dim levels, then queues the read; subclasses are expected to add the new
    /// row in ReadMinDimLevel.
    /// </summary>
    internal void ApplyDeviceState(NetworkNode node)
    {
        // all of the te devices use the columns of the table
        // to represent what the device is to be changed to
        // there is only ever 1 column per table
        // the row of the table represent the different options
        // the device can be changed to

        // as there is only ever one option, we clear the data
        // so that there is never more than one row
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel].Clear();

        // add this action to the queue
        // once this action is complete
        // when it is next in the queue
        // it will call the child action
        QueueAction(() => ReadMinDimLevel(node),
        Utility.FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
        ReadWriteStatus.Read,
        node);
    }

    internal abstract void SetMinDimLevel(int minDimLevel,
                                          NetworkNode node);

    /// <summary>
    /// The Enabled table is never cleared here, so rows build up on repeated calls.
    /// </summary>
    protected void AddEnabledRow(bool enabled)
    {
        // all of the te devices use the columns of the table
        // to represent what the device is to be changed to
        // there is only ever 1 column per table
        // the row of the table represent the different options
        // the device can be changed to

        // filling the table with the data 
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.Enabled].
            Rows.Add(
                new object[]
                {
                    enabled
                });
    }

    /// <summary>
    /// Adds one row holding the value to write; ApplyDeviceState clears this table first so it
    /// holds at most one row.
    /// </summary>
    protected void AddMinDimLevelRow(int minDimLevel)
    {
        // all of the te devices use the columns of the table
        // to represent what the device is to be changed to
        // there is only ever 1 column per table
        // the row of the table represent the different options
        // the device can be changed to

        // filling the table with the data 
        FeatureData[Utility.FeatureSet.MinDimLevelOneToTenVolt.
            MinDimLevel].
            Rows.Add(
                new object[]
                {
                    minDimLevel
                });
    }

    protected abstract void ReadMinDimLevel(NetworkNode node);

    protected abstract void OnMinDimLevelChanged(int minDimLevel,
                                                 NetworkNode node);
}
