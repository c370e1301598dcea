/*
 * Base script for the FENRARA indoor feature. It keeps two tables in FeatureData, one with three
 * integer columns for the temperature values and one with a single integer column for the dim
 * level, and turns requests into queued node operations. The Refresh and Set methods clear the
 * matching table, then hand QueueAction a lambda that calls an abstract Read or Apply method, with
 * one status code for reads and another for writes. The Set methods check every argument against a
 * StatusCodes range first and throw ArgumentException before anything is cleared or queued.
 * Subclasses do the node traffic and handle replies, and can store results back through
 * AppendTempValues and AppendDimLevel.
 */
using System;
using System.Data;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Implements the FENRARA indoor feature script.
/// </summary>
/// <remarks>
/// Inherit this class to create a new feature script.
/// </remarks>
internal abstract class FenraraIndoorScript : FeatureScript
{
    /// <summary>
    /// Start, stop and switch-off values held between the separate read replies until all three are in.
    /// </summary>
    protected int _dimStart, _dimStop, _switchOff;

    /// <summary>
    /// Initializes a new instance of the FenraraIndoorScript class.
    /// </summary>
    /// <inheritdoc />
    protected FenraraIndoorScript(ICommunicationManager commManager)
        : base(commManager)
    {
        // initialize
        var tempValues = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        // These are three integer columns, and AppendTempValues fills a row by array position, so
        // this column order decides which value lands in which column.
        tempValues.Columns.Add(ResourceLookup.sy(27966), typeof(int));
        tempValues.Columns.Add(ResourceLookup.sy(27939), typeof(int));
        tempValues.Columns.Add(ResourceLookup.sy(27952), typeof(int));

        // add dataTables to FeatureData
        FeatureData.Add(FeatureSet.FenraraIndoor.TempValues, tempValues);

        // The dim level gets its own table under the same feature id, so it can be refreshed and
        // written separately from the temperature values.
        DataTable dimLevelTable = new DataTable(FeatureSet.FenraraIndoor.FeatureId);
        dimLevelTable.Columns.Add(ResourceLookup.sy(27947), typeof(int));

        FeatureData.Add(FeatureSet.FenraraIndoor.DimLevel, dimLevelTable);
    }

    /// <summary>
    /// Subclass hook run by the queued action from RefreshTempValues; read results can be stored
    /// back through AppendTempValues.
    /// </summary>
    protected abstract void ReadTempValues(NetworkNode node);

    protected abstract void ReadDimLevel(NetworkNode node);

    /// <summary>
    /// The write hooks receive values that the matching Set method has already range-checked.
    /// </summary>
    protected abstract void ApplyTempSwitchRange(int dimStart, int dimStop, int switchOff, NetworkNode node);

    protected abstract void ApplyTempRange(int dimStart, int dimStop, NetworkNode node);

    protected abstract void ApplyDimLevel(int dimLevel, NetworkNode node);

    protected abstract void HandleMessage(CommunicationMessage message);

    protected abstract void HandleCommandResponse(CommunicationMessage message);

    internal void RefreshTempValues(NetworkNode node)
    {
        // QueueAction always needs to trigger a read/write operation at least once
        // so change the feature data to have something to write
        FeatureData[FeatureSet.FenraraIndoor.TempValues].Clear();

        // The read status code marks this queued action as a read of the TempValues table for this
        // node.
        QueueAction(() => ReadTempValues(node), FeatureSet.FenraraIndoor.TempValues, (ReadWriteStatus)StatusCodes.tb(3), node);
    }

    internal void RefreshDimLevel(NetworkNode node)
    {
        FeatureData[FeatureSet.FenraraIndoor.DimLevel].Clear();

        QueueAction(() => ReadDimLevel(node), FeatureSet.FenraraIndoor.DimLevel, (ReadWriteStatus)StatusCodes.tb(3), node);
    }

    /// <summary>
    /// All three arguments share one allowed range; the first one that falls outside it throws, and
    /// the table is left untouched.
    /// </summary>
    internal void SetTempSwitchRange(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        // first, check values that they are within bounds
        if (dimStart < StatusCodes.tb(2) || dimStart > StatusCodes.tb(11))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceLookup.sy(27911),
                    ResourceLookup.sy(27916)));
        }

        if (dimStop < StatusCodes.tb(2) || dimStop > StatusCodes.tb(11))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceLookup.sy(27930),
                    ResourceLookup.sy(27916)));
        }

        if (switchOff < StatusCodes.tb(2) || switchOff > StatusCodes.tb(11))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceLookup.sy(28002),
                    ResourceLookup.sy(27916)));
        }

        // The table is cleared only after every check passes, so a rejected call keeps the current
        // rows.
        FeatureData[FeatureSet.FenraraIndoor.TempValues].Clear();

        // then call RunAction
        QueueAction(() => ApplyTempSwitchRange(dimStart, dimStop, switchOff, node), FeatureSet.FenraraIndoor.TempValues, (ReadWriteStatus)StatusCodes.tb(1), node);
    }

    /// <summary>
    /// Works the same as SetTempSwitchRange without the switch-off value, and uses its own resource
    /// names in the error messages.
    /// </summary>
    internal void SetTempRange(int dimStart, int dimStop, NetworkNode node)
    {
        // first, check values that they are within bounds
        if (dimStart < StatusCodes.tb(2) || dimStart > StatusCodes.tb(11))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceLookup.sy(28008),
                    ResourceLookup.sy(28017)));
        }

        if (dimStop < StatusCodes.tb(2) || dimStop > StatusCodes.tb(11))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceLookup.sy(28031),
                    ResourceLookup.sy(28017)));
        }

        FeatureData[FeatureSet.FenraraIndoor.TempValues].Clear();

        // then call RunAction
        QueueAction(() => ApplyTempRange(dimStart, dimStop, node), FeatureSet.FenraraIndoor.TempValues, (ReadWriteStatus)StatusCodes.tb(1), node);
    }

    /// <summary>
    /// The dim level has a different upper bound from the temperature values: StatusCodes.tb(12)
    /// rather than tb(11).
    /// </summary>
    internal void SetDimLevel(int dimLevel, NetworkNode node)
    {
        // first, check values that they are within bounds
        if (dimLevel < StatusCodes.tb(2) || dimLevel > StatusCodes.tb(12))
        {
            throw new ArgumentException(
                string.Format(
                    FeatureGenericStrings.Script_FeatureValueNotWithinRange,
                    ResourceLookup.sy(27975),
                    ResourceLookup.sy(27980)));
        }

        FeatureData[FeatureSet.FenraraIndoor.DimLevel].Clear();

        QueueAction(() => ApplyDimLevel(dimLevel, node), FeatureSet.FenraraIndoor.DimLevel, (ReadWriteStatus)StatusCodes.tb(1), node);
    }

    /// <summary>
    /// Adds one row to TempValues. DataRowCollection.Add maps array elements to columns by
    /// position, so the StatusCodes indexes used below decide which column each value lands in.
    /// </summary>
    protected void AppendTempValues(int dimStart, int dimstop, int switchOff)
    {
        var data = FeatureData[FeatureSet.FenraraIndoor.TempValues].Rows;

        object[] values = new object[StatusCodes.tb(4)];

        values[StatusCodes.tb(2)] = dimStart;
        values[StatusCodes.tb(0)] = dimstop;
        values[StatusCodes.tb(3)] = switchOff;

        data.Add(values);
    }

    /// <summary>
    /// Adds one row holding the dim level to the DimLevel table, built the same positional way as
    /// in AppendTempValues.
    /// </summary>
    protected void AppendDimLevel(int dimLevel)
    {
        var data = FeatureData[FeatureSet.FenraraIndoor.DimLevel].Rows;

        object[] values = new object[StatusCodes.tb(0)];
        values[StatusCodes.tb(2)] = dimLevel;

        data.Add(values);
    }
}
