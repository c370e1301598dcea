/*
 * Reads and writes the DtlLock enabled value through one memory bank. UpdateEnableDtlLockValue
 * requests a read, and StoreEnabledValue adds the reply as a row of the Enabled table.
 * ApplyLockValue unlocks the bank, writes a message holding the value, then locks the bank again.
 */
using CommLayer;

using CommLayerInterface;

using NetworkLayout;

using System.Collections.Generic;

using Utility;

internal class FeatureLockBankHandler : DtlLockScriptBase {
  internal FeatureLockBankHandler(ICommunicationManager manager) : base(manager) {
  }

  public override List<ushort> UsedMemoryBanks() {
    return new List<ushort>(new ushort[] {
      (ushort)BankIdTable.lj(4),
    });
  }

  protected override void UpdateEnableDtlLockValue(NetworkNode node) {
    ReadMemoryBank((ushort)BankIdTable.lj(4),
                   (byte)BankIdTable.lj(3),
                   (byte)BankIdTable.lj(1),
                   StoreEnabledValue,
                   node);
  }

  /// <summary>
  /// The write is done between the unlock and the relock, so the bank is locked again once the
  /// value is stored.
  /// </summary>
  protected override void ApplyLockValue(byte value, NetworkNode node) {
    byte[] message = new byte[BankIdTable.lj(1)];

    message[BankIdTable.lj(0)] = value;
    UnlockMemoryBank((ushort)BankIdTable.lj(4),
                     node);
    WriteMemoryBank((ushort)BankIdTable.lj(4),
                    (byte)BankIdTable.lj(3),
                    message,
                    node);
    LockMemoryBank((ushort)BankIdTable.lj(4),
                   node);
  }

  /// <summary>
  /// Called back by the read in UpdateEnableDtlLockValue; copies one byte of the reply's Data into
  /// a new row.
  /// </summary>
  private void StoreEnabledValue(CommunicationMessage message) {
    object[] values = new object[BankIdTable.lj(1)];
    values[BankIdTable.lj(0)] = message.Data[BankIdTable.lj(0)];
    FeatureData[FeatureSet.DtlLock.Enabled].Rows.Add(values);
  }
}
