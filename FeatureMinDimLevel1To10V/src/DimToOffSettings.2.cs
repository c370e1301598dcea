using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

/// <summary>
/// Determines what happens if the lamp receives a minimum dim level less 
/// than 10% on 0-10V control inputs.
/// </summary>
class DimToOffSettings : CurveSelectionSettings
{
    /// <summary>
    /// Adds the dim-to-off table beside the curve-selection table that the base constructor
    /// registers, so one instance answers both loads and saves.
    /// </summary>
    public DimToOffSettings(ICommunicationManager commManager)
        : base(commManager)
    {
        // Dim to Off Value
        DataTable dimToOffData = new DataTable(MinDimLevelOneToTenVolt.DimToOffValues);
        // Column order here must match the order of values in AddDimToOffRow, since rows are added
        // positionally.
        dimToOffData.Columns.Add(MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimToOffData.Columns.Add(MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dimToOffData.Columns.Add(MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        FeatureData.Add(MinDimLevelOneToTenVolt.DimToOffValues, dimToOffData);
    }

    #region Public Methods

    /// <summary>
    /// Clearing before queueing means readers see an empty table until the response row arrives,
    /// never stale values.
    /// </summary>
    internal void LoadDimToOffFeature(NetworkNode node)
    {
        // Clear out all the existing data so we get all new data
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();

        // Queue the action to read the memory bank data
        QueueAction(() => BeginReadDimToOff(node),
                                            MinDimLevelOneToTenVolt.DimToOffValues,
                                            (ReadWriteStatus)ConstantProvider.oe(4), node);
    }

    /// <summary>
    /// The written bytes are not echoed into the table; a later load is needed to see what the lamp
    /// holds.
    /// </summary>
    internal void SaveDimToOffFeature(byte[] values, NetworkNode node)
    {
        // Clear out all the existing data so we get all new data
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Clear();

        // Queue the action to write the memory bank data
        QueueAction(() => BeginWriteDimToOff(values, node),
                                            MinDimLevelOneToTenVolt.DimToOffValues,
                                            (ReadWriteStatus)ConstantProvider.oe(3), node);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Requests the dim to off values from the lamps memory bank.
    /// </summary>
    protected void BeginReadDimToOff(NetworkNode node)
    {
        // Request the data
        ReadMemoryBank((ushort)ConstantProvider.oe(11), (byte)ConstantProvider.oe(13),
                        (byte)ConstantProvider.oe(5), AddDimToOffRow, node);
    }

    /// <summary>
    /// Writes the dim to off values to the lamps memory bank.
    /// </summary>
    protected void BeginWriteDimToOff(byte[] values, NetworkNode node)
    {
        // Unlock the memory bank
        UnlockMemoryBank((ushort)ConstantProvider.oe(11), node);

        // Write the dim to off values
        WriteMemoryBank((ushort)ConstantProvider.oe(11),
                         (byte)ConstantProvider.oe(13), values, node);

        // Lock the memory bank
        LockMemoryBank((ushort)ConstantProvider.oe(11), node);
    }

    /// <summary>
    /// Gets the dim to off values read from the lamps memory bank.
    /// </summary>
    protected void AddDimToOffRow(CommunicationMessage message)
    {
        // Bytes map to enabled, fade-on and fade-off in that order; only a first byte of exactly 1
        // counts as enabled, any other value reads as false.
        FeatureData[MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(new object[] {
        // Data 0
        message.Data[(int)ByteIndex.FirstByte] == 1,
        // Data 1
        message.Data[(int)ByteIndex.SecondByte],
        // Data 2
        message.Data[(int)ByteIndex.ThirdByte],
        });
    }
    #endregion
}
