/*
 * Keeps a node's curve selection as one byte in a single-column table, and reads or writes it,
 * along with an enabled flag, in the same memory bank at different offsets. The load and store
 * methods clear the table and queue a deferred action tagged with a read or write status. When it
 * runs, a read asks for one byte and its callback appends that byte as a row. A write unlocks the
 * bank, writes, then relocks it.
 */
using Utility;
using NetworkLayout;
using System.Data;
using CommLayer;
using CommLayerInterface;

internal class CurveSelectionFeature : EnabledFeature {

  public CurveSelectionFeature(ICommunicationManager commManager) : base(commManager) {
    // The table and its only column both use the CurveSelection name, and FeatureData registers
    // the table under that key, which the other methods use to look it up.
    var dataTable = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection);
    dataTable.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, typeof(byte));
    FeatureData.Add(FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, dataTable);
  }

  internal void LoadCurveSelection(NetworkNode node) {
    void action() => RequestCurveSelection(node);
    // Clearing before queueing drops stale rows, so the row a finished read adds lands in an empty
    // table.
    FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();

    QueueAction(action, FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.MemoryBankRead, node);
  }

  internal void StoreCurveSelection(byte curveSelection, NetworkNode node) {
    void action() => SendCurveSelection(curveSelection, node);
    FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Clear();

    QueueAction(action, FeatureSet.MinDimLevelOneToTenVolt.CurveSelection, ReadWriteStatus.MemoryBankWrite, node);
  }

  protected override void ReadEnabledFlag(NetworkNode node) {
    ReadMemoryBank((ushort)CodeTable.qd(22), (byte)CodeTable.qd(12), 0x01, OnEnabledMessage, node);
  }

  protected override void WriteEnabledCommand(bool enabled, NetworkNode node) {
    // The write is bracketed by unlock and lock calls on the same bank, in that order.
    UnlockMemoryBank((ushort)CodeTable.qd(22), node);
    WriteMemoryBank((ushort)CodeTable.qd(22), (byte)CodeTable.qd(12), new byte[] { Conversion.ToByte(enabled) }, node);
    LockMemoryBank((ushort)CodeTable.qd(22), node);
  }

  protected void RequestCurveSelection(NetworkNode node) {
    ReadMemoryBank((ushort)CodeTable.qd(22), (byte)CodeTable.qd(10), 0x01, OnCurveSelectionLoaded, node);
  }

  protected void SendCurveSelection(byte curveSelection, NetworkNode node) {
    UnlockMemoryBank((ushort)CodeTable.qd(22), node);
    WriteMemoryBank((ushort)CodeTable.qd(22), (byte)CodeTable.qd(10), new byte[] { curveSelection }, node);
    LockMemoryBank((ushort)CodeTable.qd(22), node);
  }

  protected override void OnEnabledMessage(CommunicationMessage message) {
    // Only a first data byte of exactly 1 counts as enabled; 0, 2 or any other value passes false.
    gk(message.Data[0] == 1);
  }

  protected void OnCurveSelectionLoaded(CommunicationMessage message) {
    AddCurveSelectionRow(message.Data[0]);
  }

  protected void AddCurveSelectionRow(byte curveSelection) {
    var DataRow = FeatureData[FeatureSet.MinDimLevelOneToTenVolt.CurveSelection].Rows;

    // One value fills the single byte column.
    DataRow.Add(curveSelection);
  }
}
