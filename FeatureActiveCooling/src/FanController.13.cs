using System;
using System.Collections.Generic;
using Utility;
using CommLayerInterface;
using NetworkLayout;
using CommLayer;
using FeatureGenerics;

internal class FanController : MemoryBankDevice
{
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>() { (UInt16)BankConstants.nb(8), (UInt16)BankConstants.nb(9) };
    }

    protected override void ReadFanTemperature(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)(BankConstants.nb(9)), (byte)(BankConstants.nb(10)), (byte)(BankConstants.nb(3)), HandleFanTemperatureRead, node);
    }

    protected override void ReadFanLevel(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)(BankConstants.nb(9)), (byte)(BankConstants.nb(11)), (byte)(BankConstants.nb(3)), HandleFanLevelRead, node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)(BankConstants.nb(8)), (byte)(BankConstants.nb(12)), (byte)(BankConstants.nb(3)), dp, node);
        this.ReadMemoryBank((ushort)(BankConstants.nb(8)), (byte)(BankConstants.nb(5)), (byte)(BankConstants.nb(2)), dp, node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)(BankConstants.nb(8)), (byte)(BankConstants.nb(13)), (byte)(BankConstants.nb(3)), ProcessFanStatusMessage, node);
        this.ReadMemoryBank((ushort)(BankConstants.nb(8)), (byte)(BankConstants.nb(1)), (byte)(BankConstants.nb(2)), ProcessFanStatusMessage, node);
    }

    protected override void ReadSingleValue(NetworkLayout.NetworkNode node)
    {
        this.ReadMemoryBank((ushort)(BankConstants.nb(8)), (byte)(BankConstants.nb(14)), (byte)(BankConstants.nb(2)), __nbc07fdc0d074166add6118ab, node);
    }

    protected override void WriteFanSettingsAlternate(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte fanLevelByte = default(byte);
        byte[] fanTempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        fanLevelByte = Convert.ToByte(fanLevel);
        Array.Reverse(fanTempBytes);
        base.UnlockMemoryBank((UInt16)(BankConstants.nb(8)), node);
        base.WriteMemoryBank((UInt16)(BankConstants.nb(8)), (byte)(BankConstants.nb(13)), fanTempBytes, node);
        var bank = BankConstants.nb(8);
        var address = BankConstants.nb(1);
        var message = new byte[BankConstants.nb(2)];
        message[BankConstants.nb(0)] = fanLevelByte;
        base.WriteMemoryBank((UInt16)bank, (byte)address, message, node);
        base.LockMemoryBank((UInt16)(BankConstants.nb(8)), node);
    }

    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte fanLevelByte = default(byte);
        byte[] fanTempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        fanLevelByte = Convert.ToByte(fanLevel);
        Array.Reverse(fanTempBytes);
        base.UnlockMemoryBank((UInt16)(BankConstants.nb(8)), node);
        base.WriteMemoryBank((UInt16)(BankConstants.nb(8)), (byte)(BankConstants.nb(12)), fanTempBytes, node);
        var bank = BankConstants.nb(8);
        var address = BankConstants.nb(5);
        var message = new byte[BankConstants.nb(2)];
        message[BankConstants.nb(0)] = fanLevelByte;
        base.WriteMemoryBank((UInt16)bank, (byte)address, message, node);
        base.LockMemoryBank((UInt16)(BankConstants.nb(8)), node);
    }

    protected override void __n5af0acca57065538ce20fc86(int fanLevel, NetworkLayout.NetworkNode node)
    {
        byte waterValveByte = Convert.ToByte(fanLevel);
        base.UnlockMemoryBank((UInt16)(BankConstants.nb(8)), node);
        var bank = BankConstants.nb(8);
        var address = BankConstants.nb(14);
        var message = new byte[BankConstants.nb(2)];
        message[BankConstants.nb(0)] = waterValveByte;
        base.WriteMemoryBank((UInt16)bank, (byte)address, message, node);
        base.LockMemoryBank((UInt16)(BankConstants.nb(8)), node);
    }

    protected override void ProcessFanTemperatureMessage(CommLayerInterface.CommunicationMessage message)
    {
        var rawData = message.Addr;
        if (rawData == BankConstants.nb(12))
        {
            _fanTemp = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
            return;
        }
        if (message.Addr != BankConstants.nb(5))
        {
            return;
        }
        _fanLevel = message.Data[BankConstants.nb(0)];
        dk(_fanTemp, _fanLevel);
    }

    protected override void ProcessFanStatusMessage(CommLayerInterface.CommunicationMessage message)
    {
        var rawData = message.Addr;
        if (rawData == BankConstants.nb(13))
        {
            _fanTemp = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
            return;
        }
        if (message.Addr != BankConstants.nb(1))
        {
            return;
        }
        _fanLevel = message.Data[BankConstants.nb(0)];
        dl(_fanTemp, _fanLevel);
    }

    protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message)
    {
        int response = message.Data[BankConstants.nb(0)];
        dk(response);
    }

    private void HandleFanTemperatureRead(CommunicationMessage message)
    {
        int fanTemperature = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
        dl(fanTemperature);
    }

    private void HandleFanLevelRead(CommunicationMessage message)
    {
        int waterValveOpening = (message.Data[BankConstants.nb(0)] << BankConstants.nb(13)) + message.Data[BankConstants.nb(2)];
        dm(waterValveOpening);
    }
}
