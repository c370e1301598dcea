using System.Collections.Generic;
using Utility;
using CommLayer;
using NetworkLayout;
using CommLayerInterface;

internal class LevelConfigWriter : MemoryBankDevice {
    public LevelConfigWriter(ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { 0x8 }; }

    protected override void WriteLevelSettings(int activeLevel, int inactiveLevel, int polarity, NetworkNode node) {
        var buffer = new byte[21];
        buffer[0] = (byte)(activeLevel >> 6 & 0b111111);
        buffer[1] = (byte)(activeLevel & 0b111111);
        buffer[3] = (byte)(inactiveLevel >> 6 & 0b111111);
        buffer[4] = (byte)(inactiveLevel & 0b111111);
        buffer[2] = (byte)polarity;
        UnlockMemoryBank(0x8, node);
        WriteMemoryBank(0x8, 0x2, buffer, node);
        LockMemoryBank(0x8, node);
    }
}
