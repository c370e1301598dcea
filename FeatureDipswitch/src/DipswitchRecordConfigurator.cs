/*
 * Handles a dipswitch record kept in the same memory bank as the settings, with the same flow:
 * queued or direct unlock-write-lock writes, and a read whose reply is decoded into a table row.
 * The reply callback decodes eight two-byte fields and appends them as one row under the Dipswitch
 * settings key of FeatureData, the key the settings parser also fills.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DipswitchRecordConfigurator : FeatureCommandBase {
  public DipswitchRecordConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager) {
  }

  public override List<ushort> UsedMemoryBanks() {
    return new List<ushort>() { (ushort)Constants.mi(33) };
  }

  /// <summary>
  /// The queued action uses the Dipswitch settings feature tag and the same status value as the
  /// settings write, not a record-specific tag.
  /// </summary>
  public override void QueueRecordWrite(byte[] settings, NetworkNode node) {
    QueueAction(() => {
      WriteRecord(settings, node);
    }, Utility.FeatureSet.Dipswitch.Settings, (ReadWriteStatus)Constants.mi(5), node);
  }

  /// <summary>
  /// Unlocks the bank before the write and locks it again after it, the same order the settings
  /// write keeps.
  /// </summary>
  public override void WriteRecord(byte[] settings, NetworkNode node) {
    UnlockMemoryBank((ushort)Constants.mi(33), node);
    WriteMemoryBank((ushort)Constants.mi(33), (byte)Constants.mi(5), settings, node);
    LockMemoryBank((ushort)Constants.mi(33), node);
  }

  protected override void LoadRecord(NetworkNode node) {
    RequestRecord(node);
  }

  protected virtual void ParseRecordMessage(CommunicationMessage message, NetworkNode node) {
    // Decodes the first eight byte pairs of the settings layout, each as the first byte shifted
    // left by Constants.mi(2) plus the second.
    int targetAddress = (message.Data[Constants.mi(3)] << Constants.mi(2)) + message.Data[Constants.mi(1)];
    int value1 = (message.Data[Constants.mi(0)] << Constants.mi(2)) + message.Data[Constants.mi(4)];
    int value2 = (message.Data[Constants.mi(5)] << Constants.mi(2)) + message.Data[Constants.mi(6)];
    int value3 = (message.Data[Constants.mi(7)] << Constants.mi(2)) + message.Data[Constants.mi(8)];
    int value4 = (message.Data[Constants.mi(2)] << Constants.mi(2)) + message.Data[Constants.mi(10)];
    int value5 = (message.Data[Constants.mi(11)] << Constants.mi(2)) + message.Data[Constants.mi(12)];
    int value6 = (message.Data[Constants.mi(13)] << Constants.mi(2)) + message.Data[Constants.mi(14)];
    int value7 = (message.Data[Constants.mi(15)] << Constants.mi(2)) + message.Data[Constants.mi(16)];

    // For the fields both parsers share, the row slots follow the same index mapping as in the
    // settings parser.
    object[] row = new object[Constants.mi(2)];
    row[Constants.mi(3)] = targetAddress;
    row[Constants.mi(1)] = value1;
    row[Constants.mi(0)] = value2;
    row[Constants.mi(4)] = value3;
    row[Constants.mi(5)] = value4;
    row[Constants.mi(6)] = value5;
    row[Constants.mi(7)] = value6;
    row[Constants.mi(8)] = value7;
    FeatureData[Utility.FeatureSet.Dipswitch.Settings].Rows.Add(row);
  }

  protected virtual void RequestRecord(NetworkNode node) {
    // Differs from the settings read only in passing Constants.mi(9) instead of Constants.mi(34)
    // as the third argument and in sending the reply to ParseRecordMessage.
    ReadMemoryBank((ushort)Constants.mi(33), (byte)Constants.mi(5), (byte)Constants.mi(9), (message) => {
      ParseRecordMessage(message, node);
    }, node);
  }
}
