/*
 * Reads and writes one byte-sized value in a node's memory bank, taking the bank number, sizes and
 * offsets from TableConfig entries. Reads report back through OnValueReceived, and writes unlock,
 * write and relock the bank.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Timers;
using System.Xml.Serialization;
using Utility;

internal class MemoryBankClient : MemoryBankBase {
    public MemoryBankClient(ICommunicationManager commManager) : base(commManager) {
    }

public override List<ushort> UsedMemoryBanks() {
    return new List<ushort>() {
                            (ushort)TableConfig.Get(5)
                        };
}

protected override void ReadMemoryBank(NetworkNode node) {
                base.ReadMemoryBank((ushort)TableConfig.Get(5), (byte)TableConfig.Get(4), (byte)TableConfig.Get(0), this.OnValueReceived, node);
}

protected override void HandleMessage(CommunicationMessage message) {
            // The value is read from the same offset, TableConfig.Get(1), that WriteMemoryValue
            // fills.
            byte value = message.Data[TableConfig.Get(1)];
            OnValueReceived((int)value);
}

protected override void WriteMemoryValue(int value, NetworkNode node) {
            base.UnlockMemoryBank((ushort)TableConfig.Get(5), node);
            // The buffer is TableConfig.Get(0) bytes long, and only one byte is set, so the rest
            // stay zero. The value is cut to a byte, so 300 is written as 44.
            byte[] memDataMbf = new byte[TableConfig.Get(0)];
            memDataMbf[TableConfig.Get(1)] = (byte)value;
            base.WriteMemoryBank((ushort)TableConfig.Get(5), (byte)TableConfig.Get(4), memDataMbf, node);
            // The bank is relocked after the write so that it does not stay unlocked.
            base.LockMemoryBank((ushort)TableConfig.Get(5), node);
        }
}
