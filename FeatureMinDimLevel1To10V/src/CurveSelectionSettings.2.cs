using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Reads and writes the min dim level curve selection of a lamp on 0-10V control inputs.
/// </summary>
class CurveSelectionSettings : EnabledMinDimLevelFeature
{
    /// <summary>
    /// Base construction runs first, so FeatureData already exists when this table is added; adding
    /// the same key twice would throw.
    /// </summary>
    public CurveSelectionSettings(ICommunicationManager commManager)
        : base(commManager)
    {
        // Min Dim Curve 
        DataTable minDimCurveData = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);
        // The column shares its name with the table key, giving one byte column in a table that
        // holds at most one row per read.
        minDimCurveData.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, minDimCurveData);
    }

    #region Public Methods

    /// <summary>
    /// Stale rows are dropped first so a failed read leaves the table empty rather than showing a
    /// previous lamp's value.
    /// </summary>
    internal void LoadCurveSelection(NetworkNode node)
    {
        // Clear out all the existing data so we get all new data
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();

        // Queue the action to read the memory bank data
        QueueAction(() => BeginReadCurveSelection(node),
                                            MinDimLevelOneToTenVolt.CurveSelection,
                                            (ReadWriteStatus)ConstantProvider.oe(4), node);
    }

    /// <summary>
    /// The caller's byte goes to the lamp unchecked, so any range limit on curve values must be
    /// applied before this call.
    /// </summary>
    internal void SaveCurveSelection(byte curveSelection, NetworkNode node)
    {
        // Clear out all the existing data so we get all new data
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();

        // Queue the action to write the memory bank data
        QueueAction(() => BeginWriteCurveSelection(curveSelection, node),
                                            MinDimLevelOneToTenVolt.CurveSelection,
                                            (ReadWriteStatus)ConstantProvider.oe(3), node);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// The enabled flag lives in the same memory bank as the curve selection and dim-to-off values,
    /// at its own offset.
    /// </summary>
    protected override void ReadEnabledFlag(NetworkNode node)
    {
        // Get the data
        ReadMemoryBank((ushort)ConstantProvider.oe(11),
            (byte)ConstantProvider.oe(15),
            (byte)ConstantProvider.oe(0),
            HandleEnabledMessage, node);
    }

    /// <summary>
    /// Every write is wrapped in unlock and lock of the same bank; dropping either step breaks the
    /// pattern all writers here follow.
    /// </summary>
    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank((ushort)ConstantProvider.oe(11), node);

        // Set the value
        WriteMemoryBank((ushort)ConstantProvider.oe(11),
            (byte)ConstantProvider.oe(15),
            new byte[] { Utility.Conversion.ToByte(enabled) }, node);

        // Lock the memory bank
        LockMemoryBank((ushort)ConstantProvider.oe(11), node);
    }

    /// <summary>
    /// Requests the curve selection from the lamps memory bank.
    /// </summary>
    protected void BeginReadCurveSelection(NetworkNode node)
    {
        // Get the data
        ReadMemoryBank((ushort)ConstantProvider.oe(11),
            (byte)ConstantProvider.oe(3),
            (byte)ConstantProvider.oe(0),
            HandleCurveSelectionMessage, node);
    }

    /// <summary>
    /// Actually sets the value of the feature
    /// </summary>
    /// <param name="curveSelection"></param>
    protected void BeginWriteCurveSelection(byte curveSelection, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank((ushort)ConstantProvider.oe(11), node);

        // Write the curve selection
        WriteMemoryBank((ushort)ConstantProvider.oe(11),
                         (byte)ConstantProvider.oe(3), new byte[] { curveSelection }, node);

        // Lock the memory bank
        LockMemoryBank((ushort)ConstantProvider.oe(11), node);
    }

    /// <summary>
    /// Only a value of exactly 1 is treated as enabled; 0 and every other byte map to disabled.
    /// </summary>
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        fe(message.Data[(int)ByteIndex.FirstByte] == 1);
    }

    protected void HandleCurveSelectionMessage(CommunicationMessage message)
    {
        // Only the first data byte is used; any further bytes in the response are ignored.
        AddCurveSelectionRow(message.Data[(int)ByteIndex.FirstByte]);
    }

    /// <summary>
    /// Parses the value of the curve selection.
    /// </summary>
    /// <param name="curveSelection"></param>
    protected void AddCurveSelectionRow(byte curveSelection)
    {
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows.Add(new object[] { curveSelection });
    }

    #endregion
}
