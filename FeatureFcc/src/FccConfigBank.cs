/*
 * Reads and writes five one-byte settings and a checksum byte at fixed addresses in memory bank
 * 0x002E of a network node. Each read handler and each setter records the byte it received or sent
 * in _writeValuesForCrcCalculation. WriteCrc computes its checksum from those recorded bytes, so
 * it only covers values recorded before it is called. Every write goes through WriteToMemoryBank,
 * which unlocks the bank, writes one byte and locks it again.
 */
using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;
using System.Collections.Generic;
using System.Linq;
using System;

internal class FccFeatureScript : FccTestScript
{
    /// <summary>Last value read or written per address, the input of the checksum WriteCrc writes.</summary>
    private readonly Dictionary<byte, byte> _writeValuesForCrcCalculation;

    public FccFeatureScript(ICommunicationManager commManager) : base(commManager)
    {
        // One entry per setting address, each seeded with 0x01. Addresses never touched by a read
        // or write enter the checksum as 0x01. Later code only reassigns these five keys, so the
        // checksum input always has five bytes.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
        {
            { 0x05, 0x01 },
            { 0x02, 0x01 },
            { 0x09, 0x01 },
            { 0x0A, 0x01 },
            { 0x0B, 0x01 }
        };
    }

    public override List<UInt16> UsedMemoryBanks()
    {
        // The single bank that every read and write in this class targets.
        return new List<UInt16> { 0x002E };
    }

    protected override void ReadFccEnabled(NetworkNode networkNode)
    {
        // Each reader passes the setting's address and a handler. The handler takes the value from
        // index 1 of the reply's Data.
        ReadMemoryBank(0x2E, 0x05, 0x00, ProcessEnabledFccMessage, networkNode);
    }

    protected override void ProcessEnabledFccMessage(CommunicationMessage message)
    {
        // The flag is true only for a stored 0x00. That is the byte WriteFccEnabled writes when
        // enabledFcc is true.
        bool fccNotActive = message.Data[1] == 0x00;
        _writeValuesForCrcCalculation[0x05] = message.Data[1];
        AddEnabledFccRow(fccNotActive);
    }

    protected override void WriteFccEnabled(bool enabledFcc, NetworkNode networkNode)
    {
        // Mapping: true becomes 0x00 and false becomes 0x01, the inverse of the usual bool-to-byte
        // convention.
        byte enabledFccValue = enabledFcc ? (byte)0x00 : (byte)0x01;
        _writeValuesForCrcCalculation[0x05] = enabledFccValue;
        WriteToMemoryBank(networkNode, 0x05, enabledFccValue);
    }

    protected override void ReadFccTestId(NetworkNode networkNode)
    {
        ReadMemoryBank(0x2E, 0x02, 0x00, ProcessFccTestIdMessage, networkNode);
    }

    protected override void ProcessFccTestIdMessage(CommunicationMessage message)
    {
        byte fccTestId = message.Data[1];
        _writeValuesForCrcCalculation[0x02] = fccTestId;
        AddFccTestIdRow(fccTestId);
    }

    protected override void WriteFccTestId(byte fccTestId, NetworkNode networkNode)
    {
        _writeValuesForCrcCalculation[0x02] = fccTestId;
        WriteToMemoryBank(networkNode, 0x02, fccTestId);
    }

    protected override void ReadZigbeeChannel(NetworkNode networkNode)
    {
        ReadMemoryBank(0x2E, 0x09, 0x00, ProcessZigbeeChannelMessage, networkNode);
    }

    protected override void ProcessZigbeeChannelMessage(CommunicationMessage message)
    {
        byte zigbeeChannel = message.Data[1];
        _writeValuesForCrcCalculation[0x09] = zigbeeChannel;
        AddZigbeeChannelRow(zigbeeChannel);
    }

    protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode networkNode)
    {
        _writeValuesForCrcCalculation[0x09] = zigbeeChannel;
        WriteToMemoryBank(networkNode, 0x09, zigbeeChannel);
    }

    protected override void ReadTxPower(NetworkNode networkNode)
    {
        ReadMemoryBank(0x2E, 0x0A, 0x00, ProcessTxPowerMessage, networkNode);
    }

    protected override void ProcessTxPowerMessage(CommunicationMessage message)
    {
        byte txPower = message.Data[1];
        _writeValuesForCrcCalculation[0x0A] = txPower;
        AddTxPowerRow(txPower);
    }

    protected override void WriteTxPower(byte txPower, NetworkNode networkNode)
    {
        _writeValuesForCrcCalculation[0x0A] = txPower;
        WriteToMemoryBank(networkNode, 0x0A, txPower);
    }

    protected override void ReadLightLevel(NetworkNode networkNode)
    {
        ReadMemoryBank(0x2E, 0x0B, 0x00, ProcessLightLevelMessage, networkNode);
    }

    protected override void ProcessLightLevelMessage(CommunicationMessage message)
    {
        byte lightLevel = message.Data[1];
        _writeValuesForCrcCalculation[0x0B] = lightLevel;
        AddLightLevelRow(lightLevel);
    }

    protected override void WriteLightLevel(byte lightLevel, NetworkNode networkNode)
    {
        _writeValuesForCrcCalculation[0x0B] = lightLevel;
        WriteToMemoryBank(networkNode, 0x0B, lightLevel);
    }

    protected override void ReadCrc(NetworkNode networkNode)
    {
        ReadMemoryBank(0x2E, 0x0D, 0x00, ProcessCrcMessage, networkNode);
    }

    protected override void ProcessCrcMessage(CommunicationMessage message)
    {
        // The checksum read is only displayed and is not added to the checksum input. Its address,
        // 0x0D, is not one of the dictionary keys.
        AddCrcRow(message.Data[1]);
    }

    protected override void WriteCrc(NetworkNode networkNode)
    {
        // The checksum is computed over the five recorded setting bytes with an empty second
        // array. Its own address, 0x0D, is excluded.
        byte crc = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray(), Array.Empty<byte>());
        WriteToMemoryBank(networkNode, 0x0D, crc);
    }

    private void WriteToMemoryBank(NetworkNode networkNode, byte addressToWriteTo, byte valueToWrite)
    {
        // The bank is unlocked before and locked after every single-byte write, so it is left
        // locked between writes.
        UnlockMemoryBank(0x002E, networkNode);
        WriteMemoryBank(0x002E, addressToWriteTo, new byte[] { valueToWrite }, networkNode);
        LockMemoryBank(0x002E, networkNode);
    }
}
