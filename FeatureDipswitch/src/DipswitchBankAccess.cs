/*
 * Reads and writes a single memory bank on a network node through the MemoryBankNodeBase helpers.
 * A settings change is queued under the Dipswitch settings key and later runs as unlock, write,
 * lock on that bank. A refresh requests a read of the bank. Its callback turns the returned bytes
 * into one row of the Dipswitch settings table, with sixteen values.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DipswitchBankAccess : MemoryBankNodeBase {
  public DipswitchBankAccess (ICommunicationManager commManager) : base (commManager) { }

  public override List <ushort> UsedMemoryBanks () {
    return new List <ushort> { (ushort) MemoryBankMap.mi (33) };
  }

  public override void ApplySettings (byte [] settings, NetworkNode node) {
    QueueAction (delegate {
      WriteSettings (settings, node);
    }, FeatureSet.Dipswitch.Settings, (ReadWriteStatus) MemoryBankMap.mi (5), node);
  }

  /// <summary>
  /// The bank is unlocked only around the write, and all three calls use the same bank id and start
  /// offset.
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
    // The three arrays are parallel and must keep equal lengths, because the loop runs over
    // columns.Length. For example, index 0 combines Data[mi(3)] as the high part with Data[mi(1)]
    // as the low part and stores the value in cell mi(3).
    int [] high_bytes = { 3, 0, 5, 7, 2, 11, 13, 15, 9, 19, 21, 23, 25, 27, 29, 31 };
    int [] low_bytes  = { 1, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32 };
    int [] columns    = { 3, 1, 0, 4, 5, 6, 7, 8, 2, 10, 11, 12, 13, 14, 15, 16 };
    // The row size comes from mi(9), so every mi(columns[i]) must fall inside it.
    object [] row = new object [MemoryBankMap.mi (9)];
    for (int index = 0; index < columns.Length; index++) {
      row [MemoryBankMap.mi (columns [index])] = (message.Data [MemoryBankMap.mi (high_bytes [index])] << MemoryBankMap.mi (2)) + message.Data [MemoryBankMap.mi (low_bytes [index])];
    }
    // Each read response appends a new row, so repeated refreshes add rows rather than replace
    // one.
    FeatureData [FeatureSet.Dipswitch.Settings].Rows.Add (row);
  }

  protected virtual void RequestRead (NetworkNode node) {
    // The callback captures node so that the response is decoded for the node that was asked.
    ReadMemoryBank ((ushort) MemoryBankMap.mi (33), (byte) MemoryBankMap.mi (5), (byte) MemoryBankMap.mi (34), delegate (CommunicationMessage message) {
      HandleReadResponse (message, node);
    }, node);
  }
}
