#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using CommLayerInterface;
using NetworkLayout;

using Utility;

#endregion

#region CurveSelectionSettings

/// <summary>
/// Holds the curve selection byte and the enable flag, both kept as single bytes in the same memory
/// bank; read results are collected in a one-column data table.
/// </summary>
internal class CurveSelectionSettings : EnabledBank
{
    public CurveSelectionSettings (CommLayer.ICommunicationManager commManager) : base (commManager)
    {
        // The table and its single column share the feature key, so callers find the value under
        // the same name they use to queue the action.
        System.Data.DataTable dataTable = new System.Data.DataTable (FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        // <CurveSelection>
        dataTable.Columns.Add (FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof (byte));

        // Export feature data to main feature set
        FeatureData.Add (FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, dataTable);
    }

    #region User API

    /// <summary>
    /// Read curve selection from the specified node.
    /// </summary>
    internal void QueueCurveRead (NetworkNode node)
    {
        // Clear feature data
        FeatureData [FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear ();
        // Queue the action
        QueueAction (() => ReadCurveSelection (node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Write curve selection to the specified node.
    /// </summary>
    internal void QueueCurveWrite (byte curveSelection, NetworkNode node)
    {
        // Clear feature data
        FeatureData [FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear ();
        // Queue the action
        QueueAction (() => WriteCurveSelection (curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Write, node);
    }

    #endregion

    #region Memory Bank Access

    /// <summary>
    /// Read the enabled flag from the specified node.
    /// </summary>
    protected override void ReadEnabledFlag (NetworkNode node)
    {
        // The enable flag is one byte at a different offset from the curve selection byte within
        // the same bank.
        ReadMemoryBank ((ushort) ConstantProvider.qd (22), (byte) ConstantProvider.qd (12), 1, HandleEnabledFlagMessage, node);
    }

    /// <summary>
    /// Write the enabled flag to the specified node.
    /// </summary>
    protected override void WriteEnabledFlag (bool enabled, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank ((ushort) ConstantProvider.qd (22), node);
        // Write the flag
        WriteMemoryBank ((ushort) ConstantProvider.qd (22), (byte) ConstantProvider.qd (12), new byte [] { Conversion.ToByte (enabled) }, node);
        // Lock the memory bank
        LockMemoryBank ((ushort) ConstantProvider.qd (22), node);
    }

    /// <summary>
    /// Read curve selection from the memory bank of the specified node.
    /// </summary>
    protected void ReadCurveSelection (NetworkNode node)
    {
        // Only one byte is read, so the reply handler must take its value from the first data byte
        // only.
        ReadMemoryBank ((ushort) ConstantProvider.qd (22), (byte) ConstantProvider.qd (10), 1, HandleCurveSelectionReply, node);
    }

    /// <summary>
    /// Write curve selection to the memory bank of the specified node.
    /// </summary>
    protected void WriteCurveSelection (byte curveSelection, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank ((ushort) ConstantProvider.qd (22), node);
        // Write the curve selection
        WriteMemoryBank ((ushort) ConstantProvider.qd (22), (byte) ConstantProvider.qd (10), new byte [] { curveSelection }, node);
        // Lock the memory bank
        LockMemoryBank ((ushort) ConstantProvider.qd (22), node);
    }

    #endregion

    #region Callback Handlers

    /// <summary>
    /// Called when memory bank is read.
    /// </summary>
    protected override void HandleEnabledFlagMessage (CommunicationMessage message)
    {
        // Only a byte equal to 1 counts as enabled; any other value, including values above 1,
        // reads as disabled.
        gk (message.Data [0] == 1);
    }

    /// <summary>
    /// Called when memory bank is read.
    /// </summary>
    protected void HandleCurveSelectionReply (CommunicationMessage message)
    {
        // Each reply adds one row, so the table holds one row per completed read.
        AddCurveSelectionRow (message.Data [0]);
    }

    /// <summary>
    /// Called when memory bank is read.
    /// </summary>
    protected void AddCurveSelectionRow (byte curveSelection)
    {
        // The value order must match the column order set up in the constructor.
        FeatureData [FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows.Add (
            curveSelection
            );
    }

    #endregion
}

#endregion
