/*
 * Base script that owns a Values table with a uint SetLampUpTime column and a bool ResetEnabled
 * column. The table is registered in FeatureData, where the data handler reads it after a
 * transfer. Read and write requests are queued as actions, and derived classes supply the node
 * transport for them.
 */
using System.Data;

using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

abstract class ResetModulesValuesCommandScript : FeatureScript
{
    protected ResetModulesValuesCommandScript(ICommunicationManager commManager)
        : base(commManager)
    {
        DataTable controlValues = new DataTable(FeatureSet.ResetModulesValuesCommand.Values);
        controlValues.Columns.Add(FeatureSet.ResetModulesValuesCommand.SetLampUpTime, typeof(uint));
        controlValues.Columns.Add(FeatureSet.ResetModulesValuesCommand.ResetEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.ResetModulesValuesCommand.Values, controlValues);
    }

    #region CLASS METHODS

    public void RequestRead(NetworkNode node)
    {
        // The table is emptied before queueing, so rows from an earlier exchange cannot be taken
        // as the new result.
        FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Clear();
        QueueAction(() => ReadNodeValues(node), Utility.FeatureSet.ResetModulesValuesCommand.Values, CommLayerInterface.ReadWriteStatus.Read, node);
    }

    public void RequestWrite(byte[] values, NetworkNode node)
    {
        FeatureData[Utility.FeatureSet.ResetModulesValuesCommand.Values].Clear();
        // The value bytes are captured by the queued action and sent when it runs.
        QueueAction(() => WriteNodeValues(values, node), Utility.FeatureSet.ResetModulesValuesCommand.Values, CommLayerInterface.ReadWriteStatus.Write, node);
    }

    #region IMPLEMENTATION METHODS
    protected abstract void ReadNodeValues(NetworkNode node);
    protected abstract void WriteNodeValues(byte[] values, NetworkNode node);
    protected abstract void SendMessage(CommunicationMessage message);
    #endregion
    #endregion
}
