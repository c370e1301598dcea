using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class FanController : MemoryBankDevice
{
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.nb(8), (ushort)ConstantTable.nb(9) };
    }

    protected override void PollTemperatureBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.nb(9), (byte)ConstantTable.nb(10), (byte)ConstantTable.nb(3),
                            new Action<CommunicationMessage>(ReceiveTemperatureData), node);
    }

    protected override void PollFanLevelBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.nb(9), (byte)ConstantTable.nb(11), (byte)ConstantTable.nb(3),
                            new Action<CommunicationMessage>(ReceiveFanLevelData), node);
    }

    protected override void PollFanStatusBanks(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(12), (byte)ConstantTable.nb(3),
                            new Action<CommunicationMessage>(dp), node);
        base.ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(5), (byte)ConstantTable.nb(2),
                            new Action<CommunicationMessage>(dp), node);
    }

    protected override void PollFanInfoBanks(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(13), (byte)ConstantTable.nb(3),
                            new Action<CommunicationMessage>(HandleFanInfoMessage), node);
        base.ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(1), (byte)ConstantTable.nb(2),
                            new Action<CommunicationMessage>(HandleFanInfoMessage), node);
    }

    protected override void PollFanModeBank(NetworkNode node)
    {
        base.ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(14), (byte)ConstantTable.nb(2),
                            new Action<CommunicationMessage>(HandleFanModeMessage), node);
    }

    protected override void WriteFanSettingsWithLock(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] tempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte levelByte = Convert.ToByte(fanLevel);
        Array.Reverse(tempBytes);

        base.UnlockMemoryBank((ushort)ConstantTable.nb(8), node);
        base.WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(12), tempBytes, node);

        byte[] levelBytes = new byte[ConstantTable.nb(2)];
        levelBytes[ConstantTable.nb(0)] = levelByte;
        base.WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(5), levelBytes, node);
        base.LockMemoryBank((ushort)ConstantTable.nb(8), node);
    }

    protected override void WriteFanSettingsAlternate(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] tempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte levelByte = Convert.ToByte(fanLevel);
        Array.Reverse(tempBytes);

        base.UnlockMemoryBank((ushort)ConstantTable.nb(8), node);
        base.WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(13), tempBytes, node);

        byte[] levelBytes = new byte[ConstantTable.nb(2)];
        levelBytes[ConstantTable.nb(0)] = levelByte;
        base.WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(1), levelBytes, node);
        base.LockMemoryBank((ushort)ConstantTable.nb(8), node);
    }

    protected override void WriteFanLevel(int fanLevel, NetworkNode node)
    {
        byte levelByte = Convert.ToByte(fanLevel);

        base.UnlockMemoryBank((ushort)ConstantTable.nb(8), node);

        byte[] levelBytes = new byte[ConstantTable.nb(2)];
        levelBytes[ConstantTable.nb(0)] = levelByte;
        base.WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(14), levelBytes, node);
        base.LockMemoryBank((ushort)ConstantTable.nb(8), node);
    }

    protected override void HandleFanStatusMessage(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.nb(12))
        {
            _fanTemp = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
            return;
        }

        if (message.Addr == ConstantTable.nb(5))
        {
            _fanLevel = message.Data[ConstantTable.nb(0)];
            dk(_fanTemp, _fanLevel);
        }
    }

    protected override void HandleFanInfoMessage(CommunicationMessage message)
    {
        if (message.Addr == ConstantTable.nb(13))
        {
            _fanTemp = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
            return;
        }

        if (message.Addr == ConstantTable.nb(1))
        {
            _fanLevel = message.Data[ConstantTable.nb(0)];
            dl(_fanTemp, _fanLevel);
        }
    }

    protected override void HandleFanModeMessage(CommunicationMessage message)
    {
        dk((int)message.Data[ConstantTable.nb(0)]);
    }

    private void ReceiveTemperatureData(CommunicationMessage message)
    {
        int temp = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
        dl(temp);
    }

    private void ReceiveFanLevelData(CommunicationMessage message)
    {
        int level = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
        dm(level);
    }
}
