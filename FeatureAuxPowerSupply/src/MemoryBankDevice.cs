/*
 * Base for device scripts that keep the aux supply voltage in a one-column byte table and queue
 * reads and writes of it under the Values feature name. Subclasses supply the node I/O and message
 * processing. QueueReadNode empties the table before queueing, so rows from an earlier read do not
 * carry into the next.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System.Data;
using Utility;

internal abstract class MemoryBankDevice : FeatureScript
{
    #region Constructors
    protected MemoryBankDevice(ICommunicationManager commManager)
                                                    : base(commManager)
    {
        // The table name and byte column type match what AuxPowerSupplyDataHandler reads with
        // Field<byte>.
        var itemTable = new DataTable(FeatureSet.AuxPowerSupply.AuxSupplyVoltage);

        itemTable.Columns.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, typeof(byte));

        FeatureData.Add(FeatureSet.AuxPowerSupply.AuxSupplyVoltage, itemTable);
    }
    #endregion Constructors

    #region Functions
    internal void QueueReadNode(NetworkNode node)
    {
        #region Local Methods
        void RunReadNode()
        {
            ReadNodeValues(node);
        }
        #endregion Local Methods

        // Emptied before the read is queued, so only rows added by this read remain.
        FeatureData[FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Clear();

        // The Values name is the one HandleFeatureDataReceived matches when data arrives.
        QueueAction(RunReadNode, FeatureSet.AuxPowerSupply.Values, ReadWriteStatus.Read, node);
    }

    internal void QueueWriteNode(byte[] values, NetworkNode node)
    {
        #region Local Methods
        void RunWriteNode()
        {
            WriteNodeValues(values, node);
        }
        #endregion Local Methods

        // The local function captures the array reference, so later changes to values affect what
        // is written.
        QueueAction(RunWriteNode, FeatureSet.AuxPowerSupply.Values, ReadWriteStatus.Write, node);
    }
    #endregion Functions

    #region Abstract Protected Methods
    protected abstract void ReadNodeValues(NetworkLayout.NetworkNode node);
    protected abstract void WriteNodeValues(byte[] values, NetworkLayout.NetworkNode node);
    protected abstract void ProcessMessage(CommLayerInterface.CommunicationMessage message);
    #endregion Abstract Protected Methods
}
