/*
 * Adds dim-to-off settings, read or written as a three-byte block in the same bank as the curve
 * selection but at another offset. Refresh and apply clear a three-column table, then queue the
 * read or the unlock-write-lock sequence. The read callback turns the returned bytes into one row.
 */
using Utility;
using NetworkLayout;
using System.Data;
using CommLayer;
using CommLayerInterface;

internal class DimToOffFeature : CurveSelectionFeature {
  public DimToOffFeature(ICommunicationManager commManager) : base(commManager) {
    var DataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues);

    DataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
    DataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOnTime, typeof(byte));
    DataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.FadeOffTime, typeof(byte));
    FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, DataTable);
  }

  internal void RefreshDimToOffValues(NetworkNode node) {
    void action() => ReadDimToOffMemory(node);
    FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();

    QueueAction(action, FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.MemoryBankRead, node);
  }

  internal void ApplyDimToOffValues(byte[] values, NetworkNode node) {
    void action() => WriteDimToOffMemory(values, node);
    FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Clear();

    QueueAction(action, FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues, ReadWriteStatus.MemoryBankWrite, node);
  }

  protected void ReadDimToOffMemory(NetworkNode node) {
    ReadMemoryBank((ushort)CodeTable.qd(22), (byte)CodeTable.qd(8), 3, AddDimToOffRow, node);
  }

  protected void WriteDimToOffMemory(byte[] values, NetworkNode node) {
    UnlockMemoryBank((ushort)CodeTable.qd(22), node);
    // The bytes are written as given, with no length check. AddDimToOffRow reads this offset back
    // as enabled flag, fade-on time and fade-off time.
    WriteMemoryBank((ushort)CodeTable.qd(22), (byte)CodeTable.qd(8), values, node);
    LockMemoryBank((ushort)CodeTable.qd(22), node);
  }

  protected void AddDimToOffRow(CommunicationMessage message) {
    var DataRow = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.DimToOffValues].Rows;

    // Data {1, 20, 30} gives the row (true, 20, 30); a first byte of 2 gives false.
    DataRow.Add(message.Data[0] == 1, message.Data[1], message.Data[2]);
  }
}
