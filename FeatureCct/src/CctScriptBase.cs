/*
 * Base class for device scripts that read or write the CCT value. The constructor registers a
 * table with one int column under the CCT key. Each scheduled read or write empties that table and
 * queues the subclass operation. Subclasses add read results through AppendRow, and the data
 * handler later takes row 0.
 */
using CommLayer;
using CommLayerInterface;
using FeatureCct;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;
using Utility.Types;

internal abstract class CctScriptBase : FeatureScript
{
    protected CctScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        DataTable communicationDataCct = new DataTable(FeatureSet.Cct.Values);

        communicationDataCct.Columns.Add(FeatureSet.Cct.Values, typeof(int));

        FeatureData.Add(FeatureSet.Cct.Values, communicationDataCct);
    }

    internal void ScheduleRead(NetworkNode node)
    {
        FeatureData[FeatureSet.Cct.Values].Clear();
        this.QueueAction(() => this.ReadCctValue(node), FeatureSet.Cct.Values, ReadWriteStatus.Read, node);
    }

    internal void ScheduleWrite(int cctValue, NetworkNode node)
    {
        // The allowed range, 0 to CctMaxValue, matches the view model parameter. A value outside
        // it throws before anything is cleared or queued.
        if (cctValue < 0 || cctValue > CctConstants.CctMaxValue)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.Cct.Values, nameof(cctValue)));
        }
        FeatureData[FeatureSet.Cct.Values].Clear();
        this.QueueAction(() => this.OnNodeWrite(cctValue, node), FeatureSet.Cct.Values, ReadWriteStatus.Write, node);
    }

    protected void AppendRow(int cctValue)
    {
        FeatureData[FeatureSet.Cct.Values].Rows.Add(cctValue);
    }

    protected abstract void ReadCctValue(NetworkNode node);

    protected abstract void OnNodeWrite(int value, NetworkNode node);

    protected abstract void OnMessageReceived(CommunicationMessage message);
}
