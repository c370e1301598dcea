/*
 * Base for TxPower device scripts: it registers a one-column sbyte table in FeatureData and queues
 * read and write actions under the Values name. The actual message exchange is left to subclasses.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using Utility;

internal abstract class TxPowerScriptBase : FeatureGenerics.Scripts.FeatureScript
{
    protected TxPowerScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        DataTable txPower = new DataTable(FeatureSet.TxPower.TxPower);
        {
            txPower.Columns.Add(FeatureSet.TxPower.TxPower, typeof(sbyte));
            FeatureData.Add(FeatureSet.TxPower.TxPower, txPower);
        }
    }

    internal void ReadNodeData(NetworkNode node)
    {
        // Clearing the rows first means a failed read leaves an empty table rather than a stale
        // value.
        FeatureData[FeatureSet.TxPower.TxPower].Clear();
        QueueAction(() => OnReadValues(node), FeatureSet.TxPower.Values, ReadWriteStatus.Reading, node);
    }

    internal void WriteNodeData(byte[] values, NetworkNode node)
    {
        QueueAction(() => OnWriteValues(values, node), FeatureSet.TxPower.Values, ReadWriteStatus.Writing, node);
    }

    protected abstract void OnReadValues(NetworkNode node);

    protected abstract void OnWriteValues(byte[] values, NetworkNode node);

    protected abstract void ProcessMessage(CommLayerInterface.CommunicationMessage message);
}
