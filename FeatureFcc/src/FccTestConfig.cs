/*
 * Reads and writes five single-byte settings and one check value in a single memory bank of a
 * network node. Each read requests one register, and its handler takes the byte at the response's
 * value position. The handler stores that byte in a cache and passes it to the base class's
 * matching received callback. Each write stores the new byte in the same cache before sending it.
 * The cache therefore holds the last value seen or sent for each setting, and WriteCheckSum
 * computes the check value from it, so settings should be read or written before the check value
 * is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class FccTestConfig : MemoryBankDevice
{
    /// <summary>
    /// Seeds the cache with zero for the five settings, so any setting not yet read or written
    /// counts as 0 in the check value. The check value register itself has no entry, so it never
    /// feeds its own calculation. The enum values must cast to distinct bytes, or the collection
    /// initializer throws on a duplicate key.
    /// </summary>
    public FccTestConfig(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>
        {
            { (byte)FccFccdMemoryMap.loraModulationType, 0 },
            { (byte)FccFccdMemoryMap.fccTest, 0 },
            { (byte)FccFccdMemoryMap.xlr840FccdZigbeeChannelNumber, 0 },
            { (byte)FccFccdMemoryMap.xlr840FccdTxPowerLevel, 0 },
            { (byte)FccFccdMemoryMap.metal11WBrightnessLevel, 0 }
        };
    }

    /// <summary>
    /// Every register this class touches lives in this one bank.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)FccFccdMemoryMap.fccMemoryBankIndex
        };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, (byte)FccFccdMemoryMap.loraModulationType, (byte)CommandValues.ReadRegisterValue, HandleEnabledFlagResponse, node);
    }

    protected override void HandleEnabledFlagResponse(CommunicationMessage message)
    {
        // Only a raw byte of exactly 1 means enabled; a raw 2, for example, yields false.
        bool enabledFlag = message.Data[(byte)MemoryMapResponses.Value] == 1;
        // The raw byte is cached, not the normalized flag, so the check value uses what the device
        // actually holds.
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.loraModulationType] = message.Data[(byte)MemoryMapResponses.Value];
        EnabledFlagReceived(enabledFlag);
    }

    protected override void WriteEnabledFlag(bool enabledFcc, NetworkNode node)
    {
        // true becomes 1 and false becomes 0. It is cached before sending, so a later
        // WriteCheckSum includes it.
        byte valueToWrite = (byte)(enabledFcc ? 1 : 0);
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.loraModulationType] = valueToWrite;
        SendMessageToWrite((byte)FccFccdMemoryMap.loraModulationType, valueToWrite, node);
    }

    protected override void ReadFccTestId(NetworkNode node)
    {
        ReadMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, (byte)FccFccdMemoryMap.fccTest, (byte)CommandValues.ReadRegisterValue, HandleFccTestIdResponse, node);
    }

    protected override void HandleFccTestIdResponse(CommunicationMessage message)
    {
        // Like the other setting handlers, this caches the byte before raising the callback, so a
        // listener that writes the check value sees the fresh value.
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.fccTest] = message.Data[(byte)MemoryMapResponses.Value];
        FccTestIdReceived(message.Data[(byte)MemoryMapResponses.Value]);
    }

    protected override void WriteFccTestId(byte fccTestId, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.fccTest] = fccTestId;
        SendMessageToWrite((byte)FccFccdMemoryMap.fccTest, fccTestId, node);
    }

    protected override void ReadZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, (byte)FccFccdMemoryMap.xlr840FccdZigbeeChannelNumber, (byte)CommandValues.ReadRegisterValue, HandleZigbeeChannelResponse, node);
    }

    protected override void HandleZigbeeChannelResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.xlr840FccdZigbeeChannelNumber] = message.Data[(byte)MemoryMapResponses.Value];
        ZigbeeChannelReceived(message.Data[(byte)MemoryMapResponses.Value]);
    }

    protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.xlr840FccdZigbeeChannelNumber] = zigbeeChannel;
        SendMessageToWrite((byte)FccFccdMemoryMap.xlr840FccdZigbeeChannelNumber, zigbeeChannel, node);
    }

    protected override void ReadTxPower(NetworkNode node)
    {
        ReadMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, (byte)FccFccdMemoryMap.xlr840FccdTxPowerLevel, (byte)CommandValues.ReadRegisterValue, HandleTxPowerResponse, node);
    }

    protected override void HandleTxPowerResponse(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.xlr840FccdTxPowerLevel] = message.Data[(byte)MemoryMapResponses.Value];
        TxPowerReceived(message.Data[(byte)MemoryMapResponses.Value]);
    }

    protected override void WriteTxPower(byte txPower, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.xlr840FccdTxPowerLevel] = txPower;
        SendMessageToWrite((byte)FccFccdMemoryMap.xlr840FccdTxPowerLevel, txPower, node);
    }

    protected override void ReadLightLevel(NetworkNode node)
    {
        ReadMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, (byte)FccFccdMemoryMap.metal11WBrightnessLevel, (byte)CommandValues.ReadRegisterValue, HandleLightLevelResponse, node);
    }

    protected override void HandleLightLevelResponse(CommunicationMessage message)
    {
        // Updates the last cached setting; all five reads follow the same pattern.
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.metal11WBrightnessLevel] = message.Data[(byte)MemoryMapResponses.Value];
        LightLevelReceived(message.Data[(byte)MemoryMapResponses.Value]);
    }

    protected override void WriteLightLevel(byte lightLevel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[(byte)FccFccdMemoryMap.metal11WBrightnessLevel] = lightLevel;
        SendMessageToWrite((byte)FccFccdMemoryMap.metal11WBrightnessLevel, lightLevel, node);
    }

    protected override void ReadCheckSum(NetworkNode node)
    {
        ReadMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, (byte)FccFccdMemoryMap.checkValue, (byte)CommandValues.ReadRegisterValue, HandleCheckSumResponse, node);
    }

    protected override void HandleCheckSumResponse(CommunicationMessage message)
    {
        // The check value read back is only forwarded, not cached, so it can be compared with a
        // value computed from the cache.
        CheckSumReceived(message.Data[(byte)MemoryMapResponses.Value]);
    }

    protected override void WriteCheckSum(NetworkNode node)
    {
        // Uses the five cached setting bytes; for example, after WriteEnabledFlag(true) with the
        // other settings still at their initial 0, the input holds one 1 and four 0s.
        byte checkValue = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());
        SendMessageToWrite((byte)FccFccdMemoryMap.checkValue, checkValue, node);
    }

    /// <summary>
    /// Every single-byte write is wrapped by an unlock before it and a lock after it on the same
    /// bank, so the bank is never left unlocked after this helper returns.
    /// </summary>
    private void SendMessageToWrite(byte addressToWriteTo, byte valueToWrite, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, node);
        WriteMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, addressToWriteTo, new byte[] { valueToWrite }, node);
        LockMemoryBank((UInt16)FccFccdMemoryMap.fccMemoryBankIndex, node);
    }
}
