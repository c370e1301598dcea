/*
 * Reads and writes one byte in a single memory bank of a network node. Reads go through
 * ReadMemoryBank, and their replies arrive in HandleMessageByte. Writes unlock the bank, write,
 * then lock it again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class BankValueWriter : MemoryBankAccessBase {
    public BankValueWriter(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks() {
            return new List<ushort>() { (ushort)ConstantTable.kx(5) };
        }
        protected override void __n5af0acca57065538ce20fc86(NetworkNode node) {
            this.ReadMemoryBank((ushort)ConstantTable.kx(5), (byte)ConstantTable.kx(4), (byte)ConstantTable.kx(0), this.co, node);
        }

        protected override void HandleMessageByte(CommunicationMessage message) {
            var data = message.Data[ConstantTable.kx(1)];
            this.co(data);
        }

        protected override void WriteBankValue(int value, NetworkNode node) {
            // The unlock comes before the write and the lock after it, so the bank ends up locked
            // again once the value is stored.
            this.UnlockMemoryBank((ushort)ConstantTable.kx(5), node);

            byte[] buffer = new byte[ConstantTable.kx(0)];
            // The cast keeps only the low 8 bits of value, so 300 becomes 44. The index must be
            // smaller than the buffer length, which also comes from ConstantTable.
            buffer[ConstantTable.kx(1)] = (byte)value;
            this.WriteMemoryBank((ushort)ConstantTable.kx(5), (byte)ConstantTable.kx(4), buffer, node);

            this.LockMemoryBank((ushort)ConstantTable.kx(5), node);
        }
}
