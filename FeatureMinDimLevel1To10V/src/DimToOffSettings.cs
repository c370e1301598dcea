#region Using Directives

using System;
using System.Linq;

using CommLayerInterface;
using NetworkLayout;

using Utility;

#endregion

#region DimToOffSettings

/// <summary>
/// Extends the curve selection settings, so one instance serves the curve, enable flag and
/// dim-to-off values of the same bank.
/// </summary>
internal class DimToOffSettings : CurveSelectionSettings
{
    public DimToOffSettings (CommLayer.ICommunicationManager commManager) : base (commManager)
    {
        // Column order fixes the positional order used when rows are added from a read reply.
        System.Data.DataTable dataTable = new System.Data.DataTable (FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        dataTable.Columns.Add (FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof (bool));
        dataTable.Columns.Add (FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof (byte));
        dataTable.Columns.Add (FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof (byte));

        // Export feature data to main feature set
        FeatureData.Add (FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dataTable);
    }

    #region User API

    /// <summary>
    /// Read dim to off values from the specified node.
    /// </summary>
    internal void QueueReadDimToOff (NetworkNode node)
    {
        // Clearing before queuing leaves the table empty until the reply arrives, so it never
        // shows values from an earlier node.
        FeatureData [FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear ();
        QueueAction (() => ReadDimToOffBank (node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Write dim to off values to the specified node.
    /// </summary>
    internal void QueueWriteDimToOff (byte[] values, NetworkNode node)
    {
        // A write also clears the table, because the stored values no longer match the node.
        FeatureData [FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear ();
        QueueAction (() => WriteDimToOffBank (values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Memory Bank Access

    /// <summary>
    /// Read dim to off values from the memory bank of the specified node.
    /// </summary>
    protected void ReadDimToOffBank (NetworkNode node)
    {
        // Three consecutive bytes starting at the dim-to-off offset: enable flag, fade on time,
        // fade off time, in that order.
        ReadMemoryBank ((ushort) ConstantProvider.qd (22), (byte) ConstantProvider.qd (8), 3, AddDimToOffRow, node);
    }

    /// <summary>
    /// Write dim to off values to the memory bank of the specified node.
    /// </summary>
    protected void WriteDimToOffBank (byte[] values, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank ((ushort) ConstantProvider.qd (22), node);
        // Write the values
        WriteMemoryBank ((ushort) ConstantProvider.qd (22), (byte) ConstantProvider.qd (8), values, node);
        // Lock the memory bank
        LockMemoryBank ((ushort) ConstantProvider.qd (22), node);
    }

    #endregion

    #region Callback Handlers

    /// <summary>
    /// Called when memory bank is read.
    /// </summary>
    protected void AddDimToOffRow (CommunicationMessage message)
    {
        // The data must hold at least three bytes. The first byte counts as enabled only when it
        // equals 1; the fade times are stored unconverted.
        FeatureData [FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add (
            message.Data [0] == 1,
            message.Data [1],
            message.Data [2]
            );
   }

    #endregion

}

#endregion
