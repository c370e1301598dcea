using FeatureGenerics.Scripts;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Base for power-supply scripts; subclasses supply the device read, the enabled-state write and
/// message handling, and fill the single Enabled table through AddEnabledRow.
/// </summary>
internal abstract class PowerSupplyScript : FeatureScript
{
    /// <summary>
    /// Creates the script and its feature data table.
    /// </summary>
    /// <param name="commManager"></param>
    protected PowerSupplyScript(ICommunicationManager commManager)
        : base(commManager)
    {
        //If your feature will store data, it needs a Feature Data object to set requirements for data structure and storage methods
        var featureSrPowerSupplyEnabled = new DataTable(FeatureSet.SrPowerSupply.Enabled);
        // The table has one bool column, so each row added later holds exactly one enabled value.
        featureSrPowerSupplyEnabled.Columns.Add(FeatureSet.SrPowerSupply.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.SrPowerSupply.Enabled, featureSrPowerSupplyEnabled);
    }

    /// <summary>
    /// Called to perform the Enable read for the <see cref="FeatureSrPowerSupply"/> Feature
    /// </summary>
    internal void QueueNodeUpdate(NetworkNode node)
    {
        // Stale rows are cleared before queuing so the table only ever holds the result of the
        // pending read, never a mix with an earlier one.
        FeatureData[FeatureSet.SrPowerSupply.Enabled].Clear();

        // ReSharper disable once AccessToModifiedClosure
        QueueAction(() => PerformReadFromDevice(node), FeatureSet.SrPowerSupply.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Called to perform the Write for the <see cref="FeatureSrPowerSupply"/> Feature
    /// </summary>
    internal void QueueEnabledNodeUpdate(bool enabled, NetworkNode node)
    {
        // Cleared before the write as well, so an old read result cannot be taken for the state
        // after this write.
        FeatureData[FeatureSet.SrPowerSupply.Enabled].Clear();

        // ReSharper disable once AccessToModifiedClosure
        QueueAction(() => ApplyEnabledState(enabled, node), FeatureSet.SrPowerSupply.Enabled, ReadWriteStatus.Write, node);
    }

    protected void AddEnabledRow(bool enabled)
    {
        // Values are positional: the single argument fills the one Enabled column.
        FeatureData[FeatureSet.SrPowerSupply.Enabled].Rows.Add(enabled);
    }

    protected abstract void PerformReadFromDevice(NetworkLayout.NetworkNode node);
    protected abstract void HandleMessage(CommunicationMessage message);
    protected abstract void ApplyEnabledState(bool enabled, NetworkLayout.NetworkNode node);
}
