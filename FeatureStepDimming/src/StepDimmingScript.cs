/*
 * Base for step-dimming device scripts. The constructor registers one single-column DataTable per
 * setting in FeatureData. The internal methods queue the abstract read and write operations, which
 * subclasses implement, for a given node. Read requests clear the tables they will refill before
 * queuing, while write requests leave the tables untouched. Each queued action is tagged with a
 * FeatureSet key and a read or write status.
 */
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class StepDimmingScript : FeatureScript
{
    #region Constructors

    protected StepDimmingScript(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // Each table and its only column share the FeatureSet key name. Enabled holds bool and the
        // four value settings hold byte.
        var enableTable = new DataTable(FeatureSet.StepDimming.Enabled);
        enableTable.Columns.Add(FeatureSet.StepDimming.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.StepDimming.Enabled, enableTable);

        var modeTable = new DataTable(FeatureSet.StepDimming.Mode);
        modeTable.Columns.Add(FeatureSet.StepDimming.Mode, typeof(byte));
        FeatureData.Add(FeatureSet.StepDimming.Mode, modeTable);

        var biLevelActiveDimLevelTable = new DataTable(FeatureSet.StepDimming.BiLevelActiveDimLevel);
        biLevelActiveDimLevelTable.Columns.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel, typeof(byte));
        FeatureData.Add(FeatureSet.StepDimming.BiLevelActiveDimLevel, biLevelActiveDimLevelTable);

        var triLevelLine1ActiveDimLevelTable = new DataTable(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel);
        triLevelLine1ActiveDimLevelTable.Columns.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, typeof(byte));
        FeatureData.Add(FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel, triLevelLine1ActiveDimLevelTable);

        var triLevelLine2ActiveDimLevelTable = new DataTable(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel);
        triLevelLine2ActiveDimLevelTable.Columns.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, typeof(byte));
        FeatureData.Add(FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel, triLevelLine2ActiveDimLevelTable);
    }

    #endregion

    #region Methods

    internal void RefreshDimming(NetworkNode node)
    {
        // Clearing first leaves the table empty until ApplyStepDimming refills it, so rows from an
        // earlier read are not mistaken for fresh ones.
        FeatureData[FeatureSet.StepDimming.Enabled].Clear();
        QueueAction(() => ApplyStepDimming(node), FeatureSet.StepDimming.Enabled, ReadWriteStatus.Read, node);
    }

    internal void WriteEnabled(bool enabled, NetworkNode node)
    {
        QueueAction(() => SetEnabled(enabled, node), FeatureSet.StepDimming.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// All four value tables are cleared, but a single action is queued under the combined Values
    /// key to reload them.
    /// </summary>
    internal void ResetParameters(NetworkNode node)
    {
        FeatureData[FeatureSet.StepDimming.Mode].Clear();
        FeatureData[FeatureSet.StepDimming.BiLevelActiveDimLevel].Clear();
        FeatureData[FeatureSet.StepDimming.TriLevelLine1ActiveDimLevel].Clear();
        FeatureData[FeatureSet.StepDimming.TriLevelLine2ActiveDimLevel].Clear();
        QueueAction(() => ReloadValues(node), FeatureSet.StepDimming.Values, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The lambda captures the dictionary reference, so changes made to it before the queued action
    /// runs are what ApplyValues sees.
    /// </summary>
    internal void WriteValues(Dictionary<string, byte> values, NetworkNode node)
    {
        QueueAction(() => ApplyValues(values, node), FeatureSet.StepDimming.Values, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// These run only inside the actions queued above, for the node passed to the queuing method.
    /// </summary>
    protected abstract void ApplyStepDimming(NetworkNode node);
    protected abstract void SetEnabled(bool enabled, NetworkNode node);
    protected abstract void ReloadValues(NetworkNode node);
    protected abstract void ApplyValues(Dictionary<string, byte> values, NetworkNode node);

    #endregion
}
