using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System;
using CommLayer;

internal class FanController : FanControlBase
{
    #region Methods

    /// <summary>
    /// Constructor of FanController
    /// </summary>
    /// <param name="commManager"></param>
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Memory banks used by the fan control feature
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.nb(8), (ushort)ConstantTable.nb(9) };
    }

    #region Read

    /// <summary>
    /// Read the temperature bank
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadTemperatureBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.nb(9), (byte)ConstantTable.nb(10), (byte)ConstantTable.nb(3), HandleTemperatureMessage, node);
    }

    /// <summary>
    /// Read the secondary temperature bank
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadSecondaryTemperatureBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.nb(9), (byte)ConstantTable.nb(11), (byte)ConstantTable.nb(3), HandleSecondaryTemperatureMessage, node);
    }

    /// <summary>
    /// Read fan temperature and fan level
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadFanStatusBank(NetworkNode node)
    {
        //Read(Fan Temperature)
        ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(12), (byte)ConstantTable.nb(3), dp, node);
        //Read(Fan Level)
        ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(5), (byte)ConstantTable.nb(2), dp, node);
    }

    /// <summary>
    /// Read second fan temperature and fan level
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadFanReportBank(NetworkNode node)
    {
        //Read(Fan Temperature)
        ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(13), (byte)ConstantTable.nb(3), HandleFanReportMessage, node);
        //Read(Fan Level)
        ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(1), (byte)ConstantTable.nb(2), HandleFanReportMessage, node);
    }

    /// <summary>
    /// Read threshold level
    /// </summary>
    /// <param name="node"></param>
    protected override void ReadFanSpeedBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(14), (byte)ConstantTable.nb(2), HandleFanSpeedMessage, node);
    }
    #endregion

    #region Write

    /// <summary>
    /// Write fan temperature and fan level
    /// </summary>
    /// <param name="fanTemp"></param>
    /// <param name="fanLevel"></param>
    /// <param name="node"></param>
    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] fanDataTemperature = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte _fanLevel = Convert.ToByte(fanLevel);
        Array.Reverse(fanDataTemperature);
        UnlockMemoryBank((ushort)ConstantTable.nb(8), node);
        //Write(Fan Temperature)
        WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(12), fanDataTemperature, node);
        //Write(Fan Level)
        byte[] levelData = new byte[ConstantTable.nb(2)];
        levelData[ConstantTable.nb(0)] = _fanLevel;
        WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(5), levelData, node);
        LockMemoryBank((ushort)ConstantTable.nb(8), node);
    }

    /// <summary>
    /// Write second fan temperature and fan level
    /// </summary>
    /// <param name="fanTemp"></param>
    /// <param name="fanLevel"></param>
    /// <param name="node"></param>
    protected override void WriteFanConfiguration(int fanTemp, int fanLevel, NetworkNode node)
    {
        byte[] fanDataTemperature = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        byte _fanLevel = Convert.ToByte(fanLevel);
        Array.Reverse(fanDataTemperature);
        UnlockMemoryBank((ushort)ConstantTable.nb(8), node);
        //Write(Fan Temperature)
        WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(13), fanDataTemperature, node);
        //Write(Fan Level)
        byte[] levelData = new byte[ConstantTable.nb(2)];
        levelData[ConstantTable.nb(0)] = _fanLevel;
        WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(1), levelData, node);
        LockMemoryBank((ushort)ConstantTable.nb(8), node);
    }

    /// <summary>
    /// Write threshold level
    /// </summary>
    /// <param name="fanLevel"></param>
    /// <param name="node"></param>
    protected override void WriteThresholdLevel(int fanLevel, NetworkNode node)
    {
        byte _fanLevel = Convert.ToByte(fanLevel);
        UnlockMemoryBank((ushort)ConstantTable.nb(8), node);
        //Write Level
        byte[] levelData = new byte[ConstantTable.nb(2)];
        levelData[ConstantTable.nb(0)] = _fanLevel;
        WriteMemoryBank((ushort)ConstantTable.nb(8), (byte)ConstantTable.nb(14), levelData, node);
        LockMemoryBank((ushort)ConstantTable.nb(8), node);
    }

    #endregion

    #region SideEffect Methods

    /// <summary>
    ///  Stores fan temperature and fan level read from the device and reports them
    /// </summary>
    /// <param name="message">message with the read data</param>
    protected override void HandleFanStatusMessage(CommunicationMessage message)
    {
        byte[] readData = message.Data;
        if (message.Addr == ConstantTable.nb(12))
        {
            _fanTemp = (readData[ConstantTable.nb(0)] << ConstantTable.nb(13)) + readData[ConstantTable.nb(2)];
        }
        else if (message.Addr == ConstantTable.nb(5))
        {
            _fanLevel = readData[ConstantTable.nb(0)];
            dk(_fanTemp, _fanLevel);
        }
    }

    /// <summary>
    ///  Stores second fan temperature and fan level read from the device and reports them
    /// </summary>
    /// <param name="message">message with the read data</param>
    protected override void HandleFanReportMessage(CommunicationMessage message)
    {
        byte[] readData = message.Data;
        if (message.Addr == ConstantTable.nb(13))
        {
            _fanTemp = (readData[ConstantTable.nb(0)] << ConstantTable.nb(13)) + readData[ConstantTable.nb(2)];
        }
        else if (message.Addr == ConstantTable.nb(1))
        {
            _fanLevel = readData[ConstantTable.nb(0)];
            dl(_fanTemp, _fanLevel);
        }
    }

    /// <summary>
    ///  Reports the threshold level read from the device
    /// </summary>
    /// <param name="message">message with the read data</param>
    protected override void HandleFanSpeedMessage(CommunicationMessage message)
    {
        dk((int)message.Data[ConstantTable.nb(0)]);
    }

    #endregion

    #endregion

    #region Other Methods

    private void HandleTemperatureMessage(CommunicationMessage message)
    {
        int temperature = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
        dl(temperature);
    }

    private void HandleSecondaryTemperatureMessage(CommunicationMessage message)
    {
        int temperature = (message.Data[ConstantTable.nb(0)] << ConstantTable.nb(13)) + message.Data[ConstantTable.nb(2)];
        dm(temperature);
    }

    #endregion

}
