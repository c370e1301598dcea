/*
 * Reads and writes individual settings bytes (the FCC test flag, test mode, Zigbee channel,
 * transmit power and light level) in a single device memory bank, and keeps a local copy of each
 * byte. Every read handler and every write records the byte it saw or sent in
 * _writeValuesForCrcCalculation before passing it on, so the cache follows the last known device
 * contents. WriteChecksum folds that cache into one checksum byte and writes it to its own
 * address, so it should run after the related reads or writes. Each write unlocks the bank, writes
 * one value and then locks it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class MemoryBankSettings : DeviceSettingsBase
{
    private static int InitialCapacity => ConstantResolver.nv(2);
    private static ushort MemoryBankGroup => (ushort)ConstantResolver.nv(12);
    private static byte FccAddress => (byte)ConstantResolver.nv(5);
    private static byte TestModeAddress => (byte)ConstantResolver.nv(2);
    private static byte ZigbeeChannelAddress => (byte)ConstantResolver.nv(9);
    private static byte TxPowerAddress => (byte)ConstantResolver.nv(10);
    private static byte LightLevelAddress => (byte)ConstantResolver.nv(11);
    private static byte ChecksumAddress => (byte)ConstantResolver.nv(13);
    private static byte DoNotLock => (byte)ConstantResolver.nv(0);
    private static byte DefaultValue => (byte)ConstantResolver.nv(1);
    private static int EnabledValue => ConstantResolver.nv(0);
    private static int DisabledValue => ConstantResolver.nv(1);
    private static int DataIndex => ConstantResolver.nv(1);
    private static int SingleValueLength => ConstantResolver.nv(0);

    public MemoryBankSettings(ICommunicationManager commManager) : base(commManager)
    {
        // Seeds one entry per settings address with DefaultValue, so a checksum written before a
        // field has been read or written uses DefaultValue for that field. ChecksumAddress is not
        // in the map, so the checksum never covers its own byte.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>(InitialCapacity)
        {
            { FccAddress, DefaultValue },
            { TestModeAddress, DefaultValue },
            { ZigbeeChannelAddress, DefaultValue },
            { TxPowerAddress, DefaultValue },
            { LightLevelAddress, DefaultValue },
        };
    }

    /// <summary>
    /// Every read and write in this class targets MemoryBankGroup, so the list always has exactly
    /// one entry.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { MemoryBankGroup };
    }

    protected override void GetFccTestId(NetworkNode node)
    {
        // The reply is delivered to the callback, which routes it to ProcessFccMessage; the other
        // Read methods follow the same pattern with their own handlers.
        ReadMemoryBank(MemoryBankGroup,
            FccAddress,
            DoNotLock,
            message => ProcessFccMessage(message),
            node);
    }

    protected override void ProcessFccMessage(CommunicationMessage message)
    {
        // Only a byte equal to EnabledValue counts as enabled, and any other byte is reported as
        // disabled. The raw byte is still cached unchanged for the checksum.
        var isEnabled = message.Data[DataIndex] == EnabledValue;
        _writeValuesForCrcCalculation[FccAddress] = message.Data[DataIndex];
        eb(isEnabled);
    }

    protected override void SetFccTestId(bool enabledFcc, NetworkNode node)
    {
        // Encodes the flag with the same two values that ProcessFccMessage compares against, so
        // the cache and the device hold the same encoding.
        var enableFccAsByte = (byte)(enabledFcc ? EnabledValue : DisabledValue);
        _writeValuesForCrcCalculation[FccAddress] =
        enableFccAsByte;
        WriteSingleMemoryBankValue(node, FccAddress, enableFccAsByte);
    }

    protected override void ReadTestModeStatus(NetworkNode node)
    {
        ReadMemoryBank(MemoryBankGroup,
            TestModeAddress,
            DoNotLock,
            message => { HandleTestModeMessage(message); },
            node);
    }

    protected override void HandleTestModeMessage(CommunicationMessage message)
    {
        // Caching before handing the byte on means a checksum computed afterwards matches what the
        // device reported.
        _writeValuesForCrcCalculation[TestModeAddress] =
            message.Data[DataIndex];
        eb(message.Data[DataIndex]);
    }

    protected override void WriteTestModeStatus(byte fccTestId, NetworkNode node)
    {
        _writeValuesForCrcCalculation[TestModeAddress] = fccTestId;
        WriteSingleMemoryBankValue(node, TestModeAddress, fccTestId);
    }

    protected override void ReadZigbeeChannel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBankGroup,
            ZigbeeChannelAddress,
            DoNotLock,
            message => { HandleZigbeeChannelMessage(message); },
            node);
    }

    protected override void HandleZigbeeChannelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[ZigbeeChannelAddress] =
            message.Data[DataIndex];
        ec(message.Data[DataIndex]);
    }

    protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[ZigbeeChannelAddress] =
            zigbeeChannel;
        WriteSingleMemoryBankValue(node, ZigbeeChannelAddress, zigbeeChannel);
    }

    protected override void ReadTxPower(NetworkNode node)
    {
        ReadMemoryBank(MemoryBankGroup,
            TxPowerAddress,
            DoNotLock,
            message => { HandleTxPowerMessage(message); },
            node);
    }

    protected override void HandleTxPowerMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[TxPowerAddress] =
            message.Data[DataIndex];
        ed(message.Data[DataIndex]);
    }

    protected override void SetTxPower(byte txPower, NetworkNode node)
    {
        _writeValuesForCrcCalculation[TxPowerAddress] = txPower;
        WriteSingleMemoryBankValue(node, TxPowerAddress, txPower);
    }

    protected override void ReadLightLevel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBankGroup,
            LightLevelAddress,
            DoNotLock,
            message => { HandleLightLevelMessage(message: message); }, node);
    }

    protected override void HandleLightLevelMessage(CommunicationMessage message)
    {
        _writeValuesForCrcCalculation[LightLevelAddress] =
        message.Data[DataIndex];
        ee(message.Data[DataIndex]);
    }

    protected override void WriteLightLevel(byte lightLevel, NetworkNode node)
    {
        _writeValuesForCrcCalculation[LightLevelAddress] =
        lightLevel;
        WriteSingleMemoryBankValue(node, LightLevelAddress, lightLevel);
    }

    protected override void ReadChecksum(NetworkNode node)
    {
        ReadMemoryBank(MemoryBankGroup,
            ChecksumAddress,
            DoNotLock,
            message => HandleChecksumMessage(message), node);
    }

    protected override void HandleChecksumMessage(CommunicationMessage message)
    {
        // Unlike the other handlers, the checksum reply is not cached, because the checksum is not
        // part of its own input.
        ef(message.Data[DataIndex]);
    }

    protected override void WriteChecksum(NetworkNode node)
    {
        // The input is the cached bytes in the dictionary's enumeration order, with an empty
        // second array. A value changed after this call is not reflected on the device until
        // WriteChecksum runs again.
        var checkSum = Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray(), Array.Empty<byte>());
        WriteSingleMemoryBankValue(node, ChecksumAddress, checkSum);
    }

    private void WriteSingleMemoryBankValue(NetworkNode node, byte addressToWriteTo, byte valueToWrite)
    {
        // Unlock, write and lock run in this order, so the bank is left locked again after every
        // single-value write.
        UnlockMemoryBank(MemoryBankGroup, node);
        // The value is placed at DataIndex, the same position the read handlers take the byte
        // from.
        var data = new byte[SingleValueLength];
        data[DataIndex] = valueToWrite;
        WriteMemoryBank(MemoryBankGroup, addressToWriteTo, data, node);
        LockMemoryBank(MemoryBankGroup, node);
    }
}
