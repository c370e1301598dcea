using System.Collections.Generic;
using CommLayer;
using System;

internal class FanController : MemoryBankHandler
{
    internal FanController(ICommunicationManager commManager)
        : base(commManager)
    {
    }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)MemoryMap.nb(8), (ushort)MemoryMap.nb(9) };
    }

    protected override void ReadTemperatureSensor(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.nb(9), (byte)MemoryMap.nb(10), (byte)MemoryMap.nb(3), OnTemperatureRead, node);
    }
    protected override void ReadFanLevelSensor(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.nb(9), (byte)MemoryMap.nb(11), (byte)MemoryMap.nb(3), OnFanLevelRead, node);
    }
    protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(12), (byte)MemoryMap.nb(3), dp, node);
        ReadMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(5), (byte)MemoryMap.nb(2), dp, node);
    }
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(13), (byte)MemoryMap.nb(3), HandleFanSettingsMessage, node);
        ReadMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(1), (byte)MemoryMap.nb(2), HandleFanSettingsMessage, node);
    }
    protected override void ReadFanMode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(14), (byte)MemoryMap.nb(2), __nbc07fdc0d074166add6118ab, node);
    }
    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte addr = 0;
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        addr = Convert.ToByte(fanLevel);
        Array.Reverse(data);
        UnlockMemoryBank((ushort)MemoryMap.nb(8), node);
        WriteMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(12), data, node);
        var addressBank = (ushort)MemoryMap.nb(8);
        var dataAddress = (byte)MemoryMap.nb(5);
        var dataArray = new byte[MemoryMap.nb(2)];
        dataArray[MemoryMap.nb(0)] = addr;
        WriteMemoryBank(addressBank, dataAddress, dataArray, node);
        LockMemoryBank((ushort)MemoryMap.nb(8), node);
    }
    protected override void WriteFanStatus(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte addr = 0;
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        addr = Convert.ToByte(fanLevel);
        Array.Reverse(data);
        UnlockMemoryBank((ushort)MemoryMap.nb(8), node);
        WriteMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(13), data, node);
        var addressBank = (ushort)MemoryMap.nb(8);
        var dataAddress = (byte)MemoryMap.nb(1);
        var dataArray = new byte[MemoryMap.nb(2)];
        dataArray[MemoryMap.nb(0)] = addr;
        WriteMemoryBank(addressBank, dataAddress, dataArray, node);
        LockMemoryBank((ushort)MemoryMap.nb(8), node);
    }
    protected override void __n5af0acca57065538ce20fc86(int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte data = Convert.ToByte(fanLevel);
        UnlockMemoryBank((ushort)MemoryMap.nb(8), node);
        var dataArray = new byte[MemoryMap.nb(2)];
        dataArray[MemoryMap.nb(0)] = data;
        WriteMemoryBank((ushort)MemoryMap.nb(8), (byte)MemoryMap.nb(14), dataArray, node);
        LockMemoryBank((ushort)MemoryMap.nb(8), node);
    }
    protected override void HandleTemperatureMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte addr = message.Addr;
        if (addr == MemoryMap.nb(12))
        {
            _fanTemp = (message.Data[MemoryMap.nb(0)] << MemoryMap.nb(13)) + message.Data[MemoryMap.nb(2)];
            return;
        }
        if (message.Addr == MemoryMap.nb(5))
        {
            _fanLevel = message.Data[MemoryMap.nb(0)];
            dk(_fanTemp, _fanLevel);
        }
    }
    protected override void HandleFanSettingsMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte addr = message.Addr;
        if (addr == MemoryMap.nb(13))
        {
            _fanTemp = (message.Data[MemoryMap.nb(0)] << MemoryMap.nb(13)) + message.Data[MemoryMap.nb(2)];
            return;
        }
        if (message.Addr == MemoryMap.nb(1))
        {
            _fanLevel = message.Data[MemoryMap.nb(0)];
            dl(_fanTemp, _fanLevel);
        }
    }
    protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message)
    {
        dk((int)message.Data[MemoryMap.nb(0)]);
    }
    private void OnTemperatureRead(CommLayerInterface.CommunicationMessage message)
    {
        int value = (message.Data[MemoryMap.nb(0)] << MemoryMap.nb(13)) + message.Data[MemoryMap.nb(2)];
        dl(value);
    }
    private void OnFanLevelRead(CommLayerInterface.CommunicationMessage message)
    {
        int value = (message.Data[MemoryMap.nb(0)] << MemoryMap.nb(13)) + message.Data[MemoryMap.nb(2)];
        dm(value);
    }
}
