/*
 * Reads and writes a group of device settings kept in one memory bank of a network node, and
 * caches them as an int array indexed by parameter. A read sends ten requests at fixed offsets.
 * Each reply goes through UpdateValue to HandleMessage, which decodes it into one slot of _values.
 * The reply for the last offset passes the whole array to Update. A write encodes the array back
 * into single bytes or shifted multi-byte buffers and sends them between an unlock and a lock of
 * the bank. Both directions use the same pairing of offset to slot, so a change on one side needs
 * the matching change on the other.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using FeatureComBox;

internal class LuxGainComBox : MemoryBankHandler {
    public LuxGainComBox(ICommunicationManager commManager) : base(commManager) {
        // The cache has one slot per name in ComBoxParameters, so adding an enum member widens it.
        // Slots are addressed through BankAddresses lookups, not through the enum directly.
        _values = new int[Enum.GetNames(typeof(ComBoxParameters)).Length];
    }

    public override List<ushort> UsedMemoryBanks() {
        // Reports the single bank this handler touches, the same one used by every read and write
        // below.
        return new List<ushort> { (ushort)BankAddresses.Get(11) };
    }

    protected override void ReadFeatureBanks(NetworkNode node) {
        // Clearing to -1 first means a slot whose reply never arrives stays -1 in the array later
        // passed to Update, instead of keeping a value from an earlier read.
        ResetCachedValues();
        // Each request names the bank, an offset and a length. Two offsets ask for longer lengths
        // because HandleMessage decodes their slots from several bytes. The offset requested last
        // is the one whose reply triggers Update.
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(20), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(21), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(22), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(23), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(24), (byte)BankAddresses.Get(4), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(25), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(26), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(27), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(28), (byte)BankAddresses.Get(1), new Action<CommunicationMessage>(UpdateValue), node);
        ReadMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(29), (byte)BankAddresses.Get(3), new Action<CommunicationMessage>(UpdateValue), node);
    }

    protected override void WriteFeatureBanks(int[] values, NetworkNode node) {
        // Buffers for the two multi-byte fields. Each byte comes from shifting the int right and
        // truncating, which reverses the OR-of-shifts decoding in HandleMessage.
        byte[] luxGainBytes = new byte[BankAddresses.Get(4)];
        byte[] luxRangeBytes = new byte[BankAddresses.Get(3)];

        int luxGain = values[BankAddresses.Get(3)];
        luxGainBytes[BankAddresses.Get(0)] = (byte)(luxGain >> BankAddresses.Get(14));
        luxGainBytes[BankAddresses.Get(1)] = (byte)(luxGain >> BankAddresses.Get(9));
        luxGainBytes[BankAddresses.Get(3)] = (byte)luxGain;

        int luxRange = values[BankAddresses.Get(5)];
        luxRangeBytes[BankAddresses.Get(0)] = (byte)(luxRange >> BankAddresses.Get(9));
        luxRangeBytes[BankAddresses.Get(1)] = (byte)luxRange;

        // The bank is unlocked before writing, and the finally block locks it again even if a
        // write or a Convert.ToByte call throws.
        UnlockMemoryBank((ushort)BankAddresses.Get(11), node);
        try {
        // Convert.ToByte throws OverflowException for values outside 0 to 255, including the -1
        // left by ResetCachedValues. Every single-byte slot passed in must therefore be in range.
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(20), new byte[] { Convert.ToByte(values[BankAddresses.Get(1)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(21), new byte[] { Convert.ToByte(values[BankAddresses.Get(10)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(22), new byte[] { Convert.ToByte(values[BankAddresses.Get(9)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(23), new byte[] { Convert.ToByte(values[BankAddresses.Get(8)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(24), luxGainBytes, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(25), new byte[] { Convert.ToByte(values[BankAddresses.Get(0)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(26), new byte[] { Convert.ToByte(values[BankAddresses.Get(6)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(27), new byte[] { Convert.ToByte(values[BankAddresses.Get(7)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(28), new byte[] { Convert.ToByte(values[BankAddresses.Get(4)]) }, node);
        WriteMemoryBank((ushort)BankAddresses.Get(11), (byte)BankAddresses.Get(29), luxRangeBytes, node);
        } finally {
        LockMemoryBank((ushort)BankAddresses.Get(11), node);
        }
    }

    /// <summary>
    /// Chooses the slot by the offset of the reply. Each offset fills the same slot its write
    /// counterpart reads from, and offsets that match no branch are ignored.
    /// </summary>
    protected override void HandleMessage(CommunicationMessage message) {
        if (message.Addr == BankAddresses.Get(20)) {
            _values[BankAddresses.Get(1)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(21)) {
            _values[BankAddresses.Get(10)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(22)) {
            _values[BankAddresses.Get(9)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(23)) {
            _values[BankAddresses.Get(8)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(24)) {
            // Rebuilds one int from three reply bytes by shifting and ORing them, mirroring how
            // luxGainBytes is built in WriteFeatureBanks.
            _values[BankAddresses.Get(3)] = (message.Data[BankAddresses.Get(0)] << BankAddresses.Get(14)) | (message.Data[BankAddresses.Get(1)] << BankAddresses.Get(9)) | message.Data[BankAddresses.Get(3)];
            return;
        }
        if (message.Addr == BankAddresses.Get(25)) {
            _values[BankAddresses.Get(0)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(26)) {
            _values[BankAddresses.Get(6)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(27)) {
            _values[BankAddresses.Get(7)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        if (message.Addr == BankAddresses.Get(28)) {
            _values[BankAddresses.Get(4)] = message.Data[BankAddresses.Get(0)];
            return;
        }
        // Only this offset calls Update. Any slot whose reply has not been handled by then is
        // still -1 in the array it passes.
        if (message.Addr == BankAddresses.Get(29)) {
            _values[BankAddresses.Get(5)] = (message.Data[BankAddresses.Get(0)] << BankAddresses.Get(9)) | message.Data[BankAddresses.Get(1)];
            Update(_values);
        }
    }

    /// <summary>
    /// Marks every slot as unread at the start of each read pass.
    /// </summary>
    private void ResetCachedValues() {
        for (int i = BankAddresses.Get(0); i < _values.Length; i += BankAddresses.Get(1)) {
            _values[i] = -1;
        }
    }
}
