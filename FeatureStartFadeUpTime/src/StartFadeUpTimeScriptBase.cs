/*
 * Shared base for the fade time scripts. The constructor registers one single-column Int32 table
 * in FeatureData. Each queue method empties that table before queuing its action, and subclasses
 * store results through AddDataRow while implementing the device exchange.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Definitions = CommunicationLayerInterface.CommunicationLayerConstants.FeatureStartUpFadeTime;
using Utility;

/// <summary>
/// Base class for write and read scripts byte and fragmented protocols
/// </summary>
internal abstract class StartFadeUpTimeScriptBase : FeatureScript
{
    protected StartFadeUpTimeScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // The table name, the FeatureData key and the column name are all the same level key, so
        // every lookup below uses that one string.
        DataTable dataTable = new DataTable(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel);
        FeatureData.Add(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, dataTable);
        dataTable.Columns.Add(FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, typeof(Int32));
    }

    internal void QueueNodeWrite(NetworkNode node)
    {
        //If we have any previous data stored, restart the storage.
        if (FeatureData[FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Rows.Count > 0)
            FeatureData[FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Clear();
        QueueAction(() => WriteToDevice(node), FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, ReadWriteStatus.Read, node);
    }

    internal void QueueValueWrite(int astValue, NetworkNode node)
    {
        // Accepts 0 through NvMaxAdjustableFadeTime inclusive, so -1 throws. The check runs before
        // the table is cleared, so rejected input leaves earlier rows in place.
        if (astValue < 0 || astValue > Definitions.NvMaxAdjustableFadeTime)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, "StartFadeUpTime", "SetAdjustableFadeTime"));

        //If we have any previous data stored, restart the storage.
        if (FeatureData[FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Rows.Count > 0)
            FeatureData[FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Clear();
            
        // The lambda captures astValue and node, so the write uses these values whenever the
        // queued action runs.
        QueueAction(() => OnValueWrite(astValue, node), FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel, ReadWriteStatus.Write, node);
    }

    protected void AddDataRow(int astValue)
    {
        FeatureData[FeatureSet.StartUpFadeTime.StartUpFadeTimeLevel].Rows.Add(astValue);
    }

    protected abstract void OnValueWrite(int value, NetworkNode node);
    protected abstract void WriteToDevice(NetworkNode node);
    protected abstract void ProcessMessage(CommunicationMessage message);
}
