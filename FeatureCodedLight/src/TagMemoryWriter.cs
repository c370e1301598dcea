/*
 * Extends TagMemoryReader but replaces all of its overrides, so every read and write goes to the
 * single bank that UsedMemoryBanks lists instead of to command entries. SetWriteProtection unlocks
 * that bank, writes the chosen value, then locks it again.
 */
using System;
using System.Collections.Generic;

using CommLayerInterface;
using NetworkLayout;
using CommLayer;

internal class TagMemoryWriter : TagMemoryReader {
    public TagMemoryWriter(ICommunicationManager commManager) : base(commManager) {
    }

    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> {
            (ushort)ConstantTable.kq(7)
        };
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node) {
        base.ReadMemoryBank(
            (ushort)ConstantTable.kq(7),
            (byte)ConstantTable.kq(8),
            (byte)ConstantTable.kq(0),
            new Action<CommunicationMessage>(ck),
            node);
    }

    protected override void SetWriteProtection(
        bool enabled,
        NetworkNode node) {
        var value = (byte)((!enabled) ? ConstantTable.kq(1) : ConstantTable.kq(0));
        // The write sits between unlock and lock, so the bank is locked again once the value is
        // stored.
        base.UnlockMemoryBank(
            (ushort)ConstantTable.kq(7),
            node);
        var data = new byte[ConstantTable.kq(0)];
        data[ConstantTable.kq(1)] = value;
        base.WriteMemoryBank(
            (ushort)ConstantTable.kq(7),
            (byte)ConstantTable.kq(8),
            data,
            node);
        base.LockMemoryBank(
            (ushort)ConstantTable.kq(7),
            node);
    }

    protected override void HandleMessage(
        CommunicationMessage message) {
        // This uses an exact comparison rather than the base class mask, so any other byte value
        // yields false.
        var enabled = message.Data[ConstantTable.kq(1)] == ConstantTable.kq(0);
        ck(enabled);
    }
}
