/*
 * Reads and writes a network node's coded-light injector settings, each stored as one or a few
 * bytes at a fixed address inside a single memory bank. Each Read method issues a bank read and,
 * in its callback, turns the returned bytes into a value that it appends as a row of the matching
 * FeatureData table. Each Write method first records the bytes it is about to write in
 * _calculateCrc, keyed by address, and then unlocks the bank, writes and locks it again.
 * ComputeCrc later joins those recorded bytes in address order, computes an 8-bit CRC and writes
 * it to the CRC address. ResetCrcCache empties the record so a new round of writes can start.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using static Utility.FeatureSet.CodedLightInjector;
using CommLayer;

#endregion

internal class CodedLightInjectorDevice : MemoryBankClient
{
    /// <summary>
    /// Bank number and byte addresses are recomputed from ProtocolConstants.pk on every access and
    /// narrowed by the casts, so only the low bits of each result are kept.
    /// </summary>
    private static ushort MemoryBank => (ushort)ProtocolConstants.pk(15);
    private static byte EnabledAddress => (byte)ProtocolConstants.pk(10);
    private static byte UseRandomDataAddress => (byte)ProtocolConstants.pk(9);
    private static byte UseCrcAddress => (byte)ProtocolConstants.pk(6);
    private static byte SymbolRateAddress => (byte)ProtocolConstants.pk(11);
    private static byte ModulationDepthAddress => (byte)ProtocolConstants.pk(19);
    private static byte AbsRelAddress => (byte)ProtocolConstants.pk(16);
    private static byte DataLengthAddress => (byte)ProtocolConstants.pk(17);
    private static byte CodedLightDataAddress => (byte)ProtocolConstants.pk(18);
    /// <summary>
    /// A byte count rather than an address: how many bytes ReadCodedLightData requests from
    /// CodedLightDataAddress.
    /// </summary>
    private static byte CodedLightDataLength => (byte)ProtocolConstants.pk(3);
    private static byte CrcAddress => (byte)ProtocolConstants.pk(20);
    private static byte CrcPreloadValueAddress => (byte)ProtocolConstants.pk(3);
    private static byte ImiAddress => (byte)ProtocolConstants.pk(7);
    private static byte IpiAddress => (byte)ProtocolConstants.pk(8);

    public CodedLightInjectorDevice(ICommunicationManager commManager)
        : base(commManager)
    {
        // The CRC cache starts empty, so ComputeCrc covers only bytes written through this
        // instance since construction or the last ResetCrcCache.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Only one bank is reported, because every read and write here targets MemoryBank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            MemoryBank
        };
    }

    protected override void ReadEnabledFlag(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, EnabledAddress, 0x01,
            message =>
            {
                // Any non-zero byte reads as true, so both 0x01 and 0xFF give true.
                var data = message.Data[0] > 0x00;
                FeatureData[Enabled].Rows.Add(data);
            }, node);
    }

    protected override void WriteEnabledFlag(bool enabled, NetworkNode node)
    {
        var state = (byte)(enabled ? 0x01 : 0x00);
        // Dictionary.Add throws on a key that is already present. A second write to the same
        // address before ResetCrcCache therefore fails here, before the bank is unlocked or
        // written.
        _calculateCrc.Add(EnabledAddress, new List<byte> { state });
        // The bank stays unlocked only for this single write and is locked again straight after
        // it.
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            EnabledAddress,
            new byte[0x01] { state }, node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, UseRandomDataAddress, 0x01,
            message =>
            {
                var data = message.Data[0] > 0x00;
                FeatureData[UseRandomData].Rows.Add(data);
            }, node);
    }

    protected override void WriteUseRandomDataFlag(bool enabled, NetworkNode node)
    {
        var state = (byte)(enabled ? 0x01 : 0x00);
        _calculateCrc.Add(UseRandomDataAddress, new List<byte> { state });
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            UseRandomDataAddress,
            new byte[0x01] { state }, node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadUseCrc(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, UseCrcAddress, 0x01,
            message =>
            {
                var data = message.Data[0] > 0x00;
                FeatureData[UseCrc].Rows.Add(data);
            }, node);
    }

    protected override void WriteIpiFlag(bool enabled, NetworkNode node)
    {
        var state = (byte)(enabled ? 0x01 : 0x00);
        // Despite the method name, the flag goes to UseCrcAddress and becomes part of the CRC
        // input under that key.
        _calculateCrc.Add(UseCrcAddress, new List<byte> { state });
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            UseCrcAddress, new byte[0x01] { state },
            node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadSymbolRate(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, SymbolRateAddress, 0x02, message =>
            {
                // The two bytes are joined big-endian, with the first byte high. For example, Data
                // {0x12, 0x34} gives 0x1234.
                var data = (ushort)(message.Data[1] | (message.Data[0] << 8));
                FeatureData[SymbolRate].Rows.Add(data);
            }, node);
    }

    protected override void WriteUseCrc(byte[] data, NetworkNode node)
    {
        // The caller's array is reversed in place, and the cache and the bank both get the
        // reversed order. Passing {0x34, 0x12} stores {0x12, 0x34}, which ReadSymbolRate then
        // reads back as 0x1234.
        Array.Reverse(data);
        _calculateCrc.Add(SymbolRateAddress, new List<byte>(data));
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            SymbolRateAddress,
            data, node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, ModulationDepthAddress, 0x01,
            message =>
            {
                var data = message.Data[0];
                FeatureData[ModulationDepth].Rows.Add(data);
            }, node);
    }

    protected override void WriteDataLength(byte modulationDepth, NetworkNode node)
    {
        // The value goes to ModulationDepthAddress, the address that ReadModulationDepth reads.
        _calculateCrc.Add(ModulationDepthAddress, new List<byte> { modulationDepth });
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            ModulationDepthAddress,
            new[] { modulationDepth }, node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadAbsRel(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, AbsRelAddress, 0x01, message =>
            {
                var data = message.Data[0];
                FeatureData[AbsRel].Rows.Add(data);
            }, node);
    }

    protected override void WriteCodedLightData(byte absRel, NetworkNode node)
    {
        // This byte overload writes the AbsRel address. The byte[] overload writes the coded-light
        // data.
        _calculateCrc.Add(AbsRelAddress, new List<byte> { absRel });
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            AbsRelAddress, new[] { absRel },
            node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, DataLengthAddress, 0x01, message =>
            {
                var data = message.Data[0];
                FeatureData[DataLength].Rows.Add(data);
            }, node);
    }

    protected override void WriteDataLengthValue(byte dataLength, NetworkNode node)
    {
        _calculateCrc.Add(DataLengthAddress, new List<byte> { dataLength });
        UnlockMemoryBank(MemoryBank,
            node);
        WriteMemoryBank(MemoryBank,
            DataLengthAddress,
            new[] { dataLength }, node);
        LockMemoryBank(MemoryBank,
            node);
    }

    protected override void ReadCodedLightData(NetworkNode node)
    {
        // The raw bytes are kept as a hex string instead of a number, so any length that
        // CodedLightDataLength allows fits in one row.
        ReadMemoryBank(MemoryBank, CodedLightDataAddress, CodedLightDataLength, message =>
            {
                var data = Conversion.ParseByteArrayToHexString(message.Data);
                FeatureData[CodedLightData].Rows.Add(data);
            }, node);
    }

    protected override void WriteCodedLightData(byte[] data, NetworkNode node)
    {
        // The whole array is cached under one key, so its bytes enter the CRC as one contiguous
        // run, in the order given.
        _calculateCrc.Add(CodedLightDataAddress, new List<byte>(data));
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, CodedLightDataAddress, data, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void ReadCrc(NetworkNode node)
    {
        // Reads the single byte that ComputeCrc writes.
        ReadMemoryBank(MemoryBank, CrcAddress, 0x01, message =>
            {
                var data = message.Data[0];
                FeatureData[Crc].Rows.Add(data);
            }, node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, CrcPreloadValueAddress, 0x01, message =>
            {
                var data = message.Data[0];
                FeatureData[CrcPreloadValue].Rows.Add(data);
            }, node);
    }

    protected override void WriteSymbolRate(byte data, NetworkNode node)
    {
        // This writes the CRC preload address and caches the byte like any other setting, so the
        // byte is also part of the CRC input.
        _calculateCrc.Add(CrcPreloadValueAddress, new List<byte> { data });
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, CrcPreloadValueAddress, new byte[0x01] { data }, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, ImiAddress, 0x01, message =>
            {
                var data = message.Data[0];
                FeatureData[Imi].Rows.Add(data);
            }, node);
    }

    protected override void WriteImi(byte data, NetworkNode node)
    {
        var state = data;
        _calculateCrc.Add(ImiAddress,
            new List<byte> { state });
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, ImiAddress, new byte[0x01] { state }, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, IpiAddress, 0x01, message =>
            {
                var data = message.Data[0];
                FeatureData[Ipi].Rows.Add(data);
            }, node);
    }

    protected override void WriteIpi(byte data, NetworkNode node)
    {
        var state = data;
        _calculateCrc.Add(IpiAddress,
            new List<byte> { state });
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, IpiAddress, new byte[0x01] { state }, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void ResetCrcCache()
    {
        // A new dictionary replaces the old one, so addresses that were already written can be
        // added again. ComputeCrc right after a reset works on an empty byte sequence.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void ComputeCrc(NetworkNode node)
    {
        var state = new List<byte>();
        // Entries are joined in ascending address order, whatever order the writes happened in.
        // For example, keys 4 → {0xAA} and 2 → {0x01, 0x02} produce {0x01, 0x02, 0xAA}.
        _calculateCrc.OrderBy(x => x.Key).ToList().ForEach(x => state.AddRange(x.Value.ToArray()));
        // The CRC is one byte, written to CrcAddress through the same unlock/write/lock sequence.
        // It is not added to the cache, so it never feeds its own calculation.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(state.ToArray());
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, CrcAddress, new byte[0x01] { crc }, node);
        LockMemoryBank(MemoryBank, node);
    }
}
