/*
 * Reads, writes and records feature data for one memory bank on a network node. Sync reads the
 * bank, writes are bracketed by unlock and lock of that same bank, and each incoming message adds
 * one row to five feature tables from fixed byte positions.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using Utility.FeatureSet;

class FeatureDataRecorder : MemoryBankDevice {
    public FeatureDataRecorder(ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Reports just the one bank that the read and write methods use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() {
            (ushort)MemoryConstants.md(13)
        };
    }

    protected override void ExecuteFeatureSync(NetworkNode node) {
        ReadMemoryBank((ushort)MemoryConstants.md(13), (byte)MemoryConstants.md(5), (byte)MemoryConstants.md(6), cv, node);
    }

    protected override void WriteFeatureBank(byte[] values, NetworkNode node) {
        // The write sits between unlocking and relocking the bank.
        UnlockMemoryBank((ushort)MemoryConstants.md(13), node);
        WriteMemoryBank((ushort)MemoryConstants.md(13), (byte)MemoryConstants.md(5), values, node);
        LockMemoryBank((ushort)MemoryConstants.md(13), node);
    }

    protected override void StoreFeatureMessage(CommunicationMessage message) {
        // Every message adds one row per table, so rows across tables line up by message order.
        FeatureData[FccRed.FRTExecutionState].Rows.Add(new object[] { message.Data[0] });
        FeatureData[FccRed.FRTTestId].Rows.Add(new object[] { message.Data[1] });
        FeatureData[FccRed.WirelessInterface].Rows.Add(new object[] { message.Data[3] });
        FeatureData[FccRed.Channel].Rows.Add(new object[] { message.Data[4] });
        FeatureData[FccRed.LightLevel].Rows.Add(new object[] { message.Data[5] });
    }
}
