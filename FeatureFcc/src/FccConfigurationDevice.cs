using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

/// <summary>
/// Reads and writes the FCC configuration values of the memory bank.
/// </summary>
internal class FccConfigurationDevice : MemoryBankDevice
{
    public FccConfigurationDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Caches each FCC setting by its bank address for the checksum. Every entry starts at
        // WritableValueLength, and a setting neither read nor written adds that value to the
        // checksum.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
        {
            { Constants.FccEnableSetting,       Constants.WritableValueLength },
            { Constants.FccHardwareVersion,     Constants.WritableValueLength },
            { Constants.FccZigbeeChannel,       Constants.WritableValueLength },
            { Constants.FccTxPower,             Constants.WritableValueLength },
            { Constants.FccLightLevel,          Constants.WritableValueLength }
        };
    }

    /// <inheritdoc/>
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { Constants.MemoryBankAct2Fcc };

    /// <inheritdoc />
    protected override void ReadFccEnabled(NetworkNode node)
    {
        ReadMemoryBank(Constants.MemoryBankAct2Fcc, Constants.FccEnableSetting, Constants.NoInvert, HandleFccEnabledMessage,
            node);
    }

    /// <inheritdoc />
    protected override void HandleFccEnabledMessage(CommunicationMessage message)
    {
        // Any byte other than FccEnableValue, including FccDisableValue, reports false.
        bool verify = message.Data[Constants.MessageDataOffset] == Constants.FccEnableValue;
        // The raw byte is cached even when it is neither the enable nor the disable value, so the
        // checksum matches what the bank holds.
        _writeValuesForCrcCalculation[Constants.FccEnableSetting] = message.Data[Constants.MessageDataOffset];
        OnFccEnableVerified(verify);
    }

    /// <inheritdoc />
    protected override void WriteFccEnabled(bool enabledFcc, NetworkNode node)
    {
        byte valueToVerify = enabledFcc ? Constants.FccEnableValue : Constants.FccDisableValue;
        // we will add this data to be checked for crc calculation of fcc memory bank
        _writeValuesForCrcCalculation[Constants.FccEnableSetting] = valueToVerify;
        // The cache is updated before the write is issued, so a later checksum uses the requested
        // value.
        FccDefaultValueVerified(node, Constants.FccEnableSetting, valueToVerify);
    }

    /// <inheritdoc />
    protected override void ReadFccTestId(NetworkNode node)
    {
        ReadMemoryBank(Constants.MemoryBankAct2Fcc, Constants.FccHardwareVersion, Constants.NoInvert, OnFccTestIdRead, node);
    }

    /// <inheritdoc />
    protected override void OnFccTestIdRead(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[Constants.FccHardwareVersion] = message.Data[Constants.MessageDataOffset];
        OnFccHardwareVersionVerified(message.Data[Constants.MessageDataOffset]);
    }

    /// <inheritdoc />
    protected override void WriteFccTestId(byte fccTestId, NetworkNode node)
    {
        // we will add this data to be checked for crc calculation of fcc memory bank
        _writeValuesForCrcCalculation[Constants.FccHardwareVersion] = fccTestId;
        FccDefaultValueVerified(node, Constants.FccHardwareVersion, fccTestId);
    }

    /// <inheritdoc />
    protected override void ReadZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(Constants.MemoryBankAct2Fcc, Constants.FccZigbeeChannel, Constants.NoInvert, OnZigbeeChannelRead, node);
    }

    /// <inheritdoc />
    protected override void OnZigbeeChannelRead(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[Constants.FccZigbeeChannel] = message.Data[Constants.MessageDataOffset];
        OnFccZigbeeChannelVerified(message.Data[Constants.MessageDataOffset]);
    }

    /// <inheritdoc />
    protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        // we will add this data to be checked for crc calculation of fcc memory bank
        _writeValuesForCrcCalculation[Constants.FccZigbeeChannel] = zigbeeChannel;
        FccDefaultValueVerified(node, Constants.FccZigbeeChannel, zigbeeChannel);
    }

    /// <inheritdoc />
    protected override void ReadTxPower(NetworkNode node)
    {
        ReadMemoryBank(Constants.MemoryBankAct2Fcc, Constants.FccTxPower, Constants.NoInvert, OnTxPowerRead, node);
    }

    /// <inheritdoc />
    protected override void OnTxPowerRead(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[Constants.FccTxPower] = message.Data[Constants.MessageDataOffset];
        OnFccTxPowerVerified(message.Data[Constants.MessageDataOffset]);
    }

    /// <inheritdoc />
    protected override void WriteTxPower(byte txPower, NetworkNode node)
    {
        // we will add this data to be checked for crc calculation of fcc memory bank
        _writeValuesForCrcCalculation[Constants.FccTxPower] = txPower;
        FccDefaultValueVerified(node, Constants.FccTxPower, txPower);
    }

    /// <inheritdoc />
    protected override void ReadLightLevel(NetworkNode node)
    {
        // Like the other reads, light level is passed its own OnLightLevelRead handler as the
        // callback, which caches the value.
        ReadMemoryBank(Constants.MemoryBankAct2Fcc, Constants.FccLightLevel, Constants.NoInvert, OnLightLevelRead,
            node);
    }

    /// <inheritdoc />
    protected override void OnLightLevelRead(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[Constants.FccLightLevel] = message.Data[Constants.MessageDataOffset];
        OnFccLightLevelVerified(message.Data[Constants.MessageDataOffset]);
    }
    
    /// <inheritdoc />
    protected override void WriteLightLevel(byte lightLevel, NetworkNode node)
    {
        // we will add this data to be checked for crc calculation of fcc memory bank
        _writeValuesForCrcCalculation[Constants.FccLightLevel] = lightLevel;
        FccDefaultValueVerified(node, Constants.FccLightLevel, lightLevel);
    }

    /// <inheritdoc />
    protected override void ReadChecksum(NetworkNode node)
    {
        ReadMemoryBank(Constants.MemoryBankAct2Fcc, Constants.FccChecksum, Constants.NoInvert, OnChecksumRead, node);
    }

    /// <inheritdoc />
    protected override void OnChecksumRead(CommunicationMessage message)
    {
        // The checksum byte read here is not cached and takes no part in the calculation.
        OnFccChecksumVerified(message.Data[Constants.MessageDataOffset]);
    }

    /// <inheritdoc />
    protected override void WriteChecksum(NetworkNode node)
    {
        // The checksum covers all five cached setting values, never the stored checksum byte.
        // Entries are only overwritten, never added or removed, so the five keys from the
        // constructor stay fixed. Call this after every setting has been read or written, or stale
        // values go into the sum.
        byte crcValue = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        FccDefaultValueVerified(node, Constants.FccChecksum, crcValue);
    }

    /// <summary>
    /// Write a single value to the memory bank.
    /// </summary>
    /// <param name="node">Network node.</param>
    /// <param name="addressToWriteTo">Bank memory address.</param>
    /// <param name="valueToWrite">Value to write.</param>
    private void FccDefaultValueVerified(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
    {
        // Each single-byte write runs its own unlock, write and lock sequence, leaving the bank
        // locked after every value.
        UnlockMemoryBank(Constants.MemoryBankAct2Fcc, node);
        WriteMemoryBank(Constants.MemoryBankAct2Fcc, addressToWriteTo, new byte[] { valueToWrite }, node);
        LockMemoryBank(Constants.MemoryBankAct2Fcc, node);
    }
}
