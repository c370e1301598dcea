/*
 * Reads and writes five one-byte FCC test fields and a checksum byte in a node's vendor-data
 * memory bank. Each Read method asks for one byte at the field's address and passes the matching
 * Process method as the handler for the reply. Every Process and Write method keeps the latest
 * byte for its field in a shared cache. WriteChecksum builds the checksum from that cache, so it
 * reflects only the values most recently read or written through this instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

class FccTestConfigurator : MemoryBankAccessor
{
    #region Construction and Destruction

    public FccTestConfigurator(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // The cache holds exactly these five keys, each starting at 0x00. Later code only
        // reassigns existing keys, so the checksum always covers five bytes, and a field never
        // read or written still counts as 0x00.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
        {
            { (byte) fcc_addr.enabled, 0x00 },
            { (byte) fcc_addr.fcc_test_id, 0x00 },
            { (byte) fcc_addr.zb_channel, 0x00 },
            { (byte) fcc_addr.tx_power, 0x00 },
            { (byte) fcc_addr.light_level, 0x00 }
        };
    }

    #endregion

    #region Public methods

    public override List<UInt16> UsedMemoryBanks()
    {
        // Only the vendor-data bank is reported, since every address used here is in that bank.
        return new List<UInt16> { MemoryBanks.VendorData };
    }
    
    protected override void ReadFccEnabled(NetworkNode node)
    {
        // Asks for one byte at the enabled address; the reply goes to ProcessFccEnabledMessage.
        ReadMemoryBank(MemoryBanks.VendorData, (byte) fcc_addr.enabled, 0x01, ProcessFccEnabledMessage, node);
    }

    protected override void ProcessFccEnabledMessage(CommunicationMessage message)
    {
        // The raw byte is cached before it is turned into a flag. A stored 0x02, for example,
        // passes false to eb but keeps 0x02 in the cache, so the checksum still sees the device's
        // actual byte.
        _writeValuesForCrcCalculation[(byte)fcc_addr.enabled] = message.Data[0];
        eb(message.Data[0] == 0x01);
    }

    #endregion

    #region Protected methods

    protected override void WriteFccEnabled(bool enabledFcc, NetworkNode node)
    {
        // true is stored as 0x01 and false as 0x00, the same encoding that
        // ProcessFccEnabledMessage treats as enabled.
        byte fccEnabled = (byte)(enabledFcc ? 0x01 : 0x00);

        WriteSingleByte(node, (byte) fcc_addr.enabled, fccEnabled);
        _writeValuesForCrcCalculation[(byte)fcc_addr.enabled] = fccEnabled;
    }

    protected override void ReadFccTestId(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.VendorData, (byte) fcc_addr.fcc_test_id, 0x01, ProcessFccTestIdMessage, node);
    }

    protected override void ProcessFccTestIdMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.fcc_test_id] = message.Data[0];
        // The byte is passed on unchanged, after it has been cached for the checksum.
        eb(message.Data[0]);
    }

    protected override void WriteFccTestId(byte fccTestId, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.fcc_test_id] = fccTestId;
        WriteSingleByte(node, (byte) fcc_addr.fcc_test_id, fccTestId);
    }

    protected override void ReadZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.VendorData, (byte) fcc_addr.zb_channel, 0x01, ProcessZigbeeChannelMessage, node);
    }

    protected override void ProcessZigbeeChannelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.zb_channel] = message.Data[0];
        ec(message.Data[0]);
    }

    protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.zb_channel] = zigbeeChannel;
        WriteSingleByte(node, (byte) fcc_addr.zb_channel, zigbeeChannel);
    }

    protected override void ReadTxPower(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.VendorData, (byte) fcc_addr.tx_power, 0x01, ProcessTxPowerMessage, node);
    }

    protected override void ProcessTxPowerMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.tx_power] = message.Data[0];
        ed(message.Data[0]);
    }

    protected override void WriteTxPower(byte txPower, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.tx_power] = txPower;
        WriteSingleByte(node, (byte) fcc_addr.tx_power, txPower);
    }

    protected override void ReadLightLevel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanks.VendorData, (byte) fcc_addr.light_level, 0x01, ProcessLightLevelMessage, node);
    }

    protected override void ProcessLightLevelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.light_level] = message.Data[0];
        ee(message.Data[0]);
    }

    protected override void WriteLightLevel(byte lightLevel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)fcc_addr.light_level] = lightLevel;
        WriteSingleByte(node, (byte) fcc_addr.light_level, lightLevel);
    }

    protected override void ReadChecksum(NetworkNode node)
    {
        // The checksum is read from its own address in the same bank as the fields.
        ReadMemoryBank(MemoryBanks.VendorData, (byte) fcc_addr.write_crc_check_sum, 0x01, ProcessChecksumMessage, node);
    }

    protected override void ProcessChecksumMessage(CommunicationMessage message)
    {
        // The read checksum is not cached, so it never feeds into its own computation.
        ef(message.Data[0]);
    }

    protected override void WriteChecksum(NetworkNode node)
    {
        // Uses all five cached bytes. For example, after only WriteFccEnabled(true), the input is
        // 0x01 plus four 0x00 bytes. Call this after the field writes, or the stored checksum will
        // not match them.
        byte crcCheckSum = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        WriteSingleByte(node, (byte) fcc_addr.write_crc_check_sum, crcCheckSum);
    }      
    #endregion

    #region Private methods

    /// <summary>
    /// Each field is written as its own one-byte write to the vendor bank, always with the same
    /// unlock before the write and lock after it.
    /// </summary>
    private void WriteSingleByte(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
    {
        UnlockMemoryBank(MemoryBanks.VendorData, node);
        // The single value is wrapped in a one-element array because WriteMemoryBank takes a byte
        // array.
        WriteMemoryBank(MemoryBanks.VendorData, addressToWriteTo, new byte[] { valueToWrite }, node);
        LockMemoryBank(MemoryBanks.VendorData, node);
    }

    #endregion
}
