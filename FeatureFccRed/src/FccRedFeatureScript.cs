/*
 * Base class for FccRed feature scripts: the constructor sets up five one-column byte tables in
 * FeatureData, and subclasses supply the node read, write and message handling. ResetNodeData
 * empties the tables and queues a read, while WriteNodeValues queues a write. Both pass through
 * QueueAction under the shared Values key with a read or write status, so the subclass hooks are
 * called from there and not directly.
 */
using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class FccRedFeatureScript : FeatureScript
{
    protected FccRedFeatureScript(ICommunicationManager commManager)
        : base(commManager)
    {

        // The table name and its single column use the same key, so each table stores byte values
        // in a column named after the feature.
        var frtExecutionState = new DataTable(Utility.FeatureSet.FccRed.FRTExecutionState);
        frtExecutionState.Columns.Add(Utility.FeatureSet.FccRed.FRTExecutionState, typeof(Byte));
        var LightLevel = new DataTable(Utility.FeatureSet.FccRed.LightLevel);
        LightLevel.Columns.Add(Utility.FeatureSet.FccRed.LightLevel, typeof(Byte));
        var Channel = new DataTable(Utility.FeatureSet.FccRed.Channel);
        Channel.Columns.Add(Utility.FeatureSet.FccRed.Channel, typeof(Byte));
        var WirelessInterface = new DataTable(Utility.FeatureSet.FccRed.WirelessInterface);
        WirelessInterface.Columns.Add(Utility.FeatureSet.FccRed.WirelessInterface, typeof(Byte));

        var FRTTestId = new DataTable(Utility.FeatureSet.FccRed.FRTTestId);
        FRTTestId.Columns.Add(Utility.FeatureSet.FccRed.FRTTestId, typeof(Byte));


        // The dictionary key matches the table name, which is how ResetNodeData finds each table
        // to clear.
        FeatureData.Add(Utility.FeatureSet.FccRed.FRTExecutionState, frtExecutionState);
        FeatureData.Add(Utility.FeatureSet.FccRed.FRTTestId, FRTTestId);
        FeatureData.Add(Utility.FeatureSet.FccRed.WirelessInterface, WirelessInterface);
        FeatureData.Add(Utility.FeatureSet.FccRed.Channel, Channel);
        FeatureData.Add(Utility.FeatureSet.FccRed.LightLevel, LightLevel);
    }

    internal void ResetNodeData(NetworkNode node)
    {
        // Clear removes the rows but keeps the tables and the columns defined in the constructor.
        FeatureData[Utility.FeatureSet.FccRed.FRTExecutionState].Clear();
        FeatureData[Utility.FeatureSet.FccRed.WirelessInterface].Clear();
        FeatureData[Utility.FeatureSet.FccRed.FRTTestId].Clear();
        FeatureData[Utility.FeatureSet.FccRed.LightLevel].Clear();
        FeatureData[Utility.FeatureSet.FccRed.Channel].Clear();
        // The lambda captures node, so ReadNodeValues runs only when QueueAction invokes it, not
        // during this call.
        QueueAction(() => ReadNodeValues(node), Utility.FeatureSet.FccRed.Values, ReadWriteStatus.Read, node);

    }

    internal void WriteNodeValues(byte[] values, NetworkNode node)
    {
        // The lambda holds a reference to the values array, so if the action runs later, changes
        // made to the array before then are seen by OnValuesWritten.
        QueueAction(() => OnValuesWritten(values, node), Utility.FeatureSet.FccRed.Values, ReadWriteStatus.Write, node);
    }

    protected abstract void ReadNodeValues(NetworkNode node);


    protected abstract void OnValuesWritten(byte[] values, NetworkNode node);

    protected abstract void HandleMessage(CommunicationMessage message);
}
