/*
 * Mirrors five single-byte device settings held in one memory bank and keeps a local copy of each
 * for checksum calculation. Each setting follows the same path: a Read method requests one byte,
 * its callback records that byte and passes it to the matching Set method, and the Set method
 * records the value again and writes it back to the device. WriteChecksum builds a checksum from
 * the five recorded values and writes it to its own address. Every write unlocks the bank, writes
 * one byte, then locks it again.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DeviceSettings : MemoryBankDevice
{
    public DeviceSettings(ICommunicationManager commManager) : base(commManager)
    {
        // Seeds every tracked address with 0, so a checksum written before any read or set still
        // covers all five settings. The checksum address is not tracked here, so it never feeds
        // into its own calculation.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
        {
            {FccConstants.FccEnabledAdress, 0},
            {FccConstants.FccReadyAdress, 0},
            {FccConstants.ChannelAdress, 0},
            {FccConstants.PowerAdress, 0},
            {FccConstants.LightLevelAdress, 0}
        };
    }

    /// <summary>
    /// Only the write bank is reported, because every read and write in this class targets it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            FccConstants.WriteMemoryBank
        };
    }

    protected override void PerformFccTest(NetworkNode node)
    {
        ReadMemoryBank(FccConstants.WriteMemoryBank, FccConstants.FccEnabledAdress, 1, OnFccEnabledReceived, node);
    }

    protected override void OnFccEnabledReceived(CommunicationMessage message)
    {
        // Only a byte of exactly 1 counts as enabled. For example, a read of 5 is stored briefly
        // and then replaced by 0, and 0 is written back.
        var isFccEnabled = message.Data[0] == 1;
        _writeValuesForCrcCalculation[FccConstants.FccEnabledAdress] = message.Data[0];
        // No node is passed, so the write-back uses the default null node.
        PerformFccReadyTestMonitorsNeeded(isFccEnabled);
    }

    protected override void PerformFccReadyTestMonitorsNeeded(bool enabledFcc, NetworkNode node = null)
    {
        // Normalizes the flag to 0 or 1 before it is stored and written.
        var spectrumAnalysisTestValue = (byte)(enabledFcc ? 1 : 0);
        _writeValuesForCrcCalculation[FccConstants.FccEnabledAdress] = spectrumAnalysisTestValue;
        WriteValueToMemoryBank(FccConstants.FccEnabledAdress, spectrumAnalysisTestValue, node);
    }

    protected override void ReadFccTestId(NetworkNode node)
    {
        ReadMemoryBank(FccConstants.WriteMemoryBank, FccConstants.FccReadyAdress, 1, OnFccTestIdReceived, node);
    }

    protected override void OnFccTestIdReceived(CommunicationMessage message)
    {
        // Recording before calling SetFccTestId is repeated inside that method, so the stored
        // value matches what gets written.
        _writeValuesForCrcCalculation[FccConstants.FccReadyAdress] = message.Data[0];
        SetFccTestId(message.Data[0]);
    }

    protected override void SetFccTestId(byte fccTestId, NetworkNode node = null)
    {
        _writeValuesForCrcCalculation[FccConstants.FccReadyAdress] = fccTestId;
        WriteValueToMemoryBank(FccConstants.FccReadyAdress, fccTestId, node);
    }

    protected override void ReadZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(FccConstants.WriteMemoryBank, FccConstants.ChannelAdress, 1, OnZigbeeChannelReceived, node);
    }

    protected override void OnZigbeeChannelReceived(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[FccConstants.ChannelAdress] = message.Data[0];
        SetZigbeeChannel(message.Data[0]);
    }

    protected override void SetZigbeeChannel(byte zigbeeChannel, NetworkNode node = null)
    {
        _writeValuesForCrcCalculation[FccConstants.ChannelAdress] = zigbeeChannel;
        WriteValueToMemoryBank(FccConstants.ChannelAdress, zigbeeChannel, node);
    }

    protected override void ReadTxPower(NetworkNode node)
    {
        ReadMemoryBank(FccConstants.WriteMemoryBank, FccConstants.PowerAdress, 1, OnTxPowerReceived, node);
    }

    protected override void OnTxPowerReceived(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[FccConstants.PowerAdress] = message.Data[0];
        SetPower(message.Data[0]);
    }

    protected override void SetPower(byte txPower, NetworkNode node = null)
    {
        _writeValuesForCrcCalculation[FccConstants.PowerAdress] = txPower;
        WriteValueToMemoryBank(FccConstants.PowerAdress, txPower, node);
    }

    protected override void ReadLightLevel(NetworkNode node)
    {
        ReadMemoryBank(FccConstants.WriteMemoryBank, FccConstants.LightLevelAdress, 1, OnLightLevelReceived, node);
    }

    protected override void OnLightLevelReceived(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[FccConstants.LightLevelAdress] = message.Data[0];
        SetLightLevel(message.Data[0]);
    }

    protected override void SetLightLevel(byte lightLevel, NetworkNode node = null)
    {
        _writeValuesForCrcCalculation[FccConstants.LightLevelAdress] = lightLevel;
        WriteValueToMemoryBank(FccConstants.LightLevelAdress, lightLevel, node);
    }

    protected override void ReadChecksum(NetworkNode node)
    {
        ReadMemoryBank(FccConstants.WriteMemoryBank, FccConstants.CrcAdress, 1, OnChecksumReceived, node);
    }

    protected override void OnChecksumReceived(CommunicationMessage message)
    {
        // The raw checksum byte goes to the base class for comparison. It is not added to the
        // tracked values.
        ReadCrc(message.Data[0]);
    }

    protected override void WriteChecksum(NetworkNode node)
    {
        // The checksum runs over the tracked values in the dictionary's enumeration order, so
        // changing the keys or their order changes the result.
        var crc = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        WriteValueToMemoryBank(FccConstants.CrcAdress, crc, node);
    }

    private void WriteValueToMemoryBank(byte addressToWriteTo, byte valueToWrite, NetworkNode node)
    {
        // Unlock, write and lock run as a group for each byte.
        UnlockMemoryBank(FccConstants.WriteMemoryBank, node);
        WriteMemoryBank(FccConstants.WriteMemoryBank, addressToWriteTo, new byte[1] { valueToWrite }, node);
        LockMemoryBank(FccConstants.WriteMemoryBank, node);
    }
}
