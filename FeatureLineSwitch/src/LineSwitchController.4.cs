using System.Data;
using System.Collections.Generic;
using NetworkLayout;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class LineSwitchController : MemoryBankDevice {
    public LineSwitchController(ICommunicationManager commManager) : base(commManager) {
        var statusData = new DataTable(Utility.FeatureSet.LineSwitch.Enabled);
        statusData.Columns.Add(Utility.FeatureSet.LineSwitch.Enabled, typeof(bool));
        FeatureData.Add(Utility.FeatureSet.LineSwitch.Enabled, statusData);
    }
    public override List<ushort> UsedMemoryBanks() { return new List<ushort>();}

    internal void RequestStatus(NetworkNode node) {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => ReadStatusInternal(node), Utility.FeatureSet.LineSwitch.Enabled,
            ReadWriteStatus.Reading, node);
    }
    internal void SetEnabled(bool enabled, NetworkNode node) {
        FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Clear();
        QueueAction(() => WriteEnabledState(enabled, node), Utility.FeatureSet.LineSwitch.Enabled,
            ReadWriteStatus.Writing, node);
    }
    protected override void ApplyLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node) {
        const bool oneShotWrite = true;
        var buffer = new byte[21];
        buffer[0] = (byte)(inactiveLevel >> 6 & 0b111111);
        buffer[1] = (byte)(inactiveLevel & 0b111111);
        buffer[3] = (byte)polarity;
        buffer[4] = (byte)(activeLevel >> 6 & 0b111111);
        buffer[2] = (byte)(activeLevel & 0b111111);
        WriteCommandEntry(0x2FE, 0xF, buffer, node, oneShotWrite);
    }

    // Actual methods

    protected virtual void ReadStatusInternal(NetworkNode node) {
        // Read the values from memory
        ReadMemoryBank(0x0, 0x0, 0x1, HandleStatusMessage, node);
    }

    protected virtual void WriteEnabledState(bool enabled, NetworkNode node) {
        const bool oneShotWrite = true;
        var buffer = new byte[] { 0x0, 0x1, 0x0 };
        buffer[0] = (byte) (enabled ? 0x1 : 0x0);
        WriteCommandEntry(0x2FE, 0x3, buffer, node, oneShotWrite);
    }

    protected virtual void HandleStatusMessage(CommunicationMessage message) {
        var enabled = (message.Data[0x0] & 0x3F) > 0x0;
        RecordEnabled(enabled);
    }

    // Helpers

    protected void RecordEnabled(bool enabled) {
        var statusData = FeatureData[Utility.FeatureSet.LineSwitch.Enabled].Rows;
        statusData.Add(enabled);
    }
}
