using System.Data;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility.FeatureSet;
using Utility;

/// <summary>
/// This feature class contains functions that can read and write the RDIM feature dimming curve selection.
/// </summary>
class CurveSelectionFeature : MinDimLevelEnabledFeature
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager">CommManager object.</param>
    public CurveSelectionFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // The table and its single column share one name, which is also the key used to look the
        // table up in FeatureData.
        DataTable newTable = new DataTable(MinDimLevelOneToTenVolt.CurveSelection);
        newTable.Columns.Add(MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.CurveSelection, newTable);
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Query the dimming curve from the end device.
    /// </summary>
    /// <param name="node">Node for network layout.</param>
    internal void RefreshCurveSelection(NetworkNode node)
    {
        // Clearing first means the table only ever holds the row from the latest reply, never a
        // stale curve.
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
        QueueAction(() => StartReadCurveSelection(node),
            MinDimLevelOneToTenVolt.CurveSelection, (CommLayerInterface.ReadWriteStatus)ParameterCodes.oe(4), node);
    }

    /// <summary>
    /// Set a new dimming curve to the end device.
    /// </summary>
    /// <param name="curveSelection">Byte value for curveSelection.</param>
    /// <param name="node">Node for network layout.</param>
    internal void SetCurveSelection(byte curveSelection, NetworkNode node)
    {
        FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Clear();
        // The cached curve is dropped because the write changes it; call RefreshCurveSelection to
        // read back the value the device took.
        QueueAction(() => WriteCurveSelectionBank(curveSelection, node),
            MinDimLevelOneToTenVolt.CurveSelection, (CommLayerInterface.ReadWriteStatus)ParameterCodes.oe(3), node);
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Request to read the enabled state from the end device.
    /// </summary>
    /// <param name="node">Node for network layout.</param>
    protected override void ReadEnabledBank(NetworkNode node)
    {
        // Override of the base feature's enabled read, pointed at this device's bank and offset;
        // it must match the offset that WriteEnabledBank writes.
        ReadMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(15), (byte)ParameterCodes.oe(0), HandleEnabledBankReply, node);
    }

    /// <summary>
    /// Request to program the end device with a new enabled state.
    /// </summary>
    /// <param name="enabled">Boolean to indicate if the end device is enabled.</param>
    /// <param name="node">Node for network layout.</param>
    protected override void WriteEnabledBank(bool enabled, NetworkNode node)
    {
        // Writes only succeed between unlock and lock, so every write on this bank uses the same
        // unlock, write, lock order.
        UnlockMemoryBank((ushort)ParameterCodes.oe(11), node);
        // The buffer length sets how many bytes WriteMemoryBank sends, so the single slot filled
        // below must lie inside it.
        byte[] values = new byte[ParameterCodes.oe(0)];
        // The bool is stored as a byte; HandleEnabledBankReply reads it back by comparing that
        // byte to a code.
        values[ParameterCodes.oe(2)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(15), values, node);
        LockMemoryBank((ushort)ParameterCodes.oe(11), node);
    }

    /// <summary>
    /// Request to query the dimming curve from the end device.
    /// </summary>
    /// <param name="node">Node for network layout.</param>
    protected void StartReadCurveSelection(NetworkNode node)
    {
        // This read uses the same bank and offset that WriteCurveSelectionBank writes.
        ReadMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(3), (byte)ParameterCodes.oe(0), OnCurveSelectionRead, node);
    }

    /// <summary>
    /// Request to program the end device with a new dimming curve.
    /// </summary>
    /// <param name="curveSelection">Byte value for curveSelection.</param>
    /// <param name="node">Node for network layout.</param>
    protected void WriteCurveSelectionBank(byte curveSelection, NetworkNode node)
    {
        // Same unlock, write, lock order as the other writes on this bank; a write without the
        // unlock is not guaranteed to take effect.
        UnlockMemoryBank((ushort)ParameterCodes.oe(11), node);
        byte[] values = new byte[ParameterCodes.oe(0)];
        values[ParameterCodes.oe(2)] = curveSelection;
        WriteMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(3), values, node);
        LockMemoryBank((ushort)ParameterCodes.oe(11), node);
    }

    /// <summary>
    /// Recieved the enabled state from the end device.
    /// </summary>
    /// <param name="message">Communication Message from the end device.</param>
    protected override void HandleEnabledBankReply(CommunicationMessage message)
    {
        // Only one byte of the reply is checked; the result is passed to the base class through
        // fe.
        fe(message.Data[ParameterCodes.oe(2)] == ParameterCodes.oe(0));
    }

    /// <summary>
    /// Recieved the Curve Seletion from the end device.
    /// </summary>
    /// <param name="message">Communication Message from the end device.</param>
    protected void OnCurveSelectionRead(CommunicationMessage message)
    {
        // The raw byte is stored as received; it is not range-checked against the curves the
        // device supports.
        AddCurveSelectionRow(message.Data[ParameterCodes.oe(2)]);
    }

    /// <summary>
    /// Recieved the Curve Seletion from the end device.
    /// </summary>
    /// <param name="curveSelection">Byte value for curveSelection.</param>
    protected void AddCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection rows = FeatureData[MinDimLevelOneToTenVolt.CurveSelection].Rows;
        // The array size must match the table's column count, since rows.Add assigns values by
        // position.
        object[] values = new object[ParameterCodes.oe(0)];
        values[ParameterCodes.oe(2)] = curveSelection;
        rows.Add(values);
    }

    #endregion
}
