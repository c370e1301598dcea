using System;
using CommLayer;
using CommLayerInterface;
using Device;
using Feature;
using NetworkLayout;

/// <summary>
/// Handles the memory bank access for the lumen selection feature
/// </summary>
class LumenMemoryBankHandler : MemoryBankDeviceBase
{

    /// <summary>
    /// Initializes the class.
    /// </summary>
    /// <param name="commManager">The communications manager.</param>
    public LumenMemoryBankHandler(ICommunicationManager commManager) : base(commManager) { }
    /// <returns>A list of memory banks used</returns>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks()
    {
        // Every read and write in this class goes only to this bank.
        return new System.Collections.Generic.List<ushort> { MemoryBanks.SlaveRegisterBank1 };
    }

    /// <summary>
    /// Reads the lumen correction setting
    /// </summary>
    /// <param name="node">The selected node.</param>
    protected override void ReadLumenSetting(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.SlaveRegisterBank1, MultilineLaserControllerBank1Offsets.IsLumenCorrectionEnabled, 1, OnLumenFlagReceived, node);
    }

    /// <summary>
    /// Reads the two-byte lumen value
    /// </summary>
    /// <param name="node">The selected node.</param>
    protected override void ReadLumenTemperature(NetworkNode node)
    {
        // Both reads and writes of the two-byte value use this offset and big-endian byte order,
        // so the two stay consistent.
        ReadMemoryBank(MemoryBanks.SlaveRegisterBank1, MultilineLaserControllerBank1Offsets.LLDCommunicationExp, 2, LaserPowerCallback, node);
    }

    /// <summary>
    /// Reads the single-byte lumen value
    /// </summary>
    /// <param name="node">The selected node.</param>
    protected override void ReadLumenByte(NetworkNode node)
    {
        // The single-byte level is read from the same offset that WriteLumenLevel writes to.
        ReadMemoryBank(MemoryBanks.SlaveRegisterBank1, MultilineLaserControllerBank1Offsets.UserMaxCurrent, 1, TemperatureCallback, node);
    }

    /// <summary>
    /// Sets the lumen correction
    /// </summary>
    /// <param name="lumenCorrectionEnabled">True if lumen correction enabled, else false.</param>
    /// <param name="node">The selected node.</param>
    protected override void SetLumenCorrection(bool lumenCorrectionEnabled, NetworkNode node)
    {
        // The device stores the flag as one byte, 1 for enabled and 0 for disabled.
        byte value = (lumenCorrectionEnabled) ? (byte)1 : (byte)0;
        // Unlock, write and lock are issued in this order for each write; the bank is locked again
        // after every write.
        UnlockMemoryBank(MemoryBanks.SlaveRegisterBank1, node);
        WriteMemoryBank(MemoryBanks.SlaveRegisterBank1, MultilineLaserControllerBank1Offsets.IsLumenCorrectionEnabled, new byte[1] { value }, node);
        LockMemoryBank(MemoryBanks.SlaveRegisterBank1, node);
    }

    /// <summary>
    /// Writes a two-byte value in big-endian order
    /// </summary>
    /// <param name="value">The value to write.</param>
    /// <param name="node">The node.</param>
    protected override void WriteLumenValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535 rather than
        // truncating. For example 300 becomes {0x2C,0x01} on a little-endian host and is sent as
        // {0x01,0x2C}.
        byte[] array = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(array);
        }

        UnlockMemoryBank(MemoryBanks.SlaveRegisterBank1, node);
        WriteMemoryBank(MemoryBanks.SlaveRegisterBank1, MultilineLaserControllerBank1Offsets.LLDCommunicationExp, array, node);
        LockMemoryBank(MemoryBanks.SlaveRegisterBank1, node);
    }

    /// <summary>
    /// Writes the single-byte lumen level
    /// </summary>
    /// <param name="value">The level to write.</param>
    /// <param name="node">The node.</param>
    protected override void WriteLumenLevel(int value, NetworkNode node)
    {
        UnlockMemoryBank(MemoryBanks.SlaveRegisterBank1, node);
        // The cast keeps only the low byte, so 256 is written as 0 and -1 as 255.
        WriteMemoryBank(MemoryBanks.SlaveRegisterBank1, MultilineLaserControllerBank1Offsets.UserMaxCurrent, new byte[1] { (byte)value }, node);
        LockMemoryBank(MemoryBanks.SlaveRegisterBank1, node);
    }

    /// <summary>
    /// Callback for lumen correction flag messages
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void OnLumenFlagReceived(CommunicationMessage message)
    {
        byte[] laserCurrentData = new byte[1];
        laserCurrentData[0] = message.Data[0];
        // Any nonzero byte reads as true, not only 1.
        LaserCurrentStatusHandler(BitConverter.ToBoolean(laserCurrentData, 0));
    }

    /// <summary>
    /// Callback for two-byte value messages
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void LaserPowerCallback(CommunicationMessage message)
    {
        byte[] laserPowerData = new byte[2];
        laserPowerData[0] = message.Data[1];
        laserPowerData[1] = message.Data[0];
        // The device sends the high byte first; bytes are swapped by hand, which assumes a
        // little-endian host. Data 0x01,0x2C gives 0x012C = 300.
        LaserPowerStatusHandler((int)BitConverter.ToUInt16(laserPowerData, 0));
    }

    /// <summary>
    /// Callback for single-byte value messages
    /// </summary>
    /// <param name="message">The response message.</param>
    protected override void TemperatureCallback(CommunicationMessage message)
    {
        TemperatureCurrentStatusHandler((int)message.Data[0]);
    }
}
