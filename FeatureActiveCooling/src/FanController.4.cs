using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;

using NetworkLayout;

internal class FanController : MemoryBankNodeBase
{
    internal FanController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        var memoryBanks = new List<ushort>()
        {
            ActiveCoolingLib.MEMORY_BANK_BD,
            ActiveCoolingLib.MEMORY_BANK_LV,
        };

        return memoryBanks;
    }

    protected override void PollTemperature(NetworkNode node)
    {
        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_LV,
                       ActiveCoolingLib.RegisterAddrs.RegPN1000Min,
                       ActiveCoolingLib.MEMLEN_4_DATA,
                       (message) => OnTemperatureReceived(message),
                       node);
    }

    protected override void PollAuxiliaryTemperature(NetworkNode node)
    {
        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_LV,
                       ActiveCoolingLib.RegisterAddrs.RegPN1000Max,
                       ActiveCoolingLib.MEMLEN_4_DATA,
                       (message) => OnAuxiliaryTemperatureReceived(message),
                       node);
    }

    protected override void PollFanStatus(NetworkNode node)
    {
        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                       ActiveCoolingLib.RegisterAddrs.Reg114050DataMin,
                       ActiveCoolingLib.MEMLEN_4_DATA,
                       (message) => HandleFanStatusMessage(message),
                       node);

        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                       ActiveCoolingLib.RegisterAddrs.Reg114015Speed,
                       ActiveCoolingLib.MEMLEN_2_DATA,
                       (message) => HandleFanStatusMessage(message),
                       node);
    }

    protected override void PollFanProfile(NetworkNode node)
    {
        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                       ActiveCoolingLib.RegisterAddrs.Reg114050DataMax,
                       ActiveCoolingLib.MEMLEN_4_DATA,
                       (message) => OnFanSettingsReceived(message),
                       node);

        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                       ActiveCoolingLib.RegisterAddrs.RegLookupModeSpeed,
                       ActiveCoolingLib.MEMLEN_2_DATA,
                       (message) => OnFanSettingsReceived(message),
                       node);
    }

    protected override void PollFanLevel(NetworkNode node)
    {
        ReadMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                       ActiveCoolingLib.RegisterAddrs.RegFanLevel,
                       ActiveCoolingLib.MEMLEN_2_DATA,
                       (message) => OnFanLevelReceived(message),
                       node);
    }

    protected override void WriteFanStatus(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] fanTempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte fanLevelByte = Convert.ToByte(fanLevel);

        Array.Reverse(fanTempBytes);

        UnlockMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD, node);

        WriteMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                        ActiveCoolingLib.RegisterAddrs.Reg114050DataMin,
                        fanTempBytes,
                        node);

        WriteMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                        ActiveCoolingLib.RegisterAddrs.Reg114015Speed,
                        new byte[ActiveCoolingLib.MEMLEN_2_DATA] { fanLevelByte },
                        node);

        LockMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD, node);
    }

    protected override void WriteFanProfile(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] fanTempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte fanLevelByte = Convert.ToByte(fanLevel);

        Array.Reverse(fanTempBytes);

        UnlockMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD, node);

        WriteMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                        ActiveCoolingLib.RegisterAddrs.Reg114050DataMax,
                        fanTempBytes,
                        node);

        WriteMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                        ActiveCoolingLib.RegisterAddrs.RegLookupModeSpeed,
                        new byte[ActiveCoolingLib.MEMLEN_2_DATA] { fanLevelByte },
                        node);

        LockMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD, node);
    }

    protected override void WriteFanLevel(int fanLevel, NetworkNode node)
    {
        byte fanLevelByte = Convert.ToByte(fanLevel);

        UnlockMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD, node);

        WriteMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD,
                        ActiveCoolingLib.RegisterAddrs.RegFanLevel,
                        new byte[ActiveCoolingLib.MEMLEN_2_DATA] { fanLevelByte },
                        node);

        LockMemoryBank(ActiveCoolingLib.MEMORY_BANK_BD, node);
    }

    protected override void OnFanStatusReceived(CommunicationMessage message)
    {
        byte fanLevelAddr = message.Addr;

        if (fanLevelAddr == ActiveCoolingLib.RegisterAddrs.Reg114050DataMin)
        {
            _fanTemp = ((int)message.Data[ActiveCoolingLib.OffsetRegData_H] << 8) + ((int)message.Data[ActiveCoolingLib.OffsetRegData_L]);
        }
        else if (fanLevelAddr == ActiveCoolingLib.RegisterAddrs.Reg114015Speed)
        {
            _fanLevel = ((int)message.Data[ActiveCoolingLib.OffsetRegFanLevel]);
            SignalFanStatus(_fanTemp, _fanLevel);
        }
    }

    protected override void OnFanSettingsReceived(CommunicationMessage message)
    {
        byte fanLevelAddr = message.Addr;

        if (fanLevelAddr == ActiveCoolingLib.RegisterAddrs.Reg114050DataMax)
        {
            _fanTemp = ((int)message.Data[ActiveCoolingLib.OffsetRegData_H] << 8) + ((int)message.Data[ActiveCoolingLib.OffsetRegData_L]);
        }
        else if (fanLevelAddr == ActiveCoolingLib.RegisterAddrs.RegLookupModeSpeed)
        {
            _fanLevel = ((int)message.Data[ActiveCoolingLib.OffsetRegFanLevel]);
            SignalFanSettings(_fanTemp, _fanLevel);
        }
    }

    protected override void OnFanLevelReceived(CommunicationMessage message)
    {
        int fanLevel = (int)message.Data[ActiveCoolingLib.OffsetRegFanLevel];
        SignalFanStatus(fanLevel);
    }

    private void OnTemperatureReceived(CommunicationMessage message)
    {
        int fanTemp = (message.Data[ActiveCoolingLib.OffsetRegData_H] << 8) + ((int)message.Data[ActiveCoolingLib.OffsetRegData_L]);
        SignalFanSettings(fanTemp);
    }

    private void OnAuxiliaryTemperatureReceived(CommunicationMessage message)
    {
        int fanTemp = (message.Data[ActiveCoolingLib.OffsetRegData_H] << 8) + ((int)message.Data[ActiveCoolingLib.OffsetRegData_L]);
        SignalAuxiliaryTemperature(fanTemp);
    }
}
