/*
 * Base script for the DALI power supply. It owns a bool DataTable stored under the enabled item
 * name and queues read and write actions against a network node. Each queue method clears the
 * table before queuing. Subclasses implement ReadEnabledNode and WriteEnabledNode and call
 * AddEnabledRow to store a result, which the data handler later reads from row 0.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class MemoryBankControllerBase : FeatureScript
{
    protected MemoryBankControllerBase(ICommunicationManager commManager) : base(commManager)
    {
        // The table name and its single column both use the enabled item name, and the table is
        // registered once per script instance.
        DataTable enableData = new DataTable(FeatureSet.DaliPowerSupply.Enabled);
        {
            enableData.Columns.Add(FeatureSet.DaliPowerSupply.Enabled, typeof(bool));

            FeatureData.Add(FeatureSet.DaliPowerSupply.Enabled, enableData);
        }  
    }



    internal void QueueReadEnabled(NetworkNode node)
    {
        // Clearing first means no stale row is visible until the queued action adds a new one.
        FeatureData[FeatureSet.DaliPowerSupply.Enabled].Clear();

        QueueAction(() => ReadEnabledNode(node), FeatureSet.DaliPowerSupply.Enabled, ReadWriteStatus.Read, node);
    }

    internal void QueueWriteEnabled(bool enabled, NetworkNode node)
    {
        FeatureData[FeatureSet.DaliPowerSupply.Enabled].Clear();

        // The enabled value is captured when queued, so later model changes don't alter this
        // write.
        QueueAction(() => WriteEnabledNode(enabled, node), FeatureSet.DaliPowerSupply.Enabled, ReadWriteStatus.Write, node);
    }



    protected void AddEnabledRow(bool enabled)
    {
        // One value fills the single bool column, producing the row that readers take as row 0.
        FeatureData[FeatureSet.DaliPowerSupply.Enabled].Rows.Add(enabled);
    }

    protected abstract void ReadEnabledNode(NetworkNode node);

    protected abstract void SendMessage(CommunicationMessage message);

    protected abstract void WriteEnabledNode(bool enabled, NetworkNode node);
}
