/*
 * Handles the same bank and the same queued unlock, write, lock sequence as the sixteen-value
 * variant. A refresh reads the bank with a different length argument, and the response is decoded
 * into eight values. Each value is a high byte shifted left plus a low byte. It is then added as
 * one row of the Dipswitch settings table.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DipswitchBankSync : MemoryBankNodeBase {
  public DipswitchBankSync (ICommunicationManager commManager) : base (commManager) { }

  public override List <ushort> UsedMemoryBanks () {
    return new List <ushort> { (ushort) MemoryBankMap.mi (33) };
  }

  public override void ApplySettings (byte [] settings, NetworkNode node) {
    QueueAction (delegate {
      WriteSettings (settings, node);
    }, FeatureSet.Dipswitch.Settings, (ReadWriteStatus) MemoryBankMap.mi (5), node);
  }

  /// <summary>
  /// The write sits between unlocking and relocking the bank, using the same bank id and start
  /// offset mi(5) that the read uses.
  /// </summary>
  public override void WriteSettings (byte [] settings, NetworkNode node) {
    UnlockMemoryBank ((ushort) MemoryBankMap.mi (33), node);
    WriteMemoryBank ((ushort) MemoryBankMap.mi (33), (byte) MemoryBankMap.mi (5), settings, node);
    LockMemoryBank ((ushort) MemoryBankMap.mi (33), node);
  }

  protected override void Refresh (NetworkNode node) {
    RequestRead (node);
  }

  protected virtual void HandleReadResponse (CommunicationMessage message, NetworkNode node) {
    // These arrays are parallel, and entry i pairs byte high_bytes[i] with byte low_bytes[i] for
    // cell columns[i]. For example, index 4 shifts Data[mi(2)], adds Data[mi(10)] and stores the
    // sum in cell mi(5).
    int [] high_bytes = { 3, 0, 5, 7, 2, 11, 13, 15 };
    int [] low_bytes  = { 1, 4, 6, 8, 10, 12, 14, 16 };
    int [] columns    = { 3, 1, 0, 4, 5, 6, 7, 8 };
    // The row size comes from mi(2), and every mapped column index must fit inside it.
    object [] row = new object [MemoryBankMap.mi (2)];
    for (int index = 0; index < columns.Length; index++) {
      row [MemoryBankMap.mi (columns [index])] = (message.Data [MemoryBankMap.mi (high_bytes [index])] << MemoryBankMap.mi (2)) + message.Data [MemoryBankMap.mi (low_bytes [index])];
    }
    // Every response appends one row to the shared settings table.
    FeatureData [FeatureSet.Dipswitch.Settings].Rows.Add (row);
  }

  protected virtual void RequestRead (NetworkNode node) {
    // The length argument mi(9) must cover every byte index that the decoder reads through mi.
    ReadMemoryBank ((ushort) MemoryBankMap.mi (33), (byte) MemoryBankMap.mi (5), (byte) MemoryBankMap.mi (9), delegate (CommunicationMessage message) {
      HandleReadResponse (message, node);
    }, node);
  }
}
