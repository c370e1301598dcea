/*
 * Reads and sets a tag's write-protection flag through the base command class. The read override
 * requests a memory-bank read with ck as its callback, HandleMessage turns a reply byte into a
 * flag for ck, and SetWriteProtection sends the flag as a command entry rather than a bank write.
 */
using System;
using System.Collections.Generic;

using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

using CommLayer;

internal class TagMemoryReader : TagCommandBase {
    public TagMemoryReader(ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Returns a new empty list on each call, so this reader claims no memory banks.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>();
    }

    protected override void __n5af0acca57065538ce20fc86(NetworkNode node) {
        base.ReadMemoryBank((ushort)ConstantTable.kq(4),
            (byte)ConstantTable.kq(5),
            (byte)ConstantTable.kq(0),
            new Action<CommunicationMessage>(ck),
            node);
    }

    protected override void SetWriteProtection(bool enabled,
        NetworkNode node) {
        var value = (byte)((!enabled) ? ConstantTable.kq(1) : ConstantTable.kq(0));
        var data = new byte[ConstantTable.kq(2)];
        data[ConstantTable.kq(1)] = value;
        data[ConstantTable.kq(0)] = (byte)ConstantTable.kq(2);
        base.WriteCommandEntry(
            (ushort)ConstantTable.kq(6),
            (byte)ConstantTable.kq(0),
            data,
            node,
            ConstantTable.kq(0) != 0);
    }

    protected override void HandleMessage(
        CommunicationMessage message) {
        // Masks one reply byte before comparing, so bits outside the mask never affect the flag.
        var enabled = (message.Data[ConstantTable.kq(1)] & ConstantTable.kq(3)) > ConstantTable.kq(1);
        ck(enabled);
    }
}
