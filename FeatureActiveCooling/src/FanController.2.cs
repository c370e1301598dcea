using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using System.Collections.Concurrent;
using NetworkLayout;
using CommLayerInterface;
using System.Data;

///<summary> Communicates with active cooling devices by reading and writing the fan and temperature settings held in their memory banks </summary>
internal class FanController : MemoryBankDevice
{
    /// <summary>
    /// FanController Constructor
    /// </summary>
    /// <param name="commManager">ICommunicationManager being passed to the device. Needed For Our Ancestors</param>
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort)bp.nb(8),
            (ushort)bp.nb(9)
        };
    }

    /// <summary> Reads the temperature register of the specified node </summary>
    /// <param name="node"> The network node to read the temperature from </param>
    protected override void PollTemperatureBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)bp.nb(9), (byte)bp.nb(10), (byte)bp.nb(3),
            HandleTemperatureRead, node);
    }

    /// <summary> Reads the fan level of the specified node </summary>
    /// <param name="node"> The network node to retrieve the fan level from </param>
    protected override void PollFanLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)bp.nb(9), (byte)bp.nb(11), (byte)bp.nb(3),
            HandleFanLevelRead, node);
    }

    /// <summary> Reads the primary temperature and fan level registers of the specified node </summary>
    /// <param name="node"> The network node to read from </param>
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        ReadMemoryBank((ushort)bp.nb(8), (byte)bp.nb(12), (byte)bp.nb(3), dp, node);
        ReadMemoryBank((ushort)bp.nb(8), (byte)bp.nb(5), (byte)bp.nb(2), dp, node);
    }

    /// <summary> Reads the secondary temperature and fan level registers of the specified node </summary>
    /// <param name="node"> The network node to read from </param>
    protected override void __n54f6c2c8befae0d0c8ac7725(NetworkNode node)
    {
        ReadMemoryBank((ushort)bp.nb(8), (byte)bp.nb(13), (byte)bp.nb(3), HandleFanStatusMessage, node);
        ReadMemoryBank((ushort)bp.nb(8), (byte)bp.nb(1), (byte)bp.nb(2), HandleFanStatusMessage, node);
    }

    /// <summary> Reads the command register of the specified node </summary>
    /// <param name="node"> The network node to read from </param>
    protected override void PollCommandBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)bp.nb(8), (byte)bp.nb(14), (byte)bp.nb(2), __nbc07fdc0d074166add6118ab, node);
    }

    /// <summary> Writes the primary fan temperature and level </summary>
    /// <param name="fanTemp"> The temperature to write </param>
    /// <param name="fanLevel"> The level to turn the fan to</param>
    /// <param name="node"> The network node to change the fan settings on </param>
    protected override void WriteFanSettingsPrimary(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] tempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte fanEn = Convert.ToByte(fanLevel);
        Array.Reverse(tempBytes);

        UnlockMemoryBank((ushort)bp.nb(8), node);
        WriteMemoryBank((ushort)bp.nb(8), (byte)bp.nb(12), tempBytes, node);
        byte[] levelBytes = new byte[bp.nb(2)];
        levelBytes[bp.nb(0)] = fanEn;
        WriteMemoryBank((ushort)bp.nb(8), (byte)bp.nb(5), levelBytes, node);
        LockMemoryBank((ushort)bp.nb(8), node);
    }

    /// <summary> Writes the secondary fan temperature and level </summary>
    /// <param name="fanTemp"> The temperature to write </param>
    /// <param name="fanLevel"> The level to turn the fan to</param>
    /// <param name="node"> The network node to change the fan settings on </param>
    protected override void WriteFanSettingsSecondary(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] tempBytes = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte fanEn = Convert.ToByte(fanLevel);
        Array.Reverse(tempBytes);

        UnlockMemoryBank((ushort)bp.nb(8), node);
        WriteMemoryBank((ushort)bp.nb(8), (byte)bp.nb(13), tempBytes, node);
        byte[] levelBytes = new byte[bp.nb(2)];
        levelBytes[bp.nb(0)] = fanEn;
        WriteMemoryBank((ushort)bp.nb(8), (byte)bp.nb(1), levelBytes, node);
        LockMemoryBank((ushort)bp.nb(8), node);
    }

    /// <summary> Writes the fan level to the command register </summary>
    /// <param name="fanLevel"> The level to turn the fan to</param>
    /// <param name="node"> The network node to change the fan rate on </param>
    protected override void __n5af0acca57065538ce20fc86(int fanLevel, NetworkNode node)
    {
        byte fanEn = Convert.ToByte(fanLevel);

        UnlockMemoryBank((ushort)bp.nb(8), node);
        byte[] levelBytes = new byte[bp.nb(2)];
        levelBytes[bp.nb(0)] = fanEn;
        WriteMemoryBank((ushort)bp.nb(8), (byte)bp.nb(14), levelBytes, node);
        LockMemoryBank((ushort)bp.nb(8), node);
    }

    /// <summary> Sets the contents of _fanTemp and _fanLevel in response to the primary registers </summary>
    /// <param name="message"> The message containing address &amp; data for the memory banks that this function is responding to </param>
    protected override void HandleFanTempMessage(CommunicationMessage message)
    {
        if (message.Addr == bp.nb(12))
        {
            _fanTemp = (message.Data[bp.nb(0)] << bp.nb(13)) + message.Data[bp.nb(2)];
        }
        else if (message.Addr == bp.nb(5))
        {
            _fanLevel = message.Data[bp.nb(0)];
            dk(_fanTemp, _fanLevel);
        }
    }

    /// <summary> Sets the contents of _fanTemp and _fanLevel in response to the secondary registers </summary>
    /// <param name="message"> The message containing address &amp; data for the memory banks that this function is responding to </param>
    protected override void HandleFanStatusMessage(CommunicationMessage message)
    {
        if (message.Addr == bp.nb(13))
        {
            _fanTemp = (message.Data[bp.nb(0)] << bp.nb(13)) + message.Data[bp.nb(2)];
        }
        else if (message.Addr == bp.nb(1))
        {
            _fanLevel = message.Data[bp.nb(0)];
            dl(_fanTemp, _fanLevel);
        }
    }

    /// <summary> Passes on the value read from the command register </summary>
    /// <param name="message"> The message to extract the data from </param>
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        dk((int)message.Data[bp.nb(0)]);
    }

    /// <summary> Extracts the temperature from the inputted memory message </summary>
    /// <param name="message"> The message to extract the data from </param>
    private void HandleTemperatureRead(CommunicationMessage message)
    {
        int tFanTemp = (message.Data[bp.nb(0)] << bp.nb(13)) + message.Data[bp.nb(2)];
        dl(tFanTemp);
    }

    /// <summary> Extracts the fan level from the input memory message </summary>
    /// <param name="message">The message to extract the fan data from</param>
    private void HandleFanLevelRead(CommunicationMessage message)
    {
        int tFanLevel = (message.Data[bp.nb(0)] << bp.nb(13)) + message.Data[bp.nb(2)];
        dm(tFanLevel);
    }
}
