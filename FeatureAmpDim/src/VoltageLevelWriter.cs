using System;

using CommLayer;
using CommLayerInterface;
using NetworkLayout;

using Utility;

internal class VoltageLevelWriter : MemoryBankDevice {
    internal VoltageLevelWriter(ICommunicationManager commManager) : base(commManager) {
    }

    protected override void OnProcessNodeWithLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node) {
        int startLevel = startlevel * 6;
        int endLevel = stopLevel * 6;
        UnlockMemoryBank(15, node);
        WriteMemoryBank(15, 0x2, Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
        WriteMemoryBank(15, 0xC, Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
        WriteMemoryBank(15, 0xE, Conversion.ToBigEndianByteArray((ushort)startLevel), node);
        WriteMemoryBank(15, 0x19, Conversion.ToBigEndianByteArray((ushort)endLevel), node);
        LockMemoryBank(15, node);
    }

    protected override void WriteEnabledCommand(bool enabled, NetworkNode node) {
        UnlockMemoryBank(15, node);
        WriteMemoryBank(15, 0x1A, new byte[] { 0x0, Conversion.ToByte(enabled) }, node);
        LockMemoryBank(15, node);
    }

    protected override void ReadEnabledBank(NetworkNode node) {
        ReadMemoryBank(15, 0x1A, 0, new Action<CommunicationMessage>(ParseEnabledResponse), node);
    }

    protected override void ParseEnabledResponse(CommunicationMessage message) {
        AddEnabledRow(Convert.ToBoolean(message.Data[0x1]));
    }
}
