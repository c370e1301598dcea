/*
 * Lets derived scripts read and write the enabled flag and the numeric value of a network node,
 * and holds the results in two one-column DataTables in FeatureData, keyed Eol.Enabled and
 * Eol.Value. Each Queue method clears its table and then queues a delegate for the matching
 * abstract node operation, tagged as Read or Write. The queued delegate captures the node and runs
 * when the queue executes it. Derived classes put results back through AddEnabledRow and
 * AddValueRow.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;
using static Utility.FeatureSet;

internal abstract class EolFeatureScript : FeatureScript
{
    /// <summary>
    /// Shared with StepSize and the divisibility check in QueueSetValue; EOLViewModelData keeps its
    /// own equal constant of 500.
    /// </summary>
    private const int VALUE_MULTIPLY_FACTOR = 500;

    protected abstract void ResetEnabledNode(NetworkNode node);

    protected abstract void ResetValueNode(NetworkNode node);

    protected abstract void ApplyEnabledNode(bool enabled, NetworkNode node);

    protected abstract void ApplyValueNode(int value, NetworkNode node);

    protected abstract void ProcessMessage(CommunicationMessage message);

    protected abstract void ProcessStatusMessage(CommunicationMessage message);

    protected EolFeatureScript(ICommunicationManager commManager) : base(commManager)
    {
        // Each table has one typed column named like its key, so the Add*Row helpers can pass a
        // single value per row.
        DataTable dataTable = new DataTable(Eol.Enabled);
        dataTable.Columns.Add(Eol.Enabled, typeof(bool));
        FeatureData.Add(Eol.Enabled, dataTable);
        DataTable dataTable2 = new DataTable(Eol.Value);
        dataTable2.Columns.Add(Eol.Value, typeof(int));
        FeatureData.Add(Eol.Value, dataTable2);
    }

    protected int StepSize => VALUE_MULTIPLY_FACTOR;

    internal void QueueResetEnabled(NetworkNode node)
    {
        // Earlier rows are removed right away, when the action is queued, before the delegate
        // runs.
        FeatureData[Eol.Enabled].Clear();
        QueueAction(delegate
        {
            ResetEnabledNode(node);
        }, Eol.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueEnable(bool enabled, NetworkNode node)
    {
        FeatureData[Eol.Enabled].Clear();
        QueueAction(delegate
        {
            ApplyEnabledNode(enabled, node);
        }, Eol.Enabled, ReadWriteStatus.Write, node);
    }

    internal void QueueResetValue(NetworkNode node)
    {
        FeatureData[Eol.Value].Clear();
        QueueAction(delegate
        {
            ResetValueNode(node);
        }, Eol.Value, ReadWriteStatus.Read, node);
    }

    internal void QueueSetValue(int eolValue, NetworkNode node)
    {
        // Accepts 0 to 127500, which is 255 steps of 500. For example, 1000 passes, 1250 fails the
        // step check (1250 % 500 = 250), and 128000 or -500 fail the range check. Both cases throw
        // before anything is queued or cleared.
        if (eolValue >= 0 && eolValue <= 127500)
        {
            if (eolValue % VALUE_MULTIPLY_FACTOR != 0)
            {
                throw new ArgumentException(string.Format(FeatureEol.Strings.LocalizedText2, VALUE_MULTIPLY_FACTOR));
            }
        }
        else
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.lq(7280), StringLookup.lq(7295) + 127500));
        }
        // Only reached after validation, so a rejected value leaves the previous rows in place.
        FeatureData[Eol.Value].Clear();
        QueueAction(delegate
        {
            ApplyValueNode(eolValue, node);
        }, Eol.Value, ReadWriteStatus.Write, node);
    }

    protected void AddValueRow(int eolValue)
    {
        FeatureData[Eol.Value].Rows.Add(eolValue);
    }

    protected void AddEnabledRow(bool enabled)
    {
        FeatureData[Eol.Enabled].Rows.Add(enabled);
    }
}
