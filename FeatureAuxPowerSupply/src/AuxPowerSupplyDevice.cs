/*
 * Handles one memory bank for a MemoryBankDevice subclass: it reports that bank as used, reads it,
 * writes it between an unlock and a lock, and turns received messages into rows of the
 * AuxSupplyVoltage feature table. Every bank call uses the same ConstantTable.kv(4) address.
 */
using System.Collections.Generic;
using System.Data;

internal class AuxPowerSupplyDevice : MemoryBankDevice {

    public AuxPowerSupplyDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)ConstantTable.kv(4) }; }

    protected override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node) {
        ReadMemoryBank((ushort)ConstantTable.kv(4), (byte)ConstantTable.kv(3), (byte)ConstantTable.kv(1), cn, node);
    }

    /// <summary>
    /// The bank is unlocked before the write and locked again right after it.
    /// </summary>
    protected override void WriteLockedBank(byte[] values, NetworkLayout.NetworkNode node) {
        UnlockMemoryBank((ushort)ConstantTable.kv(4), node);

        //we are ready to start writing values to memory
        WriteMemoryBank((ushort)ConstantTable.kv(4), (byte)ConstantTable.kv(3), values, node);

        LockMemoryBank((ushort)ConstantTable.kv(4), node);
    }

    /// <summary>
    /// Add the values given in the message to the instance DataTable
    /// </summary>
    protected override void AddAuxSupplyRow(CommLayerInterface.CommunicationMessage message) {
        // The row is sized by ConstantTable.kv(1), and only the slot at index kv(0) is filled,
        // from the message data at that same index.
        object[] row = new object[ConstantTable.kv(1)];
        row[ConstantTable.kv(0)] = message.Data[ConstantTable.kv(0)];
        FeatureData[Utility.FeatureSet.AuxPowerSupply.AuxSupplyVoltage].Rows.Add(row);
    }
}
