using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;

internal class FanController : FanControllerBase
{
    internal FanController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    ///<inheritdoc/>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)MemoryConstants.nb(8),
            (ushort)MemoryConstants.nb(9)
        };
    }

    /// <inheritdoc/>
    protected override void PollFanTemperature(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryConstants.nb(9), (byte)MemoryConstants.nb(10), (byte)MemoryConstants.nb(3), FanDataCallback, node);
    }

    /// <inheritdoc/>
    protected override void PollSecondaryTemperature(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryConstants.nb(9), (byte)MemoryConstants.nb(11), (byte)MemoryConstants.nb(3), FanTempCallback, node);
    }

    /// <inheritdoc/>
    protected override void SendReadMCUFanPinsConfig(NetworkNode node)
    {
        // get config
        ReadMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(12), (byte)MemoryConstants.nb(3), McuFanPinConfigCallback, node);
        ReadMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(5), (byte)MemoryConstants.nb(2), McuFanPinConfigCallback, node);
    }

    /// <inheritdoc/>
    protected override void SendReadMCUFanTempAddress(NetworkNode node)
    {
        // get config
        ReadMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(13), (byte)MemoryConstants.nb(3), HandleSecondaryFanMessage, node);
        ReadMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(1), (byte)MemoryConstants.nb(2), HandleSecondaryFanMessage, node);
    }

    /// <inheritdoc/>
    protected override void PollFanLevelRegister(NetworkNode node)
    {
        // get config
        ReadMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(14), (byte)MemoryConstants.nb(2), MsgCallback_ReadMCUFanCritTemp, node);
    }

    /// <inheritdoc/>
    protected override void WriteFanSettings(int fanTemp, int fanLevel, NetworkNode node)
    {
        // convert fan level to byte
        byte flv = Convert.ToByte(fanLevel);

        // convert ushort to byte[]
        byte[] fltd = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        // change to big-endian
        Array.Reverse(fltd);

        UnlockMemoryBank((ushort)MemoryConstants.nb(8), node);

        // write temperature
        WriteMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(12), fltd, node);

        // write level
        byte[] levelData = new byte[MemoryConstants.nb(2)];
        levelData[MemoryConstants.nb(0)] = flv;
        WriteMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(5), levelData, node);

        // lock bank
        LockMemoryBank((ushort)MemoryConstants.nb(8), node);
    }

    /// <inheritdoc/>
    protected override void WriteFanProfile(int fanTemp, int fanLevel, NetworkNode node)
    {
        // convert fan level to byte
        byte flv = Convert.ToByte(fanLevel);

        // convert ushort to byte[]
        byte[] fltd = BitConverter.GetBytes(Convert.ToUInt16(fanTemp));
        // change to big-endian
        Array.Reverse(fltd);

        UnlockMemoryBank((ushort)MemoryConstants.nb(8), node);

        // write level, critical temp
        WriteMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(13), fltd, node);

        // write level, fan level
        byte[] levelData = new byte[MemoryConstants.nb(2)];
        levelData[MemoryConstants.nb(0)] = flv;
        WriteMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(1), levelData, node);

        // lock bank
        LockMemoryBank((ushort)MemoryConstants.nb(8), node);
    }

    /// <inheritdoc/>
    protected override void WriteFanLevel(int fanLevel, NetworkNode node)
    {
        // convert fan level to byte
        byte flv = Convert.ToByte(fanLevel);

        UnlockMemoryBank((ushort)MemoryConstants.nb(8), node);

        // write level
        byte[] levelData = new byte[MemoryConstants.nb(2)];
        levelData[MemoryConstants.nb(0)] = flv;
        WriteMemoryBank((ushort)MemoryConstants.nb(8), (byte)MemoryConstants.nb(14), levelData, node);

        // lock bank
        LockMemoryBank((ushort)MemoryConstants.nb(8), node);
    }

    /// <inheritdoc/>
    protected override void HandleFanStatusMessage(CommunicationMessage message)
    {
        if (message.Addr == MemoryConstants.nb(12))
        {
            _fanTemp = (message.Data[MemoryConstants.nb(0)] << MemoryConstants.nb(13)) + message.Data[MemoryConstants.nb(2)];
        }
        else if (message.Addr == MemoryConstants.nb(5))
        {
            _fanLevel = message.Data[MemoryConstants.nb(0)];

            OnFanTempChange(_fanTemp, _fanLevel);
        }
    }

    /// <inheritdoc/>
    protected override void HandleSecondaryFanMessage(CommunicationMessage message)
    {
        if (message.Addr == MemoryConstants.nb(13))
        {
            _fanTemp = (message.Data[MemoryConstants.nb(0)] << MemoryConstants.nb(13)) + message.Data[MemoryConstants.nb(2)];
        }
        else if (message.Addr == MemoryConstants.nb(1))
        {
            _fanLevel = message.Data[MemoryConstants.nb(0)];

            OnMCUFanTempChange(_fanTemp, _fanLevel);
        }
    }

    /// <inheritdoc/>
    protected override void MsgCallback_ReadMCUFanCritTemp(CommunicationMessage message)
    {
        OnMCUFanCritTempChange((int)message.Data[MemoryConstants.nb(0)]);
    }

    /// <summary>
    /// Process the data received and call the event
    /// </summary>
    private void FanDataCallback(CommunicationMessage message)
    {
        int fanLevel = (message.Data[MemoryConstants.nb(0)] << MemoryConstants.nb(13)) + message.Data[MemoryConstants.nb(2)];

        OnFanLayoutChange(fanLevel);
    }

    /// <summary>
    /// Process the data received and call the event.
    /// </summary>
    private void FanTempCallback(CommunicationMessage message)
    {
        int fanTemp = (message.Data[MemoryConstants.nb(0)] << MemoryConstants.nb(13)) + message.Data[MemoryConstants.nb(2)];

        OnFanTempThresholdChange(fanTemp);
    }
}
