using System;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Adds the 0–10 V curve selection to the enabled-flag handling, and also supplies the memory bank
/// reads and writes for that flag.
/// </summary>
internal class CurveSelectionFeature : MinDimLevelEnabledFeature
{
    #region Constructor

    /// <summary>
    /// Setup for the curve selection part of the MinDimLevelOneToTenVolt feature.
    /// </summary>
    /// <param name="commManager">The communication manager object which is being used.</param> 
    public CurveSelectionFeature(ICommunicationManager commManager) : base(commManager)
    {
        DataTable curveDataTable;

        // The table and its single byte column share the CurveSelection name; AddCurveSelectionRow
        // fills that one column positionally.
        curveDataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        curveDataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));

        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveDataTable);
    }

    #endregion

    #region MinDimLevelOneToTenVolt Commands

    /// <summary>
    /// Clears the stored curve selection and reads the board's curve selection.
    /// </summary>
    /// <param name="node">The node to get the values of.</param>
    internal void RefreshCurveSelection(NetworkNode node)
    {
        // Clearing first means a row present after the read came from the current reply.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => ReadCurveSelection(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.READ, node);
    }

    /// <summary>
    /// Clears the stored curve selection and writes the board's curve selection.
    /// </summary>
    /// <param name="node">The node to set the values of.</param>
    internal void QueueCurveSelectionWrite(byte curveSelection, NetworkNode node)
    {
        // The table stays empty after the write until RefreshCurveSelection reads the value back.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => WriteCurveSelection(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.WRITE, node);
    }

    /// <summary>
    /// Memory bank driver for reading whether the minimum dim level is enabled.
    /// </summary>
    /// <param name="node">The node to be communicated with.</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        // The read and WriteEnabled must use the same offset, so a change to the lookup argument
        // has to be made in both.
        ReadMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL,
                        (byte)ConstantLookup.pd(1), MemoryBankConstants.ONE_BYTE_TRANSFER,
                        OnEnabledMessage, node);
    }

    /// <summary>
    /// Memory bank driver for writing whether the minimum dim level is enabled.
    /// </summary>
    /// <param name="enabled">Whether the minimum dim level is enabled.</param>
    /// <param name="node">The node to be communicated with.</param>
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // Unlock, write, lock runs in this order so the bank is locked again once the single byte
        // is written.
        UnlockMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL, node);
        WriteMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL,
                        (byte)ConstantLookup.pd(1), new Byte[] { Utility.Conversion.ToByte(enabled) }, node);
        LockMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL, node);
    }

    /// <summary>
    /// Memory bank driver for reading the board's curve selection.
    /// </summary>
    /// <param name="node">The node to be communicated with.</param>
    protected void ReadCurveSelection(NetworkNode node)
    {
        ReadMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL,
                        MemoryBankConstants.V10_CURVE_SELECTION, MemoryBankConstants.ONE_BYTE_TRANSFER,
                        ParseCurveSelectionMessage, node);
    }

    /// <summary>
    /// Memory bank driver for writing the board's curve selection.
    /// </summary>
    /// <param name="node">The node to be communicated with.</param>
    protected void WriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        // Same unlock, write, lock order as the other writes; curveSelection is written unchecked
        // as one byte.
        UnlockMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL, node);
        WriteMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL,
                        MemoryBankConstants.V10_CURVE_SELECTION, new Byte[] { curveSelection }, node);
        LockMemoryBank(MemoryBankConstants.MINIMUM_DIMMING_LEVEL, node);
    }

    /// <summary>
    /// Run after a message has been returned after reading whether the minimum dim level is enabled.
    /// </summary>
    /// <param name="message">The message that was read.</param>
    protected override void OnEnabledMessage(CommunicationMessage message)
    {
        // Only the first data byte is used, and any value other than MemoryBankConstants.TRUE is
        // taken as false.
        fv(message.Data[MemoryBankConstants.INDEX_ZERO_DATA] == MemoryBankConstants.TRUE);
    }

    /// <summary>
    /// Platform specific message that is run after a message has been returned after reading the board's curve selection.
    /// </summary>
    /// <param name="message">The message that was read.</param>
    protected void ParseCurveSelectionMessage(CommunicationMessage message)
    {
        // A one-byte transfer is requested, so only the first data byte holds the curve value.
        AddCurveSelectionRow(message.Data[MemoryBankConstants.INDEX_ZERO_DATA]);
    }

    /// <summary>
    /// Platform specific message that is run after a message has been returned after reading the board's curve selection.
    /// </summary>
    /// <param name="curveSelection">The value of the curve selection.</param>
    protected void AddCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection values = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows;
        // Rows accumulate; only the Clear in refresh or write empties the table.
        values.Add(new object[] { curveSelection });
    }
    #endregion
}
