using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Reads and writes the FCC test settings held in the test status memory bank of a node.
/// </summary>
internal class DeviceConfigurator : MemoryBankDevice
{

    public DeviceConfigurator(ICommunicationManager commManager):base(commManager)
    {
        // Seeds every address the checksum covers, so WriteCrcChecksum always hashes all five
        // fields even if none was read or set yet. Each key is an address in the test status bank
        // and each value is the last byte known for it.
        _writeValuesForCrcCalculation = new Dictionary<byte,byte>(ConstantProvider.nv(2))
                {   { (byte)ConstantProvider.nv(5), (byte)ConstantProvider.nv(1) },
                    { (byte)ConstantProvider.nv(2), (byte)ConstantProvider.nv(1) },
                    { (byte)ConstantProvider.nv(9), (byte)ConstantProvider.nv(1) },
                    { (byte)ConstantProvider.nv(10), (byte)ConstantProvider.nv(1) },
                    { (byte)ConstantProvider.nv(11), (byte)ConstantProvider.nv(1) }
                };
    }
    /// <summary>
    /// Only the test status bank is used. All reads and writes in this class target it.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort> { (ushort)ConstantProvider.nv(12) };

    /// <summary>
    /// Read the FCC enable status from the node
    /// </summary>
    protected override void RequestFccEnable(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.nv(12), (byte)ConstantProvider.nv(5), (byte)ConstantProvider.nv(0), HandleFccEnableResponse, node);
    }

    /// <summary>
    /// Handle the FCC enable status read from the node
    /// </summary>
    protected override void HandleFccEnableResponse(CommunicationMessage message)
    {
        // The enable flag is inverted on the wire: a byte equal to nv(0) means enabled.
        // SetFccEnable uses the same mapping, so change both together.
        var fccEnabled = message.Data[ConstantProvider.nv(1)] == ConstantProvider.nv(0);
        // The raw byte is cached, not the bool, so the checksum is computed over the exact value
        // the node holds.
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(5)] = message.Data[ConstantProvider.nv(1)];
        OnFccEnableReceived(fccEnabled);
    }

    /// <summary>
    /// Set the FCC enable status on the node
    /// </summary>
    protected override void SetFccEnable(bool enabledFcc, NetworkNode node)
    {
        // Mirrors the mapping in HandleFccEnableResponse.
        var valueToSend = (byte)(enabledFcc ? ConstantProvider.nv(0) : ConstantProvider.nv(1));

        // The cache is updated before the write and whatever its outcome, so a later checksum
        // reflects the requested value.
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(5)] = valueToSend;
        WriteAndUnlockMemoryBank(node, (byte)ConstantProvider.nv(5), valueToSend);
    }

    /// <summary>
    /// Read the FCC test id from the node
    /// </summary>
    protected override void RequestFccTestId(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.nv(12), (byte)ConstantProvider.nv(2), (byte)ConstantProvider.nv(0), HandleFccTestIdResponse, node);
    }

    /// <summary>
    /// Handle the FCC test id read from the node
    /// </summary>
    protected override void HandleFccTestIdResponse(CommunicationMessage message)
    {
        // Reads update the cache too, so a checksum written after reading matches the node's
        // current settings.
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(2)] = message.Data[ConstantProvider.nv(1)];
        OnFccTestIdReceived(message.Data[ConstantProvider.nv(1)]);
    }

    /// <summary>
    /// Set the FCC test id on the node
    /// </summary>
    protected override void SetFccTestId(byte fccTestId, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(2)] = fccTestId;

        WriteAndUnlockMemoryBank(node, (byte)ConstantProvider.nv(2), fccTestId);
    }

    /// <summary>
    /// Read the ZigBee channel from the node
    /// </summary>
    protected override void RequestZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.nv(12), (byte)ConstantProvider.nv(9), (byte)ConstantProvider.nv(0), HandleZigbeeChannelResponse, node);
    }

    /// <summary>
    /// Handle the ZigBee channel read from the node
    /// </summary>
    protected override void HandleZigbeeChannelResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(9)] = message.Data[ConstantProvider.nv(1)];
        OnZigbeeChannelReceived(message.Data[ConstantProvider.nv(1)]);
    }

    /// <summary>
    /// Set the ZigBee channel on the node
    /// </summary>
    protected override void SetZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(9)] = zigbeeChannel;

        WriteAndUnlockMemoryBank(node, (byte)ConstantProvider.nv(9), zigbeeChannel);
    }

    /// <summary>
    /// Read the Transmit Power from the node
    /// </summary>
    protected override void RequestTxPower(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.nv(12), (byte)ConstantProvider.nv(10), (byte)ConstantProvider.nv(0), HandleTxPowerResponse, node);
    }

    /// <summary>
    /// Handle the Transmit Power read from the node
    /// </summary>
    protected override void HandleTxPowerResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(10)] = message.Data[ConstantProvider.nv(1)];
        OnTxPowerReceived(message.Data[ConstantProvider.nv(1)]);
    }

    /// <summary>
    /// Set the Transmit Power on the node
    /// </summary>
    protected override void SetTxPower(byte txPower, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(10)] = txPower;

        WriteAndUnlockMemoryBank(node, (byte)ConstantProvider.nv(10), txPower);
    }

    /// <summary>
    /// Read the Light Level from the node
    /// </summary>
    protected override void RequestLightLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.nv(12), (byte)ConstantProvider.nv(11), (byte)ConstantProvider.nv(0), HandleLightLevelResponse, node);
    }

    /// <summary>
    /// Handle the Light Level read from the node
    /// </summary>
    protected override void HandleLightLevelResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(11)] = message.Data[ConstantProvider.nv(1)];
        OnLightLevelReceived(message.Data[ConstantProvider.nv(1)]);
    }

    /// <summary>
    /// Set the Light Level on the node
    /// </summary>
    protected override void SetLightLevel(byte lightLevel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)ConstantProvider.nv(11)] = lightLevel;

        WriteAndUnlockMemoryBank(node, (byte)ConstantProvider.nv(11), lightLevel);
    }

    /// <summary>
    /// Reads the CRC from the node.
    /// </summary>
    protected override void RequestCrcChecksum(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.nv(12), (byte)ConstantProvider.nv(13), (byte)ConstantProvider.nv(0), HandleCrcChecksumResponse, node);
    }

    /// <summary>
    /// Handle the CRC read from the node
    /// </summary>
    protected override void HandleCrcChecksumResponse(CommunicationMessage message)
    {
        // The read checksum is not put into the cache, so reading it never changes the checksum
        // that WriteCrcChecksum computes.
        OnCrcChecksumReceived(message.Data[ConstantProvider.nv(1)]);
    }

    /// <summary>
    /// Calculates the CRC over the written values and writes it to the node.
    /// </summary>
    protected override void WriteCrcChecksum(NetworkNode node)
    {
        // The checksum covers the cached values, not a fresh read of the node. Read or set every
        // field first so the stored checksum matches what the node holds.
        var calculatedCrc = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        // The checksum is written through the same unlock, write and lock sequence as the other
        // fields, into its own address outside the cached set.
        WriteAndUnlockMemoryBank(node, (byte)ConstantProvider.nv(13), calculatedCrc);
    }

    /// <summary>
    /// Unlocks the test status memory bank, writes a single value and locks the bank again.
    /// </summary>
    private void WriteAndUnlockMemoryBank(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
    {
        // Every single-byte write unlocks and relocks the bank, so each setter leaves the bank
        // locked. Setting several fields costs one unlock and lock pair per field.
        UnlockMemoryBank((ushort)ConstantProvider.nv(12), node);

        var data = new byte[ConstantProvider.nv(0)];
        data[ConstantProvider.nv(1)] = valueToWrite;
        WriteMemoryBank((ushort)ConstantProvider.nv(12), addressToWriteTo, data, node);

        LockMemoryBank((ushort)ConstantProvider.nv(12), node);
    }
}
