using System.Data;
using System.Linq;
using CommLayerInterface;
using Utility;
using NetworkLayout;
using CommLayer;
using DeviceLayerInterface;

/// <summary>
/// Deriving from CurveSelectionFeature means the base constructor adds the curve-selection table
/// first, and this class adds the dim-to-off table to the same feature data.
/// </summary>
internal class DimToOffFeature : CurveSelectionFeature
{
    public DimToOffFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Define data columns
        DataTable dimToOffValues = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));

        // Add data table to feature's data set
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dimToOffValues);
    }

    #region Get/Set Commands

    internal void RefreshDimToOffTable(NetworkLayout.NetworkNode node)
    {
        // The table is cleared before the read is queued, so the read handler's single appended
        // row does not sit beside rows from an earlier refresh.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        base.QueueAction(() => ReadDimToOffMemory(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The values array is written as-is from the start offset, so its length and byte order must
    /// match the device layout that AddDimToOffRow reads back.
    /// </summary>
    internal void WriteDimToOffValues(byte[] values, NetworkLayout.NetworkNode node)
    {
        // The table is emptied before the write and not refilled here, so it stays empty until
        // RefreshDimToOffTable runs again.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        base.QueueAction(() => WriteDimToOffMemory(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Read the dim to off values from the memory bank
    /// </summary>
    protected void ReadDimToOffMemory(NetworkNode node)
    {
        // The read length must cover every byte that AddDimToOffRow indexes, or the handler reads
        // past the returned data.
        base.ReadMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(8), (byte)DeviceConstants.qd(14), AddDimToOffRow, node);
    }

    /// <summary>
    /// Write the dim to off values to the memory bank
    /// </summary>
    protected void WriteDimToOffMemory(byte[] values, NetworkNode node)
    {
        // Unlock the memory bank for writing
        base.UnlockMemoryBank((ushort)DeviceConstants.qd(22), node);

        // Write the new dim to offs
        base.WriteMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(8), values, node);

        // Lock the memory bank for writing, so random writes cannot take place
        base.LockMemoryBank((ushort)DeviceConstants.qd(22), node);
    }

    /// <summary>
    /// Handle the dim to off memory read response
    /// </summary>
    protected void AddDimToOffRow(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;

        // Determine if dim to off is enabled
        bool enabled = message.Data[DeviceConstants.qd(9)] == DeviceConstants.qd(7);

        // Add the memory values to the device
        object[] row = new object[DeviceConstants.qd(14)];
        // The row slots must follow the column order set in the constructor: the enabled flag,
        // then fade-on time, then fade-off time.
        row[DeviceConstants.qd(9)] = enabled;
        row[DeviceConstants.qd(7)] = message.Data[DeviceConstants.qd(7)];
        row[DeviceConstants.qd(13)] = message.Data[DeviceConstants.qd(13)];
        rows.Add(row);
    }

    #endregion
}

/// <summary>
/// Keeps the curve-selection byte and the feature's enabled flag, which sit at different offsets of
/// the same memory bank.
/// </summary>
internal class CurveSelectionFeature : FeatureSettingsBank
{
    public CurveSelectionFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Define data columns
        DataTable curveSelection = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
        curveSelection.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));

        // Add data table to feature's data set
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, curveSelection);
    }

    #region Get/Set Commands

    internal void RefreshCurveSelectionTable(NetworkLayout.NetworkNode node)
    {
        // Clearing before the queued read keeps the table to the single row that
        // AddCurveSelectionRow appends.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        base.QueueAction(() => ReadCurveSelectionMemory(node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// The table is emptied before the write, so it shows no curve until a refresh reads the value
    /// back.
    /// </summary>
    internal void SetCurveSelection(byte curveSelection, NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();
        base.QueueAction(() => WriteCurveSelectionToBank(curveSelection, node), FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.Write, node);
    }

    /// <summary>
    /// Read the enabled flag from the memory bank
    /// </summary>
    protected override void ReadEnabledBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(12), (byte)DeviceConstants.qd(7), ParseEnabledMessage, node);
    }

    /// <summary>
    /// Write the enabled flag to the memory bank
    /// </summary>
    protected override void SendEnabledState(bool enabled, NetworkNode node)
    {
        // Unlock the memory bank for writing
        base.UnlockMemoryBank((ushort)DeviceConstants.qd(22), node);

        // Write the new enabled flag
        byte[] data = new byte[DeviceConstants.qd(7)];
        // The write buffer is sized by the same constant used as the read length in
        // ReadEnabledBank, so the enabled flag is read and written at that one size.
        data[DeviceConstants.qd(9)] = Conversion.ToByte(enabled);
        base.WriteMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(12), data, node);

        // Lock the memory bank for writing, so random writes cannot take place
        base.LockMemoryBank((ushort)DeviceConstants.qd(22), node);
    }

    /// <summary>
    /// Read the curve selection from the memory bank
    /// </summary>
    protected void ReadCurveSelectionMemory(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(10), (byte)DeviceConstants.qd(7), HandleCurveSelectionMessage, node);
    }

    /// <summary>
    /// Write the curve selection to the memory bank
    /// </summary>
    protected void WriteCurveSelectionToBank(byte curveSelection, NetworkNode node)
    {
        // Unlock the memory bank for writing
        base.UnlockMemoryBank((ushort)DeviceConstants.qd(22), node);

        // Write the new curve selection
        byte[] data = new byte[DeviceConstants.qd(7)];
        // The byte is written unchecked, so any range limit on curve values is left to the caller
        // or the device.
        data[DeviceConstants.qd(9)] = curveSelection;
        base.WriteMemoryBank((ushort)DeviceConstants.qd(22), (byte)DeviceConstants.qd(10), data, node);

        // Lock the memory bank for writing, so random writes cannot take place
        base.LockMemoryBank((ushort)DeviceConstants.qd(22), node);
    }

    /// <summary>
    /// Handle the enabled flag memory read response
    /// </summary>
    protected override void ParseEnabledMessage(CommunicationMessage message)
    {
        // Only this exact byte value means enabled; any other value is passed on as disabled.
        gk(message.Data[DeviceConstants.qd(9)] == DeviceConstants.qd(7));
    }

    /// <summary>
    /// Handle the GetCurveSelection memory read response
    /// </summary>
    protected void HandleCurveSelectionMessage(CommunicationMessage message)
    {
        // Call another function so we can use the function outside the event too
        AddCurveSelectionRow(message.Data[DeviceConstants.qd(9)]);
    }

    /// <summary>
    /// Handle GetCurveSelection response
    /// </summary>
    protected void AddCurveSelectionRow(byte curveSelection)
    {
        DataRowCollection rows = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows;

        // Add the memory values to the device
        object[] row = new object[DeviceConstants.qd(7)];
        // The table has one column, so the row holds only the curve byte.
        row[DeviceConstants.qd(9)] = curveSelection;
        rows.Add(row);
    }

    #endregion
}
