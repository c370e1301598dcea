using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;
using static System.FormattableString;

#region Script
/// <summary>
/// Base for scripts that read and write the DTL lock; subclasses supply the device I/O for one
/// value.
/// </summary>
internal abstract class DtlLockScriptBase : FeatureScript
{
    internal DtlLockScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // The table and its single column share the Enabled key so read results can be found under
        // the same name in FeatureData.
        var enableDtlLock = new DataTable(FeatureSet.DtlLock.Enabled);
        enableDtlLock.Columns.Add(FeatureSet.DtlLock.Enabled, typeof(bool));
        FeatureData.Add(FeatureSet.DtlLock.Enabled, enableDtlLock);
    }

    /// <summary>
    /// Read the DTL lock information of device nodes.
    /// </summary>
    /// <param name="node">Device to read feature value.</param>
    internal void RefreshLock(NetworkNode node)
    {
        QueueAction(() => UpdateEnableDtlLockValue(node), FeatureSet.DtlLock.Enabled, ReadWriteStatus.Read, node);
        // The cached table is emptied right after queuing the read, so stale rows from an earlier
        // read are not taken for the new result.
        FeatureData[FeatureSet.DtlLock.Enabled].Clear();
    }

    /// <summary>
    /// Set the DTL lock value of device nodes.
    /// </summary>
    /// <param name="enabled">Enabled DTL lock value.</param>
    /// <param name="node">Device to write feature value.</param>
    internal void SetLock(bool enabled, NetworkNode node)
    {
        // The flag is sent to the device as one byte, 1 for enabled and 0 for disabled.
        QueueAction(() => ApplyLockValue((byte)(enabled ? 1 : 0), node),
            FeatureSet.DtlLock.Enabled, ReadWriteStatus.Write, node);
    }

    protected abstract void ApplyLockValue(byte value, NetworkNode node);
    protected abstract void UpdateEnableDtlLockValue(NetworkNode node);
}
#endregion Script
