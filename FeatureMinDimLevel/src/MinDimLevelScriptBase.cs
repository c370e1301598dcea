/*
 * Keeps the minimum dim level feature's script-side data in three single-column DataTables in
 * FeatureData, keyed by the enabled state, the value and the physical value. Each internal read or
 * write method first clears its table and then queues a device action tagged with that key, the
 * read or write status and the node. Subclasses implement the abstract device reads, writes and
 * message handlers. They store results through the Add…Row helpers, so after a queued read a table
 * holds only rows added since it was cleared. The physical table starts with one row holding 0.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using static Utility.FeatureSet;

internal abstract class MinDimLevelScriptBase : FeatureScript
{
    /// <summary>
    /// This 0 serves both as the seeded physical value and as the lower bound checked in
    /// ApplyMinDimLevelValue.
    /// </summary>
    private const int HardCodedPhysicalMinDimLevelValue = 0;

    private const int MaxMinDimLevelValue = 100;

    internal MinDimLevelScriptBase(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable tableEnabled = new DataTable(MinDimLevel.Enabled);
        tableEnabled.Columns.Add(MinDimLevel.Enabled, typeof(bool));
        base.FeatureData.Add(MinDimLevel.Enabled, tableEnabled);

        DataTable tableMinDimLevelValue = new DataTable(MinDimLevel.Value);
        tableMinDimLevelValue.Columns.Add(MinDimLevel.Value, typeof(int));
        base.FeatureData.Add(MinDimLevel.Value, tableMinDimLevelValue);

        DataTable tablePhysicalMinDimLevelValue = new DataTable(MinDimLevel.PhysicalMinDimLevel);
        tablePhysicalMinDimLevelValue.Columns.Add(MinDimLevel.PhysicalMinDimLevel, typeof(int));
        base.FeatureData.Add(MinDimLevel.PhysicalMinDimLevel, tablePhysicalMinDimLevelValue);

        // The seeded row stays until ReadMinDimLevelState clears the table, so reading the
        // physical value before any device read gives 0.
        base.FeatureData[MinDimLevel.PhysicalMinDimLevel].Rows.Add(new object[] { HardCodedPhysicalMinDimLevelValue});
    }

    /// <summary>
    /// Rows are appended, not replaced, so repeated calls without a clear leave several values in
    /// the table.
    /// </summary>
    protected void AddValueRow(int minDimLevelValue)
    {
        base.FeatureData[MinDimLevel.Value].Rows.Add(new object[] { minDimLevelValue });
    }

    protected void AddPhysicalValueRow(int minDimLevelValue)
    {
        base.FeatureData[MinDimLevel.PhysicalMinDimLevel].Rows.Add(new object[] { minDimLevelValue });
    }

    /// <summary>
    /// Read minDimLevel enabled state from a device
    /// </summary>
    /// <param name="node"></param>
    internal void ReadEnabledFromDevice(NetworkNode node)
    {
        base.FeatureData[MinDimLevel.Enabled].Clear();
        // The read of the enabled state is carried out by the subclass's ResetNode, queued under
        // the Enabled key.
        base.QueueAction(() => ResetNode(node), MinDimLevel.Enabled, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Write minDimLevel enabled state to a device
    /// </summary>
    /// <param name="node"></param>
    internal void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        base.FeatureData[MinDimLevel.Enabled].Clear();
        base.QueueAction(() => SendEnabledToDevice(enabled, node), MinDimLevel.Enabled, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Read minDimLevel value from a device
    /// </summary>
    /// <param name="node"></param>
    internal void ReadPhysicalMinDimLevel(NetworkNode node)
    {
        // This clears and reads the Value table through ReadValueFromDevice. The
        // PhysicalMinDimLevel table is read by ReadMinDimLevelState instead.
        base.FeatureData[MinDimLevel.Value].Clear();
        base.QueueAction(() => ReadValueFromDevice(node), MinDimLevel.Value, ReadWriteStatus.Read, node);
    }

    internal void ReadMinDimLevelState(NetworkNode node)
    {
        base.FeatureData[MinDimLevel.PhysicalMinDimLevel].Clear();
        base.QueueAction(() => ReadPhysicalValueFromDevice(node), MinDimLevel.PhysicalMinDimLevel, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Write minDimLevel value to a device
    /// </summary>
    /// <param name="node"></param>
    internal void ApplyMinDimLevelValue(int minDimLevelValue, NetworkNode node)
    {
        // Check valid value...
        if (minDimLevelValue < HardCodedPhysicalMinDimLevelValue || minDimLevelValue > MaxMinDimLevelValue)
        {
            // The range check is inclusive: 0 and 100 are accepted, while -1 or 101 throw here. In
            // that case nothing is cleared or queued, so the stored value is left untouched.
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceStrings.ly(18088), ResourceStrings.ly(18105)));
        }
        else
        {
            // Clear...
            base.FeatureData[MinDimLevel.Value].Clear();
            // The lambda captures the value and node and runs only when the queued action
            // executes, not during this call.
            base.QueueAction(() => SendValueToDevice(minDimLevelValue, node), MinDimLevel.Value, ReadWriteStatus.Write, node);
        }
    }

    /// <summary>
    /// Store minDimLevel enabled.
    /// </summary>
    protected void AddEnabledRow(bool minDimLevelEnabled)
    {
        base.FeatureData[MinDimLevel.Enabled].Rows.Add(new object[] { minDimLevelEnabled });
    }

    protected abstract void ResetNode(NetworkNode node);

    /// <summary>
    /// Read minDimLevel value.
    /// </summary>
    protected abstract void ReadValueFromDevice(NetworkNode node);

    /// <summary>
    /// Read physical minDimLevel value.
    /// </summary>
    protected abstract void ReadPhysicalValueFromDevice(NetworkNode node);

    /// <summary>
    /// Write minDimLevel enabled state
    /// </summary>
    protected abstract void SendEnabledToDevice(bool enabled, NetworkNode node);

    /// <summary>
    /// Write minDimLevel value
    /// </summary>
    protected abstract void SendValueToDevice(int value, NetworkNode node);

    /// <summary>
    /// Incoming device messages, acknowledgements and node-specific responses are left to the
    /// subclass. This is where it would add rows to the tables cleared above.
    /// </summary>
    protected abstract void HandleDeviceMessage(CommunicationMessage message);

    protected abstract void HandleDeviceAcknowledge(CommunicationMessage message);

    protected abstract void HandleDeviceResponse(CommunicationMessage message, NetworkNode node);
}
