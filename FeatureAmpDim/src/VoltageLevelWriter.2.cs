using CommLayerInterface;
using NetworkLayout;
using System;
using Utility;

/// <summary>SetAmpDimming command implementation</summary>
internal class VoltageLevelWriter : MemoryBankAccessor
{
    internal VoltageLevelWriter(CommLayer.ICommunicationManager commManager) : base(commManager)
    { }

    protected override void WriteVoltageLevels(int startVoltage, int stopVoltage, int startlevel, int stopLevel, NetworkNode node)
    {
        int ampDuringLevelValue = stopLevel * RegisterMap.mr(6);
        var startlevelValue = startlevel * RegisterMap.mr(6);
        UnlockMemoryBank((ushort)RegisterMap.mr(15), node);
        WriteMemoryBank((ushort)RegisterMap.mr(15), (byte)RegisterMap.mr(2), Conversion.ToBigEndianByteArray((ushort)startVoltage), node);
        WriteMemoryBank((ushort)RegisterMap.mr(15), (byte)RegisterMap.mr(12), Conversion.ToBigEndianByteArray((ushort)stopVoltage), node);
        WriteMemoryBank((ushort)RegisterMap.mr(15), (byte)RegisterMap.mr(14), Conversion.ToBigEndianByteArray((ushort)startlevelValue), node);
        WriteMemoryBank((ushort)RegisterMap.mr(15), (byte)RegisterMap.mr(25), Conversion.ToBigEndianByteArray((ushort)ampDuringLevelValue), node);
        LockMemoryBank((ushort)RegisterMap.mr(15), node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        UnlockMemoryBank((ushort)RegisterMap.mr(15), node);
        byte[] data = new byte[RegisterMap.mr(0)];
        data[RegisterMap.mr(1)] = Conversion.ToByte(enabled);
        WriteMemoryBank((ushort)RegisterMap.mr(15), (byte)RegisterMap.mr(26), data, node);
        LockMemoryBank((ushort)RegisterMap.mr(15), node);
    }

    protected override void ReadMemoryValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)RegisterMap.mr(15), (byte)RegisterMap.mr(26), (byte)RegisterMap.mr(0), new Action<CommunicationMessage>(HandleReadResponse), node);
    }

    protected override void HandleReadResponse(CommunicationMessage message)
    {
        dt(Convert.ToBoolean(message.Data[RegisterMap.mr(1)]));
    }
}
