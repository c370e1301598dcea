/*
 * Reads and writes single-byte settings (FCC enabled flag, FCC test id, Zigbee channel, TX power,
 * light level) and a checksum byte in one memory bank of a network node, through the base class's
 * memory bank calls. Each of the five setting read handlers and setters stores the byte it
 * received or is about to send in _writeValuesForCrcCalculation before raising the matching read
 * event or writing. ComputeAndWriteChecksum derives the checksum only from those cached bytes. Any
 * setting not yet read or set still contributes DefaultValue, so all five should be read or set
 * before the checksum is written. Each write unlocks the bank, writes, and locks it again.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class DeviceConfigurator : MemoryBankDevice
{
    private static readonly ushort FccMemoryBank = (ushort)ca.nv(12);
    private static readonly byte FccEnabledAddress = (byte)ca.nv(5);
    private static readonly byte FccTestIdAddress = (byte)ca.nv(2);
    private static readonly byte ZigbeeChannelAddress = (byte)ca.nv(9);
    private static readonly byte TxPowerAddress = (byte)ca.nv(10);
    private static readonly byte LightLevelAddress = (byte)ca.nv(11);
    private static readonly byte ChecksumAddress = (byte)ca.nv(13);
    private static readonly byte ValueLength = (byte)ca.nv(0);
    private static readonly int ValueIndex = ca.nv(1);
    private static readonly byte EnabledValue = (byte)ca.nv(0);
    private static readonly byte DisabledValue = (byte)ca.nv(1);
    private static readonly byte DefaultValue = (byte)ca.nv(1);

    public DeviceConfigurator(ICommunicationManager commManager) : base(commManager)
    {
        // Seeds one entry per checksummed setting, so the checksum always covers exactly these
        // five keys. Later handlers only overwrite existing keys through the indexer and never add
        // new ones. The checksum address has no entry, so the stored checksum never feeds into its
        // own calculation.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
        {
            { FccEnabledAddress, DefaultValue },
            { FccTestIdAddress, DefaultValue },
            { ZigbeeChannelAddress, DefaultValue },
            { TxPowerAddress, DefaultValue },
            { LightLevelAddress, DefaultValue }
        };
    }

    /// <summary>
    /// A single bank is reported, matching the one bank that every read and write below targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            FccMemoryBank,
        };
    }
    #region Methods to read and write memory banks

    protected override void ReadFccEnabled(NetworkNode node)
    {
        ReadMemoryBank(FccMemoryBank, FccEnabledAddress, ValueLength, HandleConfigMessage, node);
    }

    protected override void HandleConfigMessage(CommunicationMessage message)
    {
        // Only a byte equal to EnabledValue counts as enabled. Any other byte is reported as
        // false, while the raw byte is still cached for the checksum.
        bool resultSuccessful = message.Data[ValueIndex] == EnabledValue;
        _writeValuesForCrcCalculation[FccEnabledAddress] = message.Data[ValueIndex];
        OnFccEnabledRead(resultSuccessful);
    }

    protected override void SetFccEnabled(bool enabledFcc, NetworkNode node)
    {
        bool successfullyUpdated = enabledFcc;
        // The bool maps to EnabledValue or DisabledValue. The cache is updated before the write is
        // sent, so a later checksum reflects the requested value.
        byte sendValue = successfullyUpdated ? EnabledValue : DisabledValue;
        _writeValuesForCrcCalculation[FccEnabledAddress] = sendValue;
        WriteValue(node, FccEnabledAddress, sendValue);
    }

    protected override void ReadFccTestId(NetworkNode node)
    {
        ReadMemoryBank(FccMemoryBank, FccTestIdAddress, ValueLength, HandleFccTestIdMessage, node);
    }

    protected override void HandleFccTestIdMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[FccTestIdAddress] = message.Data[ValueIndex];
        OnFccTestIdRead(message.Data[ValueIndex]);
    }

    protected override void SetFccTestId(byte fccTestId, NetworkNode node)
    {
        _writeValuesForCrcCalculation[FccTestIdAddress] = fccTestId;
        WriteValue(node, FccTestIdAddress, fccTestId);
    }

    protected override void ReadZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(FccMemoryBank, ZigbeeChannelAddress, ValueLength, HandleZigbeeChannelMessage, node);
    }

    protected override void HandleZigbeeChannelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[ZigbeeChannelAddress] = message.Data[ValueIndex];
        OnZigbeeChannelRead(message.Data[ValueIndex]);
    }

    protected override void SetZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[ZigbeeChannelAddress] = zigbeeChannel;
        WriteValue(node, ZigbeeChannelAddress, zigbeeChannel);
    }

    protected override void ReadTxPower(NetworkNode node)
    {
        ReadMemoryBank(FccMemoryBank, TxPowerAddress, ValueLength, HandleTxPowerMessage, node);
    }

    protected override void HandleTxPowerMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[TxPowerAddress] = message.Data[ValueIndex];
        OnTxPowerRead(message.Data[ValueIndex]);
    }

    protected override void SetTxPower(byte txPower, NetworkNode node)
    {
        _writeValuesForCrcCalculation[TxPowerAddress] = txPower;
        WriteValue(node, TxPowerAddress, txPower);
    }

    protected override void ReadLightLevel(NetworkNode node)
    {
        ReadMemoryBank(FccMemoryBank, LightLevelAddress, ValueLength, HandleLightLevelMessage, node);
    }

    protected override void HandleLightLevelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[LightLevelAddress] = message.Data[ValueIndex];
        OnLightLevelRead(message.Data[ValueIndex]);
    }

    protected override void SetLightLevel(byte lightLevel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[LightLevelAddress] = lightLevel;
        WriteValue(node, LightLevelAddress, lightLevel);
    }

    protected override void ReadChecksum(NetworkNode node)
    {
        ReadMemoryBank(FccMemoryBank, ChecksumAddress, ValueLength, HandleChecksumMessage, node);
    }

    protected override void HandleChecksumMessage(CommunicationMessage message)
    {
        // Unlike the setting handlers, this only raises the event and leaves the checksum cache
        // unchanged.
        OnChecksumRead(message.Data[ValueIndex]);
    }

    protected override void ComputeAndWriteChecksum(NetworkNode node)
    {
        // Combines the five cached bytes in the dictionary's enumeration order. A setting never
        // read or set in this instance contributes DefaultValue here.
        byte FccChecksum = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        WriteValue(node, ChecksumAddress, FccChecksum);
    }

    /// <summary>
    /// Sends one byte as a ValueLength-byte buffer, with the value at ValueIndex and every other
    /// byte zero. ValueIndex must be below ValueLength, or the assignment throws
    /// IndexOutOfRangeException. The bank is unlocked only for this write and locked right after,
    /// so every setter performs a full unlock, write, lock cycle.
    /// </summary>
    private void WriteValue(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
    {
        UnlockMemoryBank(FccMemoryBank, node);
        byte[] data = new byte[ValueLength];
        data[ValueIndex] = valueToWrite;
        WriteMemoryBank(FccMemoryBank, addressToWriteTo, data, node);
        LockMemoryBank(FccMemoryBank, node);
    }

    #endregion
}
