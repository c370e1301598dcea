using System;
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using CommLayer;
using NetworkLayout;
using Utility;

internal class FanController : MemoryBankDevice
{
    internal FanController(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)MemoryMap.nb(8),
            (UInt16)MemoryMap.nb(9)
        };
    }

    /// <summary>
    /// To read the fan Temperature
    /// </summary>
    protected override void RequestFanTemperature(NetworkNode node)
    {
        ReadMemoryBank((UInt16)MemoryMap.nb(9), (Byte)MemoryMap.nb(10), (Byte)MemoryMap.nb(3), HandleFanTemperature, node);
    }

    /// <summary>
    /// To read the fan speed
    /// </summary>
    protected override void RequestFanSpeed(NetworkNode node)
    {
        ReadMemoryBank((UInt16)MemoryMap.nb(9), (Byte)MemoryMap.nb(11), (Byte)MemoryMap.nb(3), HandleFanSpeed, node);
    }

    /// <summary>
    /// To read the fan Temperature and the fan level
    /// </summary>
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        ReadMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(12), (Byte)MemoryMap.nb(3), dp, node);
        ReadMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(5), (Byte)MemoryMap.nb(2), dp, node);
    }

    /// <summary>
    /// To read the fan Temperature and the fan level for the status
    /// </summary>
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        ReadMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(13), (Byte)MemoryMap.nb(3), ParseFanStatusMessage, node);
        ReadMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(1), (Byte)MemoryMap.nb(2), ParseFanStatusMessage, node);
    }

    /// <summary>
    /// To read the fan mode
    /// </summary>
    protected override void RequestFanMode(NetworkNode node)
    {
        ReadMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(14), (Byte)MemoryMap.nb(2), __nbc07fdc0d074166add6118ab, node);
    }

    /// <summary>
    /// Writes the fan Temperature and the fan level
    /// </summary>
    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkNode node)
    {
        Byte _currFanPwm = default(byte);
        List<Byte> _raw_data_temp = new List<Byte>(BitConverter.GetBytes(Convert.ToUInt16(fanTemp)));

        _currFanPwm = Convert.ToByte((fanLevel));
        _raw_data_temp.Reverse();
        UnlockMemoryBank((UInt16)MemoryMap.nb(8), node);
        WriteMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(12), _raw_data_temp.ToArray(), node);

        Byte[] _jr_buff = new byte[MemoryMap.nb(2)];
        _jr_buff[MemoryMap.nb(0)] = _currFanPwm;
        WriteMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(5), _jr_buff, node);

        LockMemoryBank((UInt16)MemoryMap.nb(8), node);
    }

    /// <summary>
    /// Writes the fan Temperature and the fan level of the configuration
    /// </summary>
    protected override void WriteFanConfiguration(int fanTemp, int fanLevel, NetworkNode node)
    {
        Byte _currFanPwm = default(byte);
        List<Byte> _raw_data_temp = new List<Byte>(BitConverter.GetBytes(Convert.ToUInt16(fanTemp)));

        _currFanPwm = Convert.ToByte((fanLevel));
        _raw_data_temp.Reverse();
        UnlockMemoryBank((UInt16)MemoryMap.nb(8), node);
        WriteMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(13), _raw_data_temp.ToArray(), node);

        Byte[] _jr_buff = new byte[MemoryMap.nb(2)];
        _jr_buff[MemoryMap.nb(0)] = _currFanPwm;
        WriteMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(1), _jr_buff, node);

        LockMemoryBank((UInt16)MemoryMap.nb(8), node);
    }

    /// <summary>
    /// Writes the fan level
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int fanLevel, NetworkNode node)
    {
        Byte _currFanPwm = Convert.ToByte((fanLevel));

        UnlockMemoryBank((UInt16)MemoryMap.nb(8), node);

        Byte[] _jr_buff = new byte[MemoryMap.nb(2)];
        _jr_buff[MemoryMap.nb(0)] = _currFanPwm;
        WriteMemoryBank((UInt16)MemoryMap.nb(8), (Byte)MemoryMap.nb(14), _jr_buff, node);

        LockMemoryBank((UInt16)MemoryMap.nb(8), node);
    }

    /// <summary>
    /// Process the response received from the device and populate the requested data into the object.
    /// </summary>
    protected override void ParseFanMessage(CommunicationMessage message)
    {
        Byte addr = message.Addr;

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

    /// <summary>
    /// Process the status response received from the device and populate the requested data into the object.
    /// </summary>
    protected override void ParseFanStatusMessage(CommunicationMessage message)
    {
        Byte addr = message.Addr;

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

    /// <summary>
    /// Event handler for receiving the fan mode
    /// </summary>
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        dk((int)message.Data[MemoryMap.nb(0)]);
    }

    /// <summary>
    /// Event handler for receiving the fan Temperature values
    /// </summary>
    private void HandleFanTemperature(CommunicationMessage message)
    {
        int fanTemp = (message.Data[MemoryMap.nb(0)] << MemoryMap.nb(13)) + message.Data[MemoryMap.nb(2)];
        dl(fanTemp);
    }

    /// <summary>
    /// Event handler for receiving the fan speed values
    /// </summary>
    private void HandleFanSpeed(CommunicationMessage message)
    {
        int fanSpeed = (message.Data[MemoryMap.nb(0)] << MemoryMap.nb(13)) + message.Data[MemoryMap.nb(2)];
        dm(fanSpeed);
    }
}
