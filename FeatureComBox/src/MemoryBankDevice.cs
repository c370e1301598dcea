/*
 * Base for ComBox scripts that share one DataTable of ten integer columns, registered in
 * FeatureData under FeatureSet.ComBox.Values. Callers queue either a read or a write. A read
 * clears the table and later runs the subclass's ProcessNode, while a write runs ProcessValues
 * with the values supplied. Subclasses record results through AddValueRow.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class MemoryBankDevice : FeatureScript
{
    protected MemoryBankDevice(ICommunicationManager commManager) : base(commManager)
    {
        var dt = new DataTable(FeatureSet.ComBox.Values);

        dt.Columns.Add(FeatureSet.ComBox.DimmingInterface, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.InvalbetoLuminaire, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.LampLifeTime, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.LampTechnology, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.LuxLumGain, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.NumberOfDrivers, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.NumberOfLamps, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.PhotocellOffLevel, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.PhotocellOnLevel, typeof(int));
        dt.Columns.Add(FeatureSet.ComBox.Switching, typeof(int));

        FeatureData.Add(FeatureSet.ComBox.Values, dt);
    }
    internal void QueueNodeAction(NetworkNode node)
    {
        // Rows are cleared when the read is queued, not when it runs, so earlier results are gone
        // before the new read starts.
        FeatureData[FeatureSet.ComBox.Values].Clear();
        QueueAction(() => ProcessNode(node), FeatureSet.ComBox.Values, ReadWriteStatus.Read, node);
    }

    protected abstract void ProcessNode(NetworkNode node);
    internal void QueueValuesAction(int[] values, NetworkNode node)
    {
        QueueAction(() => ProcessValues(values, node), FeatureSet.ComBox.Values, ReadWriteStatus.Write, node);
    }

    protected abstract void HandleMessage(CommunicationMessage message);

    protected void AddValueRow(int[] values)
    {
        var table = FeatureData[FeatureSet.ComBox.Values].Rows;

        // Values are positional: values[0] to values[9] fill the columns in the order the
        // constructor added them. An array shorter than ten throws IndexOutOfRangeException, and
        // any extra elements are ignored.
        table.Add(values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7], values[8], values[9]);

    }

    protected abstract void ProcessValues(int[] values, NetworkNode node);
}
