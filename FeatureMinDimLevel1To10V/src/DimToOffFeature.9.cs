using System;
using System.Data;
using Utility.FeatureSet;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;

/// <summary>
/// This feature class contains functions that can read and write the RDIM feature Dim To Off values.
/// </summary>
class DimToOffFeature : CurveSelectionFeature
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="commManager">CommManager object.</param>
    public DimToOffFeature(ICommunicationManager commManager)
        : base(commManager)
    {
        // Column order matters: AddDimToOffRow fills rows by position, so its array indices must
        // follow this enabled, fade-on, fade-off order.
        DataTable newTable = new DataTable(MinDimLevelOneToTenVolt.DimToOffValues);
        newTable.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        newTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        newTable.Columns.Add(MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.DimToOffValues, newTable);
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Query the end to end system to get the Dim To Off values.
    /// </summary>
    /// <param name="node">Node for network layout.</param>
    internal void RefreshDimToOff(NetworkNode node)
    {
        // Clearing before the read is queued means the table only holds values from the latest
        // reply, so stale values are not shown while the request is pending.
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => StartReadDimToOff(node),
            MinDimLevelOneToTenVolt.DimToOffValues, (CommLayerInterface.ReadWriteStatus)ParameterCodes.oe(4), node);
    }

    /// <summary>
    /// Program the End to End system with the new Dim To Off Values.
    /// </summary>
    /// <param name="values">Byte array for Dim To Off values.</param>
    /// <param name="node">Node for network layout.</param>
    internal void SetDimToOff(byte[] values, NetworkNode node)
    {
        // Old values are dropped because they no longer match what the device will hold after the
        // write; call RefreshDimToOff to read the new ones back.
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOffBank(values, node),
            MinDimLevelOneToTenVolt.DimToOffValues, (CommLayerInterface.ReadWriteStatus)ParameterCodes.oe(3), node);
    }

    #endregion

    #region Protected Functions

    /// <summary>
    /// Request to query the Dim To Off values from the end device.
    /// </summary>
    /// <param name="node">Node for network layout.</param>
    protected void StartReadDimToOff(NetworkNode node)
    {
        // This read must use the same bank and offset that WriteDimToOffBank writes, or the values
        // read back will not match the values written.
        ReadMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(13), (byte)ParameterCodes.oe(5), AddDimToOffRow, node);
    }

    /// <summary>
    /// Program the end device with new Dim To Off Values.
    /// </summary>
    /// <param name="values">Byte array for Dim To Off values.</param>
    /// <param name="node">Node for network layout.</param>
    protected void WriteDimToOffBank(byte[] values, NetworkNode node)
    {
        // The bank is unlocked for the write and locked again straight after; keep these three
        // calls in this order and on the same bank.
        UnlockMemoryBank((ushort)ParameterCodes.oe(11), node);
        WriteMemoryBank((ushort)ParameterCodes.oe(11), (byte)ParameterCodes.oe(13), values, node);
        LockMemoryBank((ushort)ParameterCodes.oe(11), node);
    }

    /// <summary>
    /// Recieved the Dim To Off values.
    /// </summary>
    /// <param name="message">Communication Message from the end device.</param>
    protected void AddDimToOffRow(CommunicationMessage message)
    {
        DataRowCollection rows = FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Rows;
        object[] values = new object[ParameterCodes.oe(5)];
        // The enabled flag is true only when the device byte equals the compared code; any other
        // byte reads as disabled.
        values[ParameterCodes.oe(2)] = message.Data[ParameterCodes.oe(2)] == ParameterCodes.oe(0);
        values[ParameterCodes.oe(0)] = message.Data[ParameterCodes.oe(0)];
        values[ParameterCodes.oe(4)] = message.Data[ParameterCodes.oe(4)];
        // DataRowCollection.Add maps the array to the columns by position, so any slot left unset
        // stays null in that column.
        rows.Add(values);
    }

    #endregion
}
