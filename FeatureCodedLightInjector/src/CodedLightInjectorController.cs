/*
 * Reads and writes the coded light injector settings of a network node, all held in one memory
 * bank, and records each written value so a checksum over them can be written back. Each Request
 * method reads one address and passes a Parse callback that adds the returned value as a row to
 * the matching FeatureData table. Each Apply method first records its bytes in _calculateCrc under
 * the target address, then unlocks the bank, writes and relocks it. SendCrcChecksum builds a CRC
 * byte from the recorded bytes, ordered by address, and writes it to the Crc address.
 * ResetCrcPayloads clears the record for the next round.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using FeatureBase;
using NetworkLayout;
using Utility;

/// <summary>
/// Methods pair by override name, but the address each one touches is set by its MemoryMap
/// constant. For example, ApplyCodedLightData writes the AbsRel address and ApplyUseCrc writes
/// SymbolRate, so follow the constant when matching a write to its read.
/// </summary>
internal class CodedLightInjectorController : FBase
{
    public CodedLightInjectorController(ICommunicationManager commManager) : base(commManager)
    {
        // Keyed by register address so that SendCrcChecksum can sort the recorded bytes by
        // address.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // A single bank, matching the BankIndex that every read and write below uses.
        return new List<ushort> { (ushort)MemoryMap.CodedLightInjector.BankIndex };
    }

    protected override void ApplyUseRandomData(bool enabled, NetworkNode node)
    {
        // true becomes 1 and false becomes 0. The boolean Parse methods decode this as nonzero
        // means true.
        var value = enabled ? (byte)1 : (byte)0;

        // Recording comes before the write. Dictionary.Add throws ArgumentException if this
        // address was already recorded since the last ResetCrcPayloads, so a second apply of the
        // same register in one round throws before anything is sent to the node.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.UseRandomData, new List<byte>() { value });
        // Each Apply wraps its single write in its own unlock and lock, rather than unlocking once
        // for several writes.
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.UseRandomData, 
            new byte[] { value }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestEnabled(NetworkNode node)
    {
        // The last-but-one argument is the callback for the reply. ParseEnabled turns its first
        // byte into a bool row.
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Enabled, 
            (byte)AddressLength.UshortM1, ParseEnabled, node);
    }

    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        var value = enabled ? (byte)1 : (byte)0;

        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.Enabled, new List<byte>() { value });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Enabled, new byte[] { value }, 
            node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestAbsRel(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.AbsRel, 
            (byte)AddressLength.UshortM1, ParseAbsRel, node);
    }

    protected override void ApplyCodedLightData(byte data, NetworkNode node)
    {
        // The byte is recorded and written at the AbsRel address, which is the one RequestAbsRel
        // reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.AbsRel, new List<byte>() { data });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.AbsRel, new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.DataLength, 
            (byte)AddressLength.UshortM1, ParseDataLength, node);
    }

    protected override void ApplyCrc(byte data, NetworkNode node)
    {
        // Recorded and written at DataLength, which RequestDataLength reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.DataLength, new List<byte>() { data });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.DataLength, 
            new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestCodedLightData(NetworkNode node)
    {
        // Read with UshortM3, unlike the single-byte registers, because ParseCodedLightData keeps
        // the whole reply.
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.CodedLightData, 
            (byte)AddressLength.UshortM3, ParseCodedLightData, node);
    }

    protected override void ApplyCrcPreloadValue(byte[] data, NetworkNode node)
    {
        // new List<byte>(data) copies the array into one record entry. Its bytes therefore enter
        // the CRC payload together, at this address's place in the sort order.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.CodedLightData, new List<byte>(data));
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.CodedLightData, 
            data, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestUseCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.UseCrc, 
            (byte)AddressLength.UshortM1, ParseUseCrc, node);
    }

    protected override void ApplyIpi(bool enabled, NetworkNode node)
    {
        var value = enabled ? (byte)1 : (byte)0;

        // Stores a 0 or 1 at the UseCrc address, which RequestUseCrc reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.UseCrc, new List<byte>() { value });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.UseCrc, 
            new byte[] { value }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.CrcPreloadValue, 
            (byte)AddressLength.UshortM1, ParseCrcPreloadValue, node);
    }

    protected override void ApplySymbolRate(byte data, NetworkNode node)
    {
        // Recorded and written at CrcPreloadValue, which RequestCrcPreloadValue reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.CrcPreloadValue, new List<byte>() { data });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.CrcPreloadValue, 
            new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestImi(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Imi, 
            (byte)AddressLength.UshortM1, ParseImi, node);
    }

    protected override void ApplyModulationDepth(byte data, NetworkNode node)
    {
        // Recorded and written at the Imi address, which RequestImi reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.Imi, new List<byte>() { data });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Imi, new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestIpi(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Ipi, 
            (byte)AddressLength.UshortM1, ParseIpi, node);
    }

    protected override void ApplyAbsRel(byte data, NetworkNode node)
    {
        // Recorded and written at the Ipi address, which RequestIpi reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.Ipi, new List<byte>() { data });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Ipi, new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.UseRandomData, 
            (byte)AddressLength.UshortM1, ParseUseRandomData, node);
    }

    protected override void RequestSymbolRate(NetworkNode node)
    {
        // Read with UshortM2, and ParseSymbolRate combines two reply bytes.
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.SymbolRate, 
            (byte)AddressLength.UshortM2, ParseSymbolRate, node);
    }

    protected override void ApplyUseCrc(byte[] data, NetworkNode node)
    {
        // Array.Reverse changes the caller's array in place, and both the record and the write use
        // the reversed order. For example, {0x2C, 0x01} becomes {0x01, 0x2C}, which
        // ParseSymbolRate later reads as 0x012C = 300.
        Array.Reverse(data);
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.SymbolRate, new List<byte>(data));
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.SymbolRate, 
            data, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.ModulationDepth, 
            (byte)AddressLength.UshortM1, ParseModulationDepth, node);
    }

    protected override void ApplyDataLength(byte data, NetworkNode node)
    {
        // Recorded and written at ModulationDepth, which RequestModulationDepth reads back.
        _calculateCrc.Add((byte)MemoryMap.CodedLightInjector.ModulationDepth, new List<byte>() { data });
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.ModulationDepth, 
            new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    protected override void RequestCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Crc, 
            (byte)AddressLength.UshortM1, ParseCrc, node);
    }

    /// <summary>
    /// Swapping in a new empty dictionary lets the next round's Apply calls add the same addresses
    /// again without a duplicate-key exception.
    /// </summary>
    protected override void ResetCrcPayloads()
    {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// The checksum covers only the bytes recorded by Apply calls since the last reset. Registers
    /// that were not applied in this round are not included.
    /// </summary>
    protected override void SendCrcChecksum(NetworkNode node)
    {
        var payload = new List<byte>();
        // Sorting by key fixes the payload order by address, whatever order the Apply calls ran
        // in. For example, the records {0x05: [7], 0x02: [0x01, 0x2C]} give the payload [0x01,
        // 0x2C, 7].
        foreach (var entry in _calculateCrc.OrderBy(x => x.Key))
        {
            payload.AddRange(entry.Value.ToArray());
        }

        // If nothing was recorded, the payload is empty and the CRC helper receives a zero-length
        // array.
        byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(payload.ToArray());
        UnlockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
        // The CRC byte is written to the node but not added to _calculateCrc, so it never becomes
        // part of its own payload.
        WriteMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, (byte)MemoryMap.CodedLightInjector.Crc, new byte[] { crc }, 
            node);
        LockMemoryBank((ushort)MemoryMap.CodedLightInjector.BankIndex, node);
    }

    private void ParseEnabled(CommunicationMessage message)
    {
        // Any nonzero first byte becomes true. The Parse methods index Data[0], so a reply with no
        // data throws instead of adding a row.
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(new object[] { message.Data[0] > 0 });
    }

    private void ParseAbsRel(CommunicationMessage message)
    {
        // Only the first reply byte is kept, as a raw byte value.
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(new object[] { message.Data[0] });
    }

    private void ParseSymbolRate(CommunicationMessage message)
    {
        // The first reply byte is the high byte, so {0x01, 0x2C} gives 0x012C = 300.
        ushort value = (ushort)(message.Data[1] | (message.Data[0] << 8));
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(new object[] { value });
    }

    private void ParseModulationDepth(CommunicationMessage message)
    {
        // The first reply byte is stored unchanged.
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(new object[] { message.Data[0] });
    }

    private void ParseUseRandomData(CommunicationMessage message)
    {
        // Any nonzero first byte becomes true.
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(new object[] { message.Data[0] > 0 });
    }

    private void ParseCodedLightData(CommunicationMessage message)
    {
        // The whole reply, not just its first byte, is stored as a hex string.
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(new object[] { Conversion.ParseByteArrayToHexString(message.Data) });
    }

    private void ParseUseCrc(CommunicationMessage message)
    {
        // Any nonzero first byte becomes true.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(new object[] { message.Data[0] > 0 });
    }

    private void ParseCrcPreloadValue(CommunicationMessage message)
    {
        // Only the first reply byte is kept.
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(new object[] { message.Data[0] });
    }

    private void ParseCrc(CommunicationMessage message)
    {
        // Stores the CRC byte read back from the node, which can be compared with the one
        // SendCrcChecksum wrote.
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(new object[] { message.Data[0] });
    }

    private void ParseImi(CommunicationMessage message)
    {
        // Only the first reply byte is kept.
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(new object[] { message.Data[0] });
    }

    private void ParseIpi(CommunicationMessage message)
    {
        // Only the first reply byte is kept.
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(new object[] { message.Data[0] });
    }

    private void ParseDataLength(CommunicationMessage message)
    {
        // Only the first reply byte is kept.
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(new object[] { message.Data[0] });
    }
}
