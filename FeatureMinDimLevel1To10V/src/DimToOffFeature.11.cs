/*
 * Reads and writes a three-byte block in the occupancy control status bank that holds a dim-to-off
 * enable flag, a fade-on time and a fade-off time. Results go into a DataTable registered in
 * FeatureData. Each queue method clears that table and hands a read or write closure to
 * QueueAction. A read's callback parses the reply into one row, and a write unlocks the bank,
 * writes and locks it again.
 */
using Utility;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using System.Data;

/// <summary>
/// The MinDimLevel feature for controllers.
/// </summary>
internal class DimToOffFeature : CurveSelectionDevice
{
    /// <inheritdoc/>
    public DimToOffFeature(ICommunicationManager commManager) : base(commManager)
    {
        var dimToOffValues = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);
        // The column order (enabled, fade-on, fade-off) must match the argument order of Rows.Add
        // in OnDimToOffReceived.
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
        dimToOffValues.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
        FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, dimToOffValues);

    }

    internal void QueueDimToOffRead(NetworkNode node)
    {
        // Clearing first means the table holds only the row added by the queued read.
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => ReadDimToOff(node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Reading, node);
    }
    internal void QueueDimToOffWrite(byte[] values, NetworkNode node)
    {
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();
        QueueAction(() => WriteDimToOff(values, node), FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.Writing, node);
    }

    protected void ReadDimToOff(NetworkNode node)
    {
        // The length 3 covers one byte for each table column, starting at the shared offset.
        ReadMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, (byte)ByteOffset.OccOneToTenBankTwelveForTimeDimToOffValuesandEnableLocation, 3, OnDimToOffReceived, node);
    }

    protected void WriteDimToOff(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, node);
        // The values are written unchanged at the offset the read uses, so their bytes follow the
        // same enable, fade-on, fade-off layout.
        WriteMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, (byte)ByteOffset.OccOneToTenBankTwelveForTimeDimToOffValuesandEnableLocation, values, node);
        LockMemoryBank((ushort)MemoryBank.OccupancyControlStatusBlockBank, node);
    }

    protected void OnDimToOffReceived(CommunicationMessage message)
    {
        var data = message.Data;
        // Only a byte of exactly 1 counts as enabled, so 0, 2 or 255 all give false.
        bool boolValue = (data[0] == 1);
        byte fadeOnTimeValue = data[1];
        byte fadeOffTimeValue = data[2];
        FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows.Add(boolValue, fadeOnTimeValue, fadeOffTimeValue);
    }
}
