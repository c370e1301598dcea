/*
 * Reads and writes single-byte settings in a node's factory test memory bank and keeps a local
 * copy of each for checksum use. Each read names a handler that caches the returned byte and then
 * passes it to the matching Receive method. Each Set method caches the new byte and writes it
 * through InternalSetFccTestEnabled. UpdateChecksum computes a checksum from the cached bytes and
 * writes it to 0x2F, the address RequestStoredChecksum reads.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class MemoryBankConfigurator : MemoryBankDevice
{
    public MemoryBankConfigurator(ICommunicationManager commManager): base(commManager) 
    {
        // Seeded with every address that feeds the checksum, each at 0x00, so a byte never read or
        // set enters the checksum as zero. Later assignments replace values by key, so the set
        // stays at these five.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>(0x21)
        {
            {0x20, 0x00 },
            {0x21, 0x00 },
            {0x25, 0x00 },
            {0x26, 0x00 },
            {0x27, 0x00 }
        };
    }

    /// <summary>
    /// Only the factory test bank is reported, the one bank every read and write here uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() 
    {
        return new List<ushort> { MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID };
    }

    protected override void ReadFccTestEnabled(NetworkNode node)
    {
        // This callback reports the value and caches it for the checksum through
        // HandleFccEnabledMessage.
        ReadMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, 0x20, 0x01,
            HandleFccEnabledMessage, node);
    }

    protected override void HandleFccEnabledMessage(CommunicationMessage message)
    {
        // Only 0x01 counts as enabled, so a byte such as 0x02 reports false, yet the raw byte is
        // still cached for the checksum.
        bool isEnabled = (message.Data[0] == 0x01);
        _writeValuesForCrcCalculation[0x20] = message.Data[0];
        ReceiveFccTestEnabled(isEnabled);
        return;
    }

    protected override void SetFccTestEnabled(bool enabledFcc, NetworkNode node) 
    {
        // Uses the same 0x01 that HandleFccEnabledMessage treats as enabled.
        byte valueToWrite = (byte)(enabledFcc ? 0x01 : 0x00);
        _writeValuesForCrcCalculation[0x20] = valueToWrite;
        InternalSetFccTestEnabled(node, 0x20, valueToWrite);
    }

    protected override void ReadFccTestId(NetworkNode node)
    {
        // Reports the ID and caches it through HandleFccTestIdMessage.
        ReadMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, 0x21, 0x01,
            HandleFccTestIdMessage, node);
    }

    protected override void HandleFccTestIdMessage(CommunicationMessage message)
    {
        // Unlike the enabled flag, the ID is cached and reported as the raw byte.
        _writeValuesForCrcCalculation[0x21] = message.Data[0];
        ReceiveFccTestId(message.Data[0]);
    }

    protected override void SetFccTestId(byte fccTestId, NetworkNode node) 
    {
        _writeValuesForCrcCalculation[0x21] = fccTestId;
        InternalSetFccTestEnabled(node, 0x21, fccTestId);
    }

    protected override void RequestZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, 0x25, 0x01,
            HandleZigbeeChannelMessage, node);
    }

    protected override void HandleZigbeeChannelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[0x25] = message.Data[0];
        ReceiveZigbeeChannel(message.Data[0]);
    }

    protected override void SetZigbeeChannel(byte zigbeeChannel, NetworkNode node) 
    {
        _writeValuesForCrcCalculation[0x25] = zigbeeChannel;
        InternalSetFccTestEnabled(node, 0x25, zigbeeChannel);
    }

    protected override void RequestTxPower(NetworkNode node)
    {
        ReadMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, 0x26, 0x01,
            HandleTxPowerMessage, node);
    }

    protected override void HandleTxPowerMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[0x26] = message.Data[0];
        ReceiveTxPowerLevel(message.Data[0]);
    }

    protected override void SetTxPowerLevel(byte txPower, NetworkNode node) 
    {
        _writeValuesForCrcCalculation[0x26] = txPower;
        InternalSetFccTestEnabled(node, 0x26, txPower);
    }

    protected override void RequestLightLevel(NetworkNode node)
    {
        // Like the other reads, this passes the handler, so the light level is also cached.
        ReadMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, 0x27, 0x01,
            HandleLightLevelMessage, node);
    }

    protected override void HandleLightLevelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[0x27] = message.Data[0];
        ReceiveLightLevel(message.Data[0]);
    }

    protected override void SetLightLevel(byte lightLevel, NetworkNode node) 
    {
        _writeValuesForCrcCalculation[0x27] = lightLevel;
        InternalSetFccTestEnabled(node, 0x27, lightLevel);
    }

    protected override void RequestStoredChecksum(NetworkNode node) 
    {
        ReadMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, 0x2F, 0x01,
            HandleStoredChecksumMessage, node);
    }

    protected override void HandleStoredChecksumMessage(CommunicationMessage message)
    {
        // The stored checksum is not cached, which keeps it out of its own computation.
        ReceiveFccTestMemoryBankCrc(message.Data[0]);
    }

    protected override void UpdateChecksum(NetworkNode node) 
    {
        // The checksum is computed only from cached bytes, not from a fresh read, so all five
        // fields should be read or set first. For example, if only SetFccTestId(5) ran, the input
        // is four seeded zeros plus 5.
        byte priceTag = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        InternalSetFccTestEnabled(node, 0x2F, priceTag);
    }

    private void InternalSetFccTestEnabled(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
    {
        // Each single-byte write gets its own unlock and lock, so the bank is locked again after
        // every value, including the checksum.
        UnlockMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, node);
        WriteMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, addressToWriteTo, new byte[] { valueToWrite }, node);
        LockMemoryBank(MemoryBanksConstants.FACTORY_TEST_MEMORY_BANK_PHY_ID, node);
        return;
    }
}
