/*
 * Sets up cached feature data for a self-contained emergency device and turns reset and apply
 * requests into queued read or write actions on a network node. The constructor registers three
 * DataTables in the inherited FeatureData: one for six emergency settings, one for battery
 * capacity and one for battery type. Each public method first clears the table it concerns and
 * then hands QueueAction a lambda, that table's key, a read or write status and the node.
 * Subclasses supply the lambdas' actual work through the abstract update methods.
 */
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;

using Utility;

internal abstract class SelfContainedEmergencyFeature : FeatureScript
{
    protected SelfContainedEmergencyFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Create a new DataTable for the values.
        DataTable dtValues = new DataTable();
        // Each table's TableName matches the key it is stored under, so the later methods can
        // clear it using the same constant.
        dtValues.TableName = FeatureSet.SelfContainedEmergency.Values;
        // All six settings are byte columns, so every stored value must lie in 0 to 255.
        dtValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmOutputPowerPct, typeof(byte));
        dtValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmRegion, typeof(byte));
        dtValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmDurationTestAcceptTime, typeof(byte));
        dtValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmSelfTestMode, typeof(byte));
        dtValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmFunctionTestInterval, typeof(byte));
        dtValues.Columns.Add(FeatureSet.SelfContainedEmergency.EmDurationTestInterval, typeof(byte));
        base.FeatureData.Add(FeatureSet.SelfContainedEmergency.Values, dtValues);

        // Create a new DataTable for the EmBatteryCapacity feature.
        DataTable dtBatteryCapacity = new DataTable();
        // Battery capacity and battery type get separate single-column tables, so one can be
        // cleared and rewritten without touching the other or the Values table.
        dtBatteryCapacity.TableName = FeatureSet.SelfContainedEmergency.EmBatteryCapacity;
        dtBatteryCapacity.Columns.Add(FeatureSet.SelfContainedEmergency.EmBatteryCapacity, typeof(byte));
        base.FeatureData.Add(FeatureSet.SelfContainedEmergency.EmBatteryCapacity, dtBatteryCapacity);

        DataTable dtBatteryType = new DataTable();
        dtBatteryType.TableName = FeatureSet.SelfContainedEmergency.EmBatteryType;
        dtBatteryType.Columns.Add(FeatureSet.SelfContainedEmergency.EmBatteryType, typeof(byte));
        base.FeatureData.Add(FeatureSet.SelfContainedEmergency.EmBatteryType, dtBatteryType);

        return;
    }

    /// <summary>
    /// These abstract methods do the work inside the queued lambdas that this class builds.
    /// </summary>
    protected abstract void UpdateNode(NetworkNode node);
    protected abstract void UpdateValues(byte[] values, NetworkNode node);
    protected abstract void UpdateBatteryType(byte value, NetworkNode node);
    protected abstract void UpdateBatteryCapacity(byte value, NetworkNode node);
    protected abstract void HandleMessage(CommunicationMessage message);

    /// <summary>
    /// All three tables are cleared, but only one read is queued, and it is tagged with the Values
    /// key, so UpdateNode covers the whole node.
    /// </summary>
    internal void ResetNodeData(NetworkNode node)
    {
        // Clear all feature data.
        base.FeatureData[FeatureSet.SelfContainedEmergency.Values].Clear();
        base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Clear();
        base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Clear();
        // Queue reading the node.
        QueueAction(() => UpdateNode(node),
            FeatureSet.SelfContainedEmergency.Values, ReadWriteStatus.Read, node);

        return;
    }

    /// <summary>
    /// Only the Values table is cleared here, so cached battery data stays as it was.
    /// </summary>
    internal void ApplyValues(byte[] values, NetworkNode node)
    {
        // Clear values feature data.
        base.FeatureData[FeatureSet.SelfContainedEmergency.Values].Clear();
        // Queue writing the values.
        QueueAction(() => UpdateValues(values, node),
            FeatureSet.SelfContainedEmergency.Values, ReadWriteStatus.Write, node);

        return;
    }

    /// <summary>
    /// The table is cleared before the write is queued, so the old battery type is gone from the
    /// cache before the new one is applied.
    /// </summary>
    internal void ApplyBatteryType(byte value, NetworkNode node)
    {
        // Clear EmBatteryType feature data.
        base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryType].Clear();
        // Queue writing the battery type.
        QueueAction(() => UpdateBatteryType(value, node),
            FeatureSet.SelfContainedEmergency.EmBatteryType, ReadWriteStatus.Write, node);

        return;
    }

    internal void ApplyBatteryCapacity(byte value, NetworkNode node)
    {
        // Clear EmBatteryCapacity feature data.
        base.FeatureData[FeatureSet.SelfContainedEmergency.EmBatteryCapacity].Clear();
        // Queue writing the battery capacity.
        QueueAction(() => UpdateBatteryCapacity(value, node),
            FeatureSet.SelfContainedEmergency.EmBatteryCapacity, ReadWriteStatus.Write, node);

        return;
    }
}
