/*
 * Keeps three single-column DataTables (correction flag, lumen level and output ratio) in
 * FeatureData under their feature keys, and turns each request into an action queued for a network
 * node. Each Queue method first empties its table so that old values don't mix with the new
 * result. It then passes QueueAction a delegate to the matching abstract operation. Derived
 * classes supply those operations and the message handlers, and fill the tables through the Add
 * helpers.
 */
using System;
using System.Data;

using FeatureGenerics;
using FeatureGenerics.Scripts;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

using static FeatureGenerics.FeatureGenericStrings;

/// <summary>
/// Derived classes supply the device-side clear, set and message handling; this base only owns the
/// tables and the queuing.
/// </summary>
internal abstract class LumenSelectionScriptBase : FeatureScript
{
    /// <summary>
    /// Each table, its only column and its FeatureData key share one name, so later lookups by that
    /// key reach the right table and column.
    /// </summary>
    protected LumenSelectionScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        var tableLumenCorrectionEnabled = new DataTable(FeatureSet.LumenSelection.LumenCorrectionEnabled);
        tableLumenCorrectionEnabled.Columns.Add(FeatureSet.LumenSelection.LumenCorrectionEnabled, typeof(bool));

        var tableLumenLevel = new DataTable(FeatureSet.LumenSelection.LumenLevel);
        tableLumenLevel.Columns.Add(FeatureSet.LumenSelection.LumenLevel, typeof(int));

        var tableLuminaireOutputRatio = new DataTable(FeatureSet.LumenSelection.LuminaireOutputRatio);
        tableLuminaireOutputRatio.Columns.Add(FeatureSet.LumenSelection.LuminaireOutputRatio, typeof(int));

        this.FeatureData.Add(FeatureSet.LumenSelection.LumenCorrectionEnabled, tableLumenCorrectionEnabled);
        this.FeatureData.Add(FeatureSet.LumenSelection.LumenLevel, tableLumenLevel);
        this.FeatureData.Add(FeatureSet.LumenSelection.LuminaireOutputRatio, tableLuminaireOutputRatio);
    }

    /// <summary>
    /// The lambda captures the node, so the clear runs against it whenever the queue gets to it,
    /// not at this call.
    /// </summary>
    internal void QueueCorrectionClear(NetworkNode node)
    {
        FeatureData[FeatureSet.LumenSelection.LumenCorrectionEnabled].Clear();
        QueueAction(
            () => ClearLumenCorrection(node),
            FeatureSet.LumenSelection.LumenCorrectionEnabled,
            ReadWriteStatus.Read,
            node);
    }

    internal void QueueLevelClear(NetworkNode node)
    {
        FeatureData[FeatureSet.LumenSelection.LumenLevel].Clear();
        QueueAction(
            () => ClearLumenLevel(node),
            FeatureSet.LumenSelection.LumenLevel,
            ReadWriteStatus.Read,
            node);
    }

    internal void QueueRatioClear(NetworkNode node)
    {
        FeatureData[FeatureSet.LumenSelection.LuminaireOutputRatio].Clear();
        QueueAction(
            () => ClearLuminaireOutputRatio(node),
            FeatureSet.LumenSelection.LuminaireOutputRatio,
            ReadWriteStatus.Read,
            node);
    }

    /// <summary>
    /// Unlike the level and ratio setters, this one has no range check because any bool is
    /// accepted.
    /// </summary>
    internal void QueueCorrectionSet(bool lumenCorrectionEnabled, NetworkNode node)
    {
        FeatureData[FeatureSet.LumenSelection.LumenCorrectionEnabled].Clear();
        QueueAction(
            () => SetLumenCorrection(lumenCorrectionEnabled, node),
            FeatureSet.LumenSelection.LumenCorrectionEnabled,
            ReadWriteStatus.Write,
            node);
    }

    internal void QueueLevelSet(int lumenLevel, NetworkNode node)
    {
        // The level is accepted from 0 up to the FeatureConfig.cf(5) bound, inclusive. For
        // example, -1 throws and the bound itself passes. The throw comes before the table is
        // cleared, so a rejected request leaves cached data in place.
        if (lumenLevel < 0 || lumenLevel > FeatureConfig.cf(5))
            throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, nameof(lumenLevel), nameof(node)));

        FeatureData[FeatureSet.LumenSelection.LumenLevel].Clear();
        QueueAction(
            () => SetLumenLevel(lumenLevel, node),
            FeatureSet.LumenSelection.LumenLevel,
            ReadWriteStatus.Write,
            node);
    }

    internal void QueueRatioSet(int luminaireOutputRatio, NetworkNode node)
    {
        // The lower bound here is 1, so 0 is rejected for the ratio even though 0 is a valid
        // level.
        if (luminaireOutputRatio < 1 || luminaireOutputRatio > FeatureConfig.cf(2))
            throw new ArgumentException(string.Format(Script_FeatureValueNotWithinRange, nameof(luminaireOutputRatio), nameof(node)));

        FeatureData[FeatureSet.LumenSelection.LuminaireOutputRatio].Clear();
        QueueAction(
            () => SetLuminaireOutputRatio(luminaireOutputRatio, node),
            FeatureSet.LumenSelection.LuminaireOutputRatio,
            ReadWriteStatus.Write,
            node);
    }

    /// <summary>
    /// Derived handlers call these to record a read value. Each value becomes a single row holding
    /// only that value.
    /// </summary>
    protected void AddLevelRow(int lumenLevel)
    {
        FeatureData[FeatureSet.LumenSelection.LumenLevel].Rows.Add(lumenLevel);
    }

    protected void AddRatioRow(int luminaireOutputRatio)
    {
        FeatureData[FeatureSet.LumenSelection.LuminaireOutputRatio].Rows.Add(luminaireOutputRatio);
    }

    protected void AddCorrectionRow(bool lumenCorrectionEnabled)
    {
        FeatureData[FeatureSet.LumenSelection.LumenCorrectionEnabled].Rows.Add(lumenCorrectionEnabled);
    }

    /// <summary>
    /// The Clear and Set members run as queued delegates, so they run later than the Queue call
    /// that scheduled them.
    /// </summary>
    protected abstract void ClearLumenCorrection(NetworkNode node);
    protected abstract void ClearLumenLevel(NetworkNode node);
    protected abstract void ClearLuminaireOutputRatio(NetworkNode node);
    protected abstract void OnCorrectionMessage(CommunicationMessage message);
    protected abstract void OnLevelMessage(CommunicationMessage message);
    protected abstract void OnRatioMessage(CommunicationMessage message);
    protected abstract void SetLumenCorrection(bool lumenCorrectionEnabled, NetworkNode node);
    protected abstract void SetLumenLevel(int value, NetworkNode node);
    protected abstract void SetLuminaireOutputRatio(int value, NetworkNode node);
}
