/*
 * Reads and writes a node's dipswitch settings through one memory bank, numbered Constants.mi(33),
 * using the helpers of FeatureCommandBase. A write can be queued as an action under the Dipswitch
 * settings feature or run at once. A direct write unlocks the bank, writes the bytes and locks it
 * again. Loading starts a bank read, and the reply callback decodes sixteen two-byte fields into
 * one new row of the Dipswitch settings table in FeatureData.
 */
using System.Collections.Generic;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DipswitchConfigurator : FeatureCommandBase {
  public DipswitchConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager) {
  }

  /// <summary>
  /// Reports the single bank this class uses, the same bank number that every read and write below
  /// addresses.
  /// </summary>
  public override List<ushort> UsedMemoryBanks() {
    return new List<ushort>() { (ushort)Constants.mi(33) };
  }

  /// <summary>
  /// Defers the write by wrapping WriteSettings in a queued action tagged with the Dipswitch
  /// settings feature and a ReadWriteStatus cast from Constants.mi(5), so nothing is sent until the
  /// base class runs that action.
  /// </summary>
  public override void QueueSettingsWrite(byte[] settings, NetworkNode node) {
    QueueAction(() => {
      WriteSettings(settings, node);
    }, Utility.FeatureSet.Dipswitch.Settings, (ReadWriteStatus)Constants.mi(5), node);
  }

  /// <summary>
  /// The unlock, write, lock order keeps the bank locked except during this write, and a direct
  /// call skips the queue entirely.
  /// </summary>
  public override void WriteSettings(byte[] settings, NetworkNode node) {
    UnlockMemoryBank((ushort)Constants.mi(33), node);
    WriteMemoryBank((ushort)Constants.mi(33), (byte)Constants.mi(5), settings, node);
    LockMemoryBank((ushort)Constants.mi(33), node);
  }

  /// <summary>
  /// Loading is asynchronous: this only starts the read, and the row appears later when the reply
  /// callback runs.
  /// </summary>
  protected override void LoadSettings(NetworkNode node) {
    RequestSettings(node);
  }

  protected virtual void ParseSettingsMessage(CommunicationMessage message, NetworkNode node) {
    // Each field combines two bytes of the reply: the first is shifted left by Constants.mi(2) and
    // the second is added. The byte indices are not in sequential order, so they must stay paired
    // exactly as written.
    int targetAddress = (message.Data[Constants.mi(3)] << Constants.mi(2)) + message.Data[Constants.mi(1)];
    int value1 = (message.Data[Constants.mi(0)] << Constants.mi(2)) + message.Data[Constants.mi(4)];
    int value2 = (message.Data[Constants.mi(5)] << Constants.mi(2)) + message.Data[Constants.mi(6)];
    int value3 = (message.Data[Constants.mi(7)] << Constants.mi(2)) + message.Data[Constants.mi(8)];
    int value4 = (message.Data[Constants.mi(2)] << Constants.mi(2)) + message.Data[Constants.mi(10)];
    int value5 = (message.Data[Constants.mi(11)] << Constants.mi(2)) + message.Data[Constants.mi(12)];
    int value6 = (message.Data[Constants.mi(13)] << Constants.mi(2)) + message.Data[Constants.mi(14)];
    int value7 = (message.Data[Constants.mi(15)] << Constants.mi(2)) + message.Data[Constants.mi(16)];
    int value8 = (message.Data[Constants.mi(9)] << Constants.mi(2)) + message.Data[Constants.mi(18)];
    int value9 = (message.Data[Constants.mi(19)] << Constants.mi(2)) + message.Data[Constants.mi(20)];
    int value10 = (message.Data[Constants.mi(21)] << Constants.mi(2)) + message.Data[Constants.mi(22)];
    int value11 = (message.Data[Constants.mi(23)] << Constants.mi(2)) + message.Data[Constants.mi(24)];
    int value12 = (message.Data[Constants.mi(25)] << Constants.mi(2)) + message.Data[Constants.mi(26)];
    int value13 = (message.Data[Constants.mi(27)] << Constants.mi(2)) + message.Data[Constants.mi(28)];
    int value14 = (message.Data[Constants.mi(29)] << Constants.mi(2)) + message.Data[Constants.mi(30)];
    int value15 = (message.Data[Constants.mi(31)] << Constants.mi(2)) + message.Data[Constants.mi(32)];

    // Each decoded field goes into its own row slot chosen by a Constants index, and the row is
    // appended, so every reply adds a row instead of replacing earlier ones.
    object[] row = new object[Constants.mi(9)];
    row[Constants.mi(3)] = targetAddress;
    row[Constants.mi(1)] = value1;
    row[Constants.mi(0)] = value2;
    row[Constants.mi(4)] = value3;
    row[Constants.mi(5)] = value4;
    row[Constants.mi(6)] = value5;
    row[Constants.mi(7)] = value6;
    row[Constants.mi(8)] = value7;
    row[Constants.mi(2)] = value8;
    row[Constants.mi(10)] = value9;
    row[Constants.mi(11)] = value10;
    row[Constants.mi(12)] = value11;
    row[Constants.mi(13)] = value12;
    row[Constants.mi(14)] = value13;
    row[Constants.mi(15)] = value14;
    row[Constants.mi(16)] = value15;
    FeatureData[Utility.FeatureSet.Dipswitch.Settings].Rows.Add(row);
  }

  protected virtual void RequestSettings(NetworkNode node) {
    // Reads the same bank with the same Constants.mi(5) argument the write uses and
    // Constants.mi(34) as the third argument; the lambda captures node so the reply is parsed
    // against the node that asked.
    ReadMemoryBank((ushort)Constants.mi(33), (byte)Constants.mi(5), (byte)Constants.mi(34), (message) => {
      ParseSettingsMessage(message, node);
    }, node);
  }
}
