using System;
using System.Collections.Generic;

class FanController : MemoryBankDevice
{
    internal FanController(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryMap.Value(8), (ushort)MemoryMap.Value(9) };
    }

    protected override void ReadTemperatureBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(9), (byte)MemoryMap.Value(10), (byte)MemoryMap.Value(3), OnFanTemperatureUpdate_CommunicationMessage_Do, node);
    }

    protected override void ReadFanLevelBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(9), (byte)MemoryMap.Value(11), (byte)MemoryMap.Value(3), OnFanLevelUpdate_CommunicationMessage_Do, node);
    }

    protected override void SetFanSetPointGATT_Write_NetworkNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(12), (byte)MemoryMap.Value(3), SetPointMessage_Do, node);
        ReadMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(5), (byte)MemoryMap.Value(2), SetPointMessage_Do, node);
    }

    protected override void SetFanOnGATT_Write_NetworkNode(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(13), (byte)MemoryMap.Value(3), HandleFanTempAltMessage, node);
        ReadMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(1), (byte)MemoryMap.Value(2), HandleFanTempAltMessage, node);
    }

    protected override void ReadFanConfigBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(14), (byte)MemoryMap.Value(2), SetFanOnGATT_Write_CommunicationMessage_Do, node);
    }

    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte[] arr = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte level = Convert.ToByte(fanLevel);
        Array.Reverse(arr);
        UnlockMemoryBank((ushort)MemoryMap.Value(8), node);
        WriteMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(12), arr, node);
        byte[] levelData = new byte[MemoryMap.Value(2)];
        levelData[MemoryMap.Value(0)] = level;
        WriteMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(5), levelData, node);
        LockMemoryBank((ushort)MemoryMap.Value(8), node);
    }

    protected override void WriteFanSettingsAlternate(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte[] arr = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte level = Convert.ToByte(fanLevel);
        Array.Reverse(arr);
        UnlockMemoryBank((ushort)MemoryMap.Value(8), node);
        WriteMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(13), arr, node);
        byte[] levelData = new byte[MemoryMap.Value(2)];
        levelData[MemoryMap.Value(0)] = level;
        WriteMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(1), levelData, node);
        LockMemoryBank((ushort)MemoryMap.Value(8), node);
    }

    protected override void SetFanSetPointGATT_Callback_Do(int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte level = Convert.ToByte(fanLevel);

        UnlockMemoryBank((ushort)MemoryMap.Value(8), node);
        byte[] levelData = new byte[MemoryMap.Value(2)];
        levelData[MemoryMap.Value(0)] = level;
        WriteMemoryBank((ushort)MemoryMap.Value(8), (byte)MemoryMap.Value(14), levelData, node);
        LockMemoryBank((ushort)MemoryMap.Value(8), node);
    }

    protected override void HandleFanTempMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte addr = message.Addr;

        if (addr == MemoryMap.Value(12))
        {
            _fanTemp = (message.Data[MemoryMap.Value(0)] << MemoryMap.Value(13)) + message.Data[MemoryMap.Value(2)];
        }
        else if (message.Addr == MemoryMap.Value(5))
        {
            _fanLevel = (message.Data[MemoryMap.Value(0)]);
            FanValUpdate_Do(_fanTemp, _fanLevel);
        }
    }

    protected override void HandleFanTempAltMessage(CommLayerInterface.CommunicationMessage message)
    {
        byte addr = message.Addr;

        if (addr == MemoryMap.Value(13))
        {
            _fanTemp = (message.Data[MemoryMap.Value(0)] << MemoryMap.Value(13)) + message.Data[MemoryMap.Value(2)];
        }
        else if (message.Addr == MemoryMap.Value(1))
        {
            _fanLevel = (message.Data[MemoryMap.Value(0)]);
            FanValAltUpdate_Do(_fanTemp, _fanLevel);
        }
    }

    protected override void SetFanOnGATT_Write_CommunicationMessage_Do(CommLayerInterface.CommunicationMessage message)
    {
        TriggerOffAcq_Do((int)message.Data[MemoryMap.Value(0)]);
    }

    void OnFanTemperatureUpdate_CommunicationMessage_Do(CommLayerInterface.CommunicationMessage message)
    {

        int _fanTemp = (message.Data[MemoryMap.Value(0)] << MemoryMap.Value(13)) + message.Data[MemoryMap.Value(2)];

        FanTempUpdate(_fanTemp);
    }

    void OnFanLevelUpdate_CommunicationMessage_Do(CommLayerInterface.CommunicationMessage message)
    {
        
        int _fanLevel = (message.Data[MemoryMap.Value(0)] << MemoryMap.Value(13)) + message.Data[MemoryMap.Value(2)];

        FanLvlUpdate(_fanLevel);
    }
}
