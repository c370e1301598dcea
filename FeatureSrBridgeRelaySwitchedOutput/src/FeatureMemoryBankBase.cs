/*
 * Abstract script base that owns the relay-behavior data table and turns read and write requests
 * into queued actions that call subclass hooks. The constructor registers a table with one byte
 * column under the RelayBehavior key. A queued read first empties that table, so rows from an
 * earlier read are gone before the subclass fills it again.
 */
using System.Data;

using CommLayerInterface;

using FeatureGenerics.Scripts;

using Utility;

#region setting class
internal abstract class FeatureMemoryBankBase : FeatureScript
{
    protected FeatureMemoryBankBase(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        var relayBehaviorData = new DataTable(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior);
        relayBehaviorData.Columns.Add(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, typeof(byte));
        base.FeatureData.Add(FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, relayBehaviorData);
    }

    #region abstract members:
    protected abstract void OnReadRelayBehavior(NetworkLayout.NetworkNode node);
    internal void QueueReadBehavior(NetworkLayout.NetworkNode node)
    {
        base.FeatureData[FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior].Clear();
        // The hook is wrapped in a lambda rather than called here, so QueueAction decides when it
        // runs, and it gets the node given at queue time.
        QueueAction(() => OnReadRelayBehavior(node), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, ReadWriteStatus.Read, node);
    }
    protected abstract void OnWriteRelayBehavior(byte[] relayBehavior, NetworkLayout.NetworkNode node);
    internal void QueueWriteBehavior(byte[] relayBehavior, NetworkLayout.NetworkNode node)
    {
        QueueAction(() => OnWriteRelayBehavior(relayBehavior, node), FeatureSet.SrBridgeRelaySwitchedOutput.RelayBehavior, ReadWriteStatus.Write, node);
    }
    #endregion abstract members
}
#endregion setting class
