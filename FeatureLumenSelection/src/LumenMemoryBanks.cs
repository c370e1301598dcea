/*
 * Maps lumen settings onto one memory bank of a network node, whose bank number and field offsets
 * come from FeatureConfig.cf. Each setter unlocks the bank, writes bytes at one field offset, then
 * locks it again. The Clear methods issue reads whose replies arrive at the matching On...Message
 * handler, which decodes the bytes and passes the value to an Add...Row method of the base class.
 * The lumen level is stored as a big-endian 16-bit value.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class LumenMemoryBanks : LumenSelectionScriptBase {
    public LumenMemoryBanks(ICommunicationManager commManager) : base(commManager) {

    }

    /// <summary>
    /// Reports the single bank that every read and write below uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort> { (ushort)FeatureConfig.cf(6) };
    }

    protected override void ClearLumenCorrection(NetworkNode node) {
        ReadMemoryBank((ushort)FeatureConfig.cf(6), (byte)FeatureConfig.cf(7), 1, OnCorrectionMessage, node);
    }

    protected override void ClearLumenLevel(NetworkNode node) {
        ReadMemoryBank((ushort)FeatureConfig.cf(6), (byte)FeatureConfig.cf(4), (byte)FeatureConfig.cf(3), OnLevelMessage, node);
    }

    protected override void ClearLuminaireOutputRatio(NetworkNode node) {
        ReadMemoryBank((ushort)FeatureConfig.cf(6), (byte)FeatureConfig.cf(8), 1, OnRatioMessage, node);
    }

    protected override void SetLumenCorrection(bool lumenCorrectionEnabled, NetworkNode node) {
        byte correctionValue = (byte)(lumenCorrectionEnabled ? 1 : 0);

        UnlockMemoryBank((ushort)FeatureConfig.cf(6), node);
        WriteMemoryBank((ushort)FeatureConfig.cf(6), (byte)FeatureConfig.cf(7),
            new byte[] { correctionValue }, node);
        LockMemoryBank((ushort)FeatureConfig.cf(6), node);
    }

    protected override void SetLumenLevel(int value, NetworkNode node) {
        // Convert.ToUInt16 throws OverflowException outside 0..65535; for example, 1000 becomes
        // bytes 03 E8 once reversed on a little-endian host.
        byte[] newValue = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(newValue);
        }

        UnlockMemoryBank((ushort)FeatureConfig.cf(6), node);
        WriteMemoryBank((ushort)FeatureConfig.cf(6), (byte)FeatureConfig.cf(4), newValue, node);
        LockMemoryBank((ushort)FeatureConfig.cf(6), node);
    }

    protected override void SetLuminaireOutputRatio(int value, NetworkNode node) {
        UnlockMemoryBank((ushort)FeatureConfig.cf(6), node);
        // In an unchecked context, the cast keeps only the low 8 bits, so 300 would be written as
        // 44.
        WriteMemoryBank((ushort)FeatureConfig.cf(6), (byte)FeatureConfig.cf(8),
           new byte[] { (byte)value }, node);
        LockMemoryBank((ushort)FeatureConfig.cf(6), node);
    }

    protected override void OnCorrectionMessage(CommunicationMessage message) {
        // Any nonzero first byte decodes as true, matching the 1 or 0 that SetLumenCorrection
        // writes.
        byte[] value = new byte[]{ message.Data[0] };

        AddCorrectionRow((BitConverter.ToBoolean(value, 0)));
    }

    protected override void OnLevelMessage(CommunicationMessage message) {
        // Swaps the stored big-endian bytes for ToUInt16, so data 03 E8 gives 1000.
        byte[] value = new byte[]{ message.Data[1], message.Data[0] };

        AddLevelRow(BitConverter.ToUInt16(value, 0));
    }

    protected override void OnRatioMessage(CommunicationMessage message) {
        AddRatioRow(message.Data[0]);
    }
}
