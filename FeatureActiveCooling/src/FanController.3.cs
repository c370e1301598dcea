using DeviceLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;

internal class FanController : DeviceLayerCommunicationExtensionFor<ICommunicationManager>
{
    internal FanController(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            (ushort) BinDec.SourceAdd,
            (ushort) BinDec.ActiveCoolingMemoryBank
        };
    }

    #region Read Methods

    protected override void ReadTemperatureBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BinDec.ActiveCoolingMemoryBank, (byte)BinDec.ACFanTemp, (byte)BinDec.FF,
            FanTempResponse, node);
    }

    protected override void ReadFanLevelBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BinDec.ActiveCoolingMemoryBank, (byte)BinDec.ACFanLevel, (byte)BinDec.FF,
            FanLevelResponse, node);
    }

    protected override void ReadFanSpeedValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.TRD, (byte)BinDec.FF, FanSpeedResponse, node);

        ReadMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.DivisonByTRD, (byte)BinDec.Two, FanSpeedResponse,
            node);
    }

    protected override void ReadFixedFanSpeedValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.FixedFanSpeed, (byte)BinDec.FF,
            HandleFanReportSecondary, node);

        ReadMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.DivisonByFixedTRD, (byte)BinDec.Two,
            HandleFanReportSecondary, node);
    }

    protected override void ReadFanStatusBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.FixedFanDivide, (byte)BinDec.Two,
            FixedFanLevelResponse, node);
    }
    #endregion

    #region Write Methods
    protected override void WriteFanTemperature(int fanTemp, int fanLevel, NetworkNode node)
    {
        var fanTempData = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        var dataSetValue = Convert.ToByte(fanLevel);
        Array.Reverse(fanTempData);

        UnlockMemoryBank((ushort)BinDec.SourceAdd, node);
        WriteMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.TRD, fanTempData, node);
        WriteMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.DivisonByTRD, new byte[(byte)BinDec.One] { dataSetValue }, node);
        LockMemoryBank((ushort)BinDec.SourceAdd, node);
    }

    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkNode node)
    {
        var fanTempData = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        var dataSetValue = Convert.ToByte(fanLevel);
        Array.Reverse(fanTempData);

        UnlockMemoryBank((ushort)BinDec.SourceAdd, node);
        WriteMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.FixedFanSpeed, fanTempData, node);
        WriteMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.DivisonByFixedTRD, new byte[(byte)BinDec.One] { dataSetValue }, node);
        LockMemoryBank((ushort)BinDec.SourceAdd, node);
    }

    protected override void WriteFanLevelValue(int fanLevel, NetworkNode node)
    {
        var dataSetValue = Convert.ToByte(fanLevel);

        UnlockMemoryBank((ushort)BinDec.SourceAdd, node);
        WriteMemoryBank((ushort)BinDec.SourceAdd, (byte)BinDec.FixedFanDivide,
            new byte[(byte)BinDec.One] { dataSetValue }, node);
        LockMemoryBank((ushort)BinDec.SourceAdd, node);
    }

    #endregion

    #region Response Methods
    protected override void HandleFanReport(CommunicationMessage message)
    {
        var iMemoryLocation = message.Addr;
        if (iMemoryLocation == (int)BinDec.TRD)
        {
            _fanTemp = (message.Data[(int)BinDec.m] << (int)BinDec.Eight) + message.Data[(int)BinDec.n];
            return;
        }
        if (message.Addr != (int)BinDec.DivisonByTRD)
            return;
        _fanLevel = message.Data[(int)BinDec.m];
        OnFanTempFanlevel(_fanTemp, _fanLevel);
    }
    protected override void HandleFanReportSecondary(CommunicationMessage message)
    {
        var iMemoryLocation = message.Addr;
        if (iMemoryLocation == (int)BinDec.FixedFanSpeed)
        {
            _fanTemp = (message.Data[(int)BinDec.m] << (int)BinDec.Eight) + message.Data[(int)BinDec.n];
            return;
        }
        if (message.Addr != (int)BinDec.DivisonByFixedTRD)
            return;
        _fanLevel = message.Data[(int)BinDec.m];
        OnFixedFanTempFanlevel(_fanTemp, _fanLevel);
    }
    protected override void FixedFanLevelResponse(CommunicationMessage message)
    {
        OnFixedFanSpeedLevelCalculated(message.Data[(int)BinDec.m]);
    }
    private void FanTempResponse(CommunicationMessage message)
    {
        var fanTemp = (message.Data[(int)BinDec.m] << (int)BinDec.Eight) + message.Data[(int)BinDec.n];
        OnFanTemperatureCalculated(fanTemp);
    }
    private void FanLevelResponse(CommunicationMessage message)
    {
        var fanTemp = (message.Data[(int)BinDec.m] << (int)BinDec.Eight) + message.Data[(int)BinDec.n];
        OnFanFanlevelCalculated(fanTemp);
    }
    #endregion
}
