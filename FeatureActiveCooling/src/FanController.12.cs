using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

class FanController : FanControllerBase
{
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        List<ushort> banks = new List<ushort>() { (ushort)ValueTable.nb(8), (ushort)ValueTable.nb(9) };
        return banks;
    }
    protected override void PollFanTempSensor(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.nb(9), (byte)ValueTable.nb(10), (byte)ValueTable.nb(3), HandleFanTempReply, node);
    }
    protected override void PollSecondaryTempSensor(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.nb(9), (byte)ValueTable.nb(11), (byte)ValueTable.nb(3), HandleSecondaryTempReply, node);
    }
    protected override void PollFanReport(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(12), (byte)ValueTable.nb(3), OnFanReportReceived, node);
        base.ReadMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(5), (byte)ValueTable.nb(2), OnFanReportReceived, node);
    }
    protected override void PollFanStatus(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(13), (byte)ValueTable.nb(3), HandleFanStatusReport, node);
        base.ReadMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(1), (byte)ValueTable.nb(2), HandleFanStatusReport, node);
    }
    protected override void PollFanLevelReply(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(14), (byte)ValueTable.nb(2), HandleFanLevelReply, node);
    }
    protected override void WriteFanStateSequence(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte value = 0;
        byte[] Convert = BitConverter.GetBytes(System.Convert.ToUInt16(fanTemp));

        value = System.Convert.ToByte(fanLevel);
        Array.Reverse(Convert);
        base.UnlockMemoryBank((ushort)ValueTable.nb(8), node);
        base.WriteMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(12), Convert, node);

        byte[] levelData = new byte[ValueTable.nb(2)];
        levelData[ValueTable.nb(0)] = value;
        base.WriteMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(5), levelData, node);
        base.LockMemoryBank((ushort)ValueTable.nb(8), node);
    }
    protected override void WriteFanSettingsSequence(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte value = 0;
        byte[] Convert = BitConverter.GetBytes(System.Convert.ToUInt16(fanTemp));

        value = System.Convert.ToByte(fanLevel);
        Array.Reverse(Convert);
        base.UnlockMemoryBank((ushort)ValueTable.nb(8), node);
        base.WriteMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(13), Convert, node);

        byte[] levelData = new byte[ValueTable.nb(2)];
        levelData[ValueTable.nb(0)] = value;
        base.WriteMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(1), levelData, node);
        base.LockMemoryBank((ushort)ValueTable.nb(8), node);
    }
    protected override void WriteFanLevelSequence(int fanLevel, NetworkNode node)
    {
        byte value = System.Convert.ToByte(fanLevel);

        base.UnlockMemoryBank((ushort)ValueTable.nb(8), node);

        byte[] levelData = new byte[ValueTable.nb(2)];
        levelData[ValueTable.nb(0)] = value;
        base.WriteMemoryBank((ushort)ValueTable.nb(8), (byte)ValueTable.nb(14), levelData, node);
        base.LockMemoryBank((ushort)ValueTable.nb(8), node);
    }
    protected override void HandleFanReport(CommunicationMessage message)
    {
        byte address = message.Addr;

        if (address == ValueTable.nb(12))
        {
            _fanTemp = (message.Data[ValueTable.nb(0)] << ValueTable.nb(13)) + message.Data[ValueTable.nb(2)];
            return;
        }
        if (message.Addr == ValueTable.nb(5))
        {
            _fanLevel = message.Data[ValueTable.nb(0)];
            ReportFanState(_fanTemp, _fanLevel);
        }
    }
    protected override void HandleFanStatusReport(CommunicationMessage message)
    {
        byte address = message.Addr;

        if (address == ValueTable.nb(13))
        {
            _fanTemp = (message.Data[ValueTable.nb(0)] << ValueTable.nb(13)) + message.Data[ValueTable.nb(2)];
            return;
        }
        if (message.Addr == ValueTable.nb(1))
        {
            _fanLevel = message.Data[ValueTable.nb(0)];
            ReportFanStatus(_fanTemp, _fanLevel);
        }
    }
    protected override void HandleFanLevelReply(CommunicationMessage message)
    {
        ReportFanState(message.Data[ValueTable.nb(0)]);
    }
    private void HandleFanTempReply(CommunicationMessage message)
    {
        var temperature = (message.Data[ValueTable.nb(0)] << ValueTable.nb(13)) + message.Data[ValueTable.nb(2)];

        ReportFanStatus(temperature);
    }
    private void HandleSecondaryTempReply(CommunicationMessage message)
    {
        var temperature = (message.Data[ValueTable.nb(0)] << ValueTable.nb(13)) + message.Data[ValueTable.nb(2)];

        ReportSecondaryTemperature(temperature);
    }
}
