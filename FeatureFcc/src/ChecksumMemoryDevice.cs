/*
 * Mirrors one-byte device settings held in a single memory bank of a network node. Each setting is
 * read through the base class's read call, with a callback, and written through an unlock, write,
 * lock sequence. Every read callback and every write also records the byte in a shared
 * address-to-value map, so the map holds the latest known value of each setting. WriteCrc folds
 * the map's values into a checksum and stores it at its own address. The checksum matches the
 * device only if the settings were read or written first, since untouched entries keep their seed
 * value.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class ChecksumMemoryDevice : MemoryBankDevice {
    /// <summary>
    /// These are expression-bodied properties, so each address and constant is fetched again from
    /// Constants.ed on every access rather than stored once.
    /// </summary>
    private static UInt16 MemoryBankId => (UInt16) Constants.ed(12);
    private static Byte FccEnabledAddress => (Byte) Constants.ed(5);
    private static Byte FccTestIdAddress => (Byte) Constants.ed(2);
    private static Byte ZigbeeChannelAddress => (Byte) Constants.ed(9);
    private static Byte ZigbeeTxPowerAddress => (Byte) Constants.ed(10);
    private static Byte LightSensorLevelAddress => (Byte) Constants.ed(11);
    private static Byte CrcAddress => (Byte) Constants.ed(13);
    private static Byte ValueLength => (Byte) Constants.ed(0);
    private static Int32 PayloadIndex => Constants.ed(1);
    private static Byte EnabledValue => (Byte) Constants.ed(0);
    private static Byte DisabledValue => (Byte) Constants.ed(1);
    private static Byte InitialValue => (Byte) Constants.ed(1);

    public ChecksumMemoryDevice(ICommunicationManager commManager) : base(commManager) {
        // Seeds one entry per setting at InitialValue. The CRC address gets no entry, so the
        // stored checksum never feeds into its own calculation.
        _writeValuesForCrcCalculation = new Dictionary<byte, byte>(Constants.ed(2)) {
            {
                FccEnabledAddress, InitialValue
            },
            {
                FccTestIdAddress, InitialValue
            },
            {
                ZigbeeChannelAddress, InitialValue
            },
            {
                ZigbeeTxPowerAddress, InitialValue
            }, {
                LightSensorLevelAddress, InitialValue
            },
        };
    }
    public override List<ushort> UsedMemoryBanks() => new List<ushort> {
        MemoryBankId
    };
    protected override void ReadFccEnabled(NetworkNode node) {
        // The result arrives later through the callback, which the lambda routes to
        // OnFccEnabledRead. The read covers ValueLength bytes starting at the setting's address.
        ReadMemoryBank(MemoryBankId, FccEnabledAddress, ValueLength, dlMessage => OnFccEnabledRead(dlMessage), node);
    }
    protected override void OnFccEnabledRead(CommunicationMessage message) {
        // Only an exact match with EnabledValue counts as enabled, and any other byte is cached as
        // disabled. The raw byte itself still goes into the checksum map unchanged.
        Boolean enabledFcc = message.Data[PayloadIndex] == EnabledValue;
        _writeValuesForCrcCalculation[FccEnabledAddress] = message.Data[PayloadIndex];
        CacheFccEnableState(enabledFcc);
    }
    protected override void WriteFccEnabled(Boolean enabledFcc, NetworkNode node) {
                    var valueToWrite = (Byte) (enabledFcc ? EnabledValue : DisabledValue);

                    // The map is updated before the device write and is not rolled back here if
                    // the write fails, so a later WriteCrc uses this value either way.
                    _writeValuesForCrcCalculation[FccEnabledAddress] = valueToWrite;

                    WriteMemoryBank(node, FccEnabledAddress, valueToWrite);
    }
    protected override void ReadFccTestId(NetworkNode node) {
        ReadMemoryBank(MemoryBankId, FccTestIdAddress, ValueLength, dlMessage => OnFccTestIdRead(dlMessage), node);
    }
    protected override void OnFccTestIdRead(CommunicationMessage message) {
        _writeValuesForCrcCalculation[FccTestIdAddress] = message.Data[PayloadIndex];
        CacheFccStatus(message.Data[PayloadIndex]);
    }
    protected override void WriteFccTestId(byte fccTestId, NetworkNode node) {
        _writeValuesForCrcCalculation[FccTestIdAddress] = fccTestId;
        WriteMemoryBank(node, FccTestIdAddress, fccTestId);
    }
    protected override void ReadZigbeeChannel(NetworkNode node) {
        ReadMemoryBank(MemoryBankId, ZigbeeChannelAddress, ValueLength, dlMessage => OnZigbeeChannelRead(dlMessage), node);
    }
    protected override void OnZigbeeChannelRead(CommunicationMessage message) {
        _writeValuesForCrcCalculation[ZigbeeChannelAddress] = message.Data[PayloadIndex];
        CacheZigbeeChannel(message.Data[PayloadIndex]);
    }
    protected override void WriteZigbeeChannel(byte zigbeeChannel, NetworkNode node) {
        _writeValuesForCrcCalculation[ZigbeeChannelAddress] = zigbeeChannel;
        WriteMemoryBank(node, ZigbeeChannelAddress, zigbeeChannel);
    }
    protected override void ReadZigbeeTxPower(NetworkNode node) {
        ReadMemoryBank(MemoryBankId, ZigbeeTxPowerAddress, ValueLength, dlMessage => OnZigbeeTxPowerRead(dlMessage), node);
    }
    protected override void OnZigbeeTxPowerRead(CommunicationMessage message) {
        _writeValuesForCrcCalculation[ZigbeeTxPowerAddress] = message.Data[PayloadIndex];
        CacheZigbeeTxPower(message.Data[PayloadIndex]);
    }
    protected override void WriteZigbeeTxPower(byte txPower, NetworkNode node) {
        _writeValuesForCrcCalculation[ZigbeeTxPowerAddress] = txPower;
        WriteMemoryBank(node, ZigbeeTxPowerAddress, txPower);
    }
    protected override void ReadLightLevel(NetworkNode node) {
        ReadMemoryBank(MemoryBankId, LightSensorLevelAddress, ValueLength, dlMessage => OnLightLevelRead(dlMessage), node);
    }
    protected override void OnLightLevelRead(CommunicationMessage message) {
        _writeValuesForCrcCalculation[LightSensorLevelAddress] = message.Data[PayloadIndex];
        CacheLightSensor(message.Data[PayloadIndex]);
    }
    protected override void WriteLightLevel(byte lightLevel, NetworkNode node) {
        _writeValuesForCrcCalculation[LightSensorLevelAddress] = lightLevel;
        WriteMemoryBank(node, LightSensorLevelAddress, lightLevel);
    }

    protected override void ReadCrc(NetworkNode node) {
        ReadMemoryBank(MemoryBankId, CrcAddress, ValueLength, dlMessage => OnCrcRead(dlMessage), node);
    }
    /// <summary>
    /// Unlike the other read callbacks, this one only caches the stored checksum and leaves the map
    /// untouched.
    /// </summary>
    protected override void OnCrcRead(CommunicationMessage message) {
        CacheCrc(message.Data[PayloadIndex]);
    }
    protected override void WriteCrc(NetworkNode node) {
        // The checksum is computed over the map's values turned into an array, and the cast
        // narrows the result to a single byte before it is stored.
        Byte crc = (byte)Calculation.CalculateCheckSum(_writeValuesForCrcCalculation.Values.ToArray());

        WriteMemoryBank(node, CrcAddress, crc);
    }

    private void WriteMemoryBank(NetworkNode node,
                                 Byte     addressToWriteTo,
                                 Byte     valueToWrite)
    {
        // Each single-byte write is bracketed by an unlock and a lock on the same bank. The bank
        // is therefore relocked after every setting instead of staying open across several writes.
        UnlockMemoryBank(MemoryBankId, node);

        // The buffer is ValueLength bytes long, with the value placed at PayloadIndex and any
        // other bytes left at zero.
        var data = new Byte[ValueLength];
        data[PayloadIndex] = valueToWrite;
        // This four-argument call takes the bank id first, so it resolves to the base class
        // overload rather than recursing into this method.
        WriteMemoryBank(MemoryBankId,
                        addressToWriteTo,
                        data, node);

        LockMemoryBank(MemoryBankId, node);
    }
}
