/*
 * Base for OsGlb device scripts: the constructor registers two empty single-column tables, a
 * Boolean flag and a Byte behaviour, under their item names. QueueRead and QueueWrite wrap the
 * subclass's ReadNodeValues and WriteNodeValues in queued actions tagged with the shared Values
 * name, and subclasses fill the tables that the handler later reads.
 */
using System;
using System.Data;

using CommLayerInterface;

using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;

using NetworkLayout;

using Utility;

using CommLayer;

internal abstract class OsGlbScriptBase : FeatureScript
{
    protected OsGlbScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        var dt = new DataTable(FeatureSet.OsGlb.OccupancySharingEnabled);
        dt.Columns.Add(FeatureSet.OsGlb.OccupancySharingEnabled, typeof(Boolean));

        var dt2 = new DataTable(FeatureSet.OsGlb.GroupLightBehavior);
        dt2.Columns.Add(FeatureSet.OsGlb.GroupLightBehavior, typeof(Byte));

        this.FeatureData.Add(FeatureSet.OsGlb.OccupancySharingEnabled, dt);
        this.FeatureData.Add(FeatureSet.OsGlb.GroupLightBehavior, dt2);
    }

    internal void QueueRead(NetworkNode node)
    {
        // Clear drops rows but keeps the columns, so the next read fills the same schemas.
        this.FeatureData[FeatureSet.OsGlb.OccupancySharingEnabled].Clear();
        this.FeatureData[FeatureSet.OsGlb.GroupLightBehavior].Clear();

        this.QueueAction(() => this.ReadNodeValues(node), FeatureSet.OsGlb.Values, ReadWriteStatus.Read, node);
    }

    internal void QueueWrite(Byte[] data, NetworkNode node)
    {
        // The data array is captured by the lambda and used when the queued action runs, not at
        // queue time.
        this.QueueAction(() => this.WriteNodeValues(data, node), FeatureSet.OsGlb.Values, ReadWriteStatus.Write, node);
    }

    protected abstract void ReadNodeValues(NetworkNode node);
    protected abstract void WriteNodeValues(Byte[] data, NetworkNode node);

}
