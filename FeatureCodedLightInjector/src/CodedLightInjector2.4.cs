/*
 * Reads and writes coded-light injector settings kept in a single memory bank of a network node,
 * and keeps a cache of every byte it writes so a checksum can be computed over them. Each setter
 * records its bank offset and bytes in _calculateCrc, then unlocks the bank, writes and locks it
 * again. Each reader requests a fixed number of bytes at an offset and hands a parser callback
 * that decodes the reply and appends it as a row to the matching FeatureData table. ComputeCrc
 * joins the cached bytes in offset order and writes the checksum to its own offset, while
 * ResetCalculatedCrc empties the cache between rounds.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class CodedLightInjector2 : CodedLightInjectorBase
{
    /// <summary>
    /// Starts with an empty write cache whose keys are bank offsets and whose values are the bytes
    /// written at each offset.
    /// </summary>
    public CodedLightInjector2(ICommunicationManager commManager) : base(commManager) {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Reports the one bank this class touches; every read and write below goes to the bank from
    /// pk(15).
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)ProtocolConstants.pk(15) };
    }

    /// <summary>
    /// Booleans go out as one byte, 1 for true and 0 for false. The offset is cached before any bus
    /// traffic, and Dictionary.Add throws on an offset already cached, so each setter may run once
    /// per ResetCalculatedCrc; when it throws, nothing is written.
    /// </summary>
    protected override void ApplyUseRandomData(bool enabled, NetworkNode node) {
        byte data = (byte)(enabled ? 1 : 0);
        _calculateCrc.Add((byte)ProtocolConstants.pk(9), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(9), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// The reply reaches ProcessEnabled as a callback, which looks only at its first byte.
    /// </summary>
    protected override void ReadEnabled(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(10), 1, ProcessEnabled, node);
    }

    protected override void ApplyEnabled(bool enabled, NetworkNode node) {
        byte data = (byte)(enabled ? 1 : 0);
        _calculateCrc.Add((byte)ProtocolConstants.pk(10), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(10), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadAbsRel(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(16), 1, ProcessAbsRel, node);
    }

    /// <summary>
    /// Single-byte setters pass the value through unchanged with no range check, so any byte from 0
    /// to 255 is cached and written as given.
    /// </summary>
    protected override void ApplyCodedLightData(byte data, NetworkNode node) {
        _calculateCrc.Add((byte)ProtocolConstants.pk(16), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(16), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadDataLength(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(17), 1, ProcessDataLength, node);
    }

    protected override void ApplyCrc(byte data, NetworkNode node) {
        _calculateCrc.Add((byte)ProtocolConstants.pk(17), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(17), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadCodedLightData(NetworkNode node) {
        // Unlike the other readers, this one asks for pk(3) bytes rather than one, and
        // ProcessCodedLightData turns the whole reply into text.
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(18), (byte)ProtocolConstants.pk(3), ProcessCodedLightData, node);
    }

    protected override void ApplyCrcPreloadValue(byte[] data, NetworkNode node) {
        // new List<byte>(data) copies the array, so the cache holds its own bytes; the array's
        // length decides how many bytes this offset adds to the CRC input.
        _calculateCrc.Add((byte)ProtocolConstants.pk(18), new List<byte>(data));
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(18), data, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadUseCrc(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(6), 1, ProcessUseCrc, node);
    }

    protected override void ApplyIpi(bool enabled, NetworkNode node) {
        byte data = (byte)(enabled ? 1 : 0);
        _calculateCrc.Add((byte)ProtocolConstants.pk(6), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(6), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(3), 1, ProcessCrcPreloadValue, node);
    }

    protected override void ApplySymbolRate(byte data, NetworkNode node) {
        _calculateCrc.Add((byte)ProtocolConstants.pk(3), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(3), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadImi(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(7), 1, ProcessImi, node);
    }

    protected override void ApplyModulationDepth(byte data, NetworkNode node) {
        _calculateCrc.Add((byte)ProtocolConstants.pk(7), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(7), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadIpi(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(8), 1, ProcessIpi, node);
    }

    protected override void ApplyAbsRel(byte data, NetworkNode node) {
        _calculateCrc.Add((byte)ProtocolConstants.pk(8), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(8), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadUseRandomData(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(9), 1, ProcessUseRandomData, node);
    }

    protected override void ReadSymbolRate(NetworkNode node) {
        // Two bytes are read here; ProcessSymbolRate joins them with the first byte as the high
        // part.
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(11), 2, ProcessSymbolRate, node);
    }

    protected override void ApplyReversedPayload(byte[] data, NetworkNode node) {
        // Array.Reverse works in place, so the caller's array is reversed too, and that reversed
        // order is both cached and written. Example: [0x01, 0x02] is cached and sent as [0x02,
        // 0x01].
        Array.Reverse(data);
        _calculateCrc.Add((byte)ProtocolConstants.pk(11), new List<byte>(data));
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(11), data, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadModulationDepth(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(19), 1, ProcessModulationDepth, node);
    }

    protected override void ApplyDataLength(byte data, NetworkNode node) {
        _calculateCrc.Add((byte)ProtocolConstants.pk(19), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(19), new byte[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    protected override void ReadCrc(NetworkNode node) {
        ReadMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(20), 1, ProcessCrc, node);
    }

    /// <summary>
    /// Replaces the dictionary with a new one, dropping every cached offset so each setter may run
    /// again and the next ComputeCrc covers only later writes.
    /// </summary>
    protected override void ResetCalculatedCrc() {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void ComputeCrc(NetworkNode node) {
        var sortedCrcDictionary = new List<byte>();
        // Sorting on the offset key makes the CRC input independent of the order the setters ran:
        // entries cached at offsets 7 and then 3 yield the offset-3 bytes first.
        var orderedDictionary = _calculateCrc.OrderBy(pair => pair.Key);
        foreach (var pair in orderedDictionary) {
            // Multi-byte values keep their cached inner order, so a reversed payload enters the
            // CRC reversed.
            sortedCrcDictionary.AddRange(pair.Value.ToArray());
        }
        // The whole joined buffer goes through the 8-bit polynomial CRC with inverted output, and
        // only the single resulting byte is kept.
        var computedCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(sortedCrcDictionary.ToArray());
        // The cache is not cleared here, so a second ComputeCrc with no reset between runs over
        // the same bytes.
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(20), new byte[] { computedCrc }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    #region parsing get commands
    /// <summary>
    /// Any nonzero first byte reads as true, so 0x01 and 0x02 both give true and only 0 gives
    /// false.
    /// </summary>
    private void ProcessUseCrc(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseCrc].Rows.Add(message.Data[0] > 0);
    }

    private void ProcessCrcPreloadValue(CommunicationMessage message) {
        // The raw byte is stored as a number, with no conversion.
        FeatureData[Utility.FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(message.Data[0]);
    }

    private void ProcessImi(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Imi].Rows.Add(message.Data[0]);
    }

    private void ProcessIpi(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Ipi].Rows.Add(message.Data[0]);
    }

    private void ProcessUseRandomData(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(message.Data[0] > 0);
    }

    private void ProcessEnabled(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Enabled].Rows.Add(message.Data[0] > 0);
    }

    private void ProcessSymbolRate(CommunicationMessage message) {
        // Data[0] is shifted left by pk(9) bits and ORed with Data[1], making the first byte the
        // high part; the ushort cast keeps only the low 16 bits.
        var symbolRate = (ushort)(message.Data[1] | message.Data[0] << ProtocolConstants.pk(9));
        FeatureData[Utility.FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(symbolRate);
    }

    private void ProcessModulationDepth(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(message.Data[0]);
    }

    private void ProcessAbsRel(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.AbsRel].Rows.Add(message.Data[0]);
    }

    private void ProcessDataLength(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.DataLength].Rows.Add(message.Data[0]);
    }

    /// <summary>
    /// Unlike the other parsers this one uses the whole Data array, whatever its length, and stores
    /// the hex text from Conversion.ParseByteArrayToHexString.
    /// </summary>
    private void ProcessCodedLightData(CommunicationMessage message) {
        FeatureData[Utility.FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(
            Conversion.ParseByteArrayToHexString(message.Data));
    }

    private void ProcessCrc(CommunicationMessage message) {
        // Stores the CRC byte read back as a raw number; nothing here compares it with the value
        // ComputeCrc wrote.
        FeatureData[Utility.FeatureSet.CodedLightInjector.Crc].Rows.Add(message.Data[0]);
    }
    #endregion
}
