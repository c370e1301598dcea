using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ActiveCoolingDevice : MemoryBankDevice
{
    internal ActiveCoolingDevice(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)BankConstants.nb(8), (ushort)BankConstants.nb(9) };
    }

    protected override void ReadTemperatureBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.nb(9), (byte)BankConstants.nb(10), (byte)BankConstants.nb(3), HandleTemperatureMessage, node);
    }

    protected override void ReadTemperatureBankAlt(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.nb(9), (byte)BankConstants.nb(11), (byte)BankConstants.nb(3), HandleTemperatureAltMessage, node);
    }

    protected override void ReadFanStatusBanks(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(12), (byte)BankConstants.nb(3), dp, node);
        ReadMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(5), (byte)BankConstants.nb(2), dp, node);
    }

    protected override void ReadSecondaryStatusBanks(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(13), (byte)BankConstants.nb(3), HandleSecondaryStatusMessage, node);
        ReadMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(1), (byte)BankConstants.nb(2), HandleSecondaryStatusMessage, node);
    }

    protected override void ReadFanLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(14), (byte)BankConstants.nb(2), HandleFanLevelMessage, node);
    }

    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkNode node)
    {
        var bytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        var level = Convert.ToByte(fanLevel);
        Array.Reverse(bytes);
        UnlockMemoryBank((ushort)BankConstants.nb(8), node);
        WriteMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(12), bytes, node);
        var levelBytes = new byte[BankConstants.nb(2)];
        levelBytes[BankConstants.nb(0)] = level;
        WriteMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(5), levelBytes, node);
        LockMemoryBank((ushort)BankConstants.nb(8), node);
    }

    protected override void WriteFanSettingsAlt(int fanTemp, int fanLevel, NetworkNode node)
    {
        var bytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        var level = Convert.ToByte(fanLevel);
        Array.Reverse(bytes);
        UnlockMemoryBank((ushort)BankConstants.nb(8), node);
        WriteMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(13), bytes, node);
        var levelBytes = new byte[BankConstants.nb(2)];
        levelBytes[BankConstants.nb(0)] = level;
        WriteMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(1), levelBytes, node);
        LockMemoryBank((ushort)BankConstants.nb(8), node);
    }

    protected override void WriteFanLevel(int fanLevel, NetworkNode node)
    {
        var level = Convert.ToByte(fanLevel);
        UnlockMemoryBank((ushort)BankConstants.nb(8), node);
        var levelBytes = new byte[BankConstants.nb(2)];
        levelBytes[BankConstants.nb(0)] = level;
        WriteMemoryBank((ushort)BankConstants.nb(8), (byte)BankConstants.nb(14), levelBytes, node);
        LockMemoryBank((ushort)BankConstants.nb(8), node);
    }

    protected override void HandleFanStatusMessage(CommunicationMessage message)
    {
        if (message.Addr == BankConstants.nb(12))
        {
            _fanTemp = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
            return;
        }
        if (message.Addr == BankConstants.nb(5))
        {
            _fanLevel = message.Data[BankConstants.nb(0)];
            dk(_fanTemp, _fanLevel);
        }
    }

    protected override void HandleSecondaryStatusMessage(CommunicationMessage message)
    {
        if (message.Addr == BankConstants.nb(13))
        {
            _fanTemp = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
            return;
        }
        if (message.Addr == BankConstants.nb(1))
        {
            _fanLevel = message.Data[BankConstants.nb(0)];
            dl(_fanTemp, _fanLevel);
        }
    }

    protected override void HandleFanLevelMessage(CommunicationMessage message)
    {
        dk((int)message.Data[BankConstants.nb(0)]);
    }

    private void HandleTemperatureMessage(CommunicationMessage message)
    {
        var temperature = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
        dl(temperature);
    }

    private void HandleTemperatureAltMessage(CommunicationMessage message)
    {
        var temperature = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
        dm(temperature);
    }
}
