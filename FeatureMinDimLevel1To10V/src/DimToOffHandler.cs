using System.Linq;
using NetworkLayout;
using System.Data;
using CommLayerInterface;
using Utility;

/// <summary>
/// Class containing Minimum Dimming Level 1-10V LCU 
/// and Dim To OFF functionality
/// </summary>
internal class DimToOffHandler : CurveSelectionHandler
{
    /// <summary>
    /// Constructor which initializes the 
    /// data Objects of the feature class 
    /// and adds them to the dictionary.
    /// </summary>
    public DimToOffHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
        // The table is registered under the same key that the schedule and append methods use to
        // find it, so the column order here must match the three values added per received
        // message.
        DataTable dimToOffValues = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dimToOffValues);
    }

    /// <summary>
    /// Clears the Dim To OFF data table and requests the reading of the values from the node.
    /// </summary>
    internal void ScheduleDimToOffRead(NetworkNode node)
    {
        // Clearing before queuing means readers see an empty table until the read completes, never
        // stale values mixed with new ones.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOffBank(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Complete, node);
    }

    /// <summary>
    /// Clears the Dim To OFF data table and requests the writing of the values to the node.
    /// </summary>
    internal void ScheduleDimToOffWrite(byte[] values, NetworkNode node)
    {
        // The table is emptied on write as well, so old values are not shown as current once the
        // node has been changed.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOffBank(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.CompleteWithRelog, node);
    }

    /// <summary>
    /// Reads the values from the node in the network and adds to the data table.
    /// </summary>
    protected void ReadDimToOffBank(NetworkNode node)
    {
        // Three bytes are read from the bank start offset: the enable byte, then fade-on and
        // fade-off times, matching the order AppendDimToOffRow expects.
        ReadMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(8), 3, AppendDimToOffRow, node);
    }

    /// <summary>
    /// Unlocks the memory bank, writes the values to the node and locks it again.
    /// </summary>
    protected void WriteDimToOffBank(byte[] values, NetworkNode node)
    {
        // The bank is unlocked first and locked again after the write; both steps use the same
        // bank number as the write itself.
        UnlockMemoryBank((ushort)ValueProvider.qd(22), node);
        WriteMemoryBank((ushort)ValueProvider.qd(22), (byte)ValueProvider.qd(8), values, node);
        LockMemoryBank((ushort)ValueProvider.qd(22), node);
    }

    /// <summary>
    /// Adds the received values to the Dim To OFF data table.
    /// </summary>
    protected void AppendDimToOffRow(CommunicationMessage message)
    {
        // Only a byte equal to 1 counts as enabled; any other value, including 2 or 255, is stored
        // as false.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(
            message.Data[0] == 1,
            message.Data[1],
            message.Data[2]
        );
    }
}
