/*
 * Reads and writes coded light injector settings in a single memory bank of a network node. Each
 * Read method requests bytes at one offset, and a matching m_FeatureData callback turns the reply
 * into a row of FeatureData. Each write method first records its value in _calculateCrc under its
 * offset, then sends it inside an unlock, write, lock sequence. WriteCrcBank joins all recorded
 * values in ascending offset order, computes an 8-bit CRC over them and writes it to its own
 * offset. A write cycle must call ResetCrcTable, then the writes with each offset at most once,
 * then WriteCrcBank.
 */
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;

internal class CodedLightInjector2 : MemoryBankDeviceBase
{
    /// <summary>
    /// Starts with an empty table, so the first write cycle after construction can record values
    /// without calling ResetCrcTable first.
    /// </summary>
    public CodedLightInjector2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Lists only one bank, and every read and write in this class uses that same bank index.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryAddressMap.Get(15) };
    }

    protected override void ApplyUseRandomData(bool enabled, NetworkNode node)
    {
        // Stores true as 1 and false as 0, the form m_FeatureDataUseRandom reads back as a bool.
        var value = enabled ? (byte)1 : (byte)0;

        // The value goes into the table before the write. Dictionary.Add throws ArgumentException
        // if this offset is already in the table since the last ResetCrcTable, so the second
        // setting of one field in a cycle fails before anything is sent.
        _calculateCrc.Add((byte)MemoryAddressMap.Get(9), new List<byte> { value });
        // Every single write is placed between an unlock and a lock, so the bank is locked again
        // after each call.
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(9), new byte[] { value }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads the one byte that ApplyEnabled writes, and m_FeatureData turns it into a bool.
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(10), 1, (message) => m_FeatureData(message), node);
    }

    protected override void ApplyEnabled(bool enabled, NetworkNode node)
    {
        var value = enabled ? (byte)1 : (byte)0;

        _calculateCrc.Add((byte)MemoryAddressMap.Get(10), new List<byte> { value });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(10), new byte[] { value }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadAbsRel(NetworkNode node)
    {
        // Reads the offset that ProcessCodedLightData writes. Reads and writes pair up by offset,
        // not by method name, so any change to one must keep the offsets matched.
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(16), 1, (message) => m_FeatureDataAbsRel(message), node);
    }

    /// <summary>
    /// Writes the byte at the offset ReadAbsRel reads.
    /// </summary>
    protected override void ProcessCodedLightData(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)MemoryAddressMap.Get(16), new List<byte> { data });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(16), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(17), 1, (message) => m_FeatureDataDataLength(message), node);
    }

    /// <summary>
    /// Writes the byte at the offset ReadDataLength reads.
    /// </summary>
    protected override void ProcessCrc(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)MemoryAddressMap.Get(17), new List<byte> { data });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(17), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadCodedLightData(NetworkNode node)
    {
        // The read length comes from map entry 3 and is not a fixed 1. m_FeatureDataCodedLightData
        // keeps the whole reply.
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(18), (byte)MemoryAddressMap.Get(3), (message) => m_FeatureDataCodedLightData(message), node);
    }

    protected override void ProcessCrcPreloadValue(byte[] data, NetworkNode node)
    {
        // new List<byte>(data) copies the array, so later changes to data do not change what goes
        // into the CRC. The number of bytes written is data.Length.
        _calculateCrc.Add((byte)MemoryAddressMap.Get(18), new List<byte>(data));
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(18), data, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadUseCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(6), 1, (message) => m_FeatureDataUseCrc(message), node);
    }

    protected override void ApplyIpi(bool enabled, NetworkNode node)
    {
        var value = enabled ? (byte)1 : (byte)0;

        _calculateCrc.Add((byte)MemoryAddressMap.Get(6), new List<byte> { value });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(6), new byte[] { value }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        // Reads the byte that ProcessSymbolRate writes.
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(3), 1, (message) => m_FeatureDataCrcPreloadValue(message), node);
    }

    protected override void ProcessSymbolRate(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)MemoryAddressMap.Get(3), new List<byte> { data });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(3), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(7), 1, (message) => m_FeatureDataImi(message), node);
    }

    protected override void ProcessModulationDepth(byte data, NetworkNode node)
    {
        // Writes the byte at the offset ReadImi reads.
        _calculateCrc.Add((byte)MemoryAddressMap.Get(7), new List<byte> { data });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(7), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(8), 1, (message) => m_FeatureDataIpi(message), node);
    }

    protected override void ProcessAbsRel(byte data, NetworkNode node)
    {
        // Writes the byte at the offset ReadIpi reads.
        _calculateCrc.Add((byte)MemoryAddressMap.Get(8), new List<byte> { data });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(8), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(9), 1, (message) => m_FeatureDataUseRandom(message), node);
    }

    protected override void ReadSymbolRate(NetworkNode node)
    {
        // Reads a block whose length comes from map entry 1, at the offset ProcessUseCrc writes.
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(11), (byte)MemoryAddressMap.Get(1), (message) => m_FeatureDataSymbolRate(message), node);
    }

    protected override void ProcessUseCrc(byte[] data, NetworkNode node)
    {
        // Array.Reverse works in place, so the caller's array is reversed too. For example {0x34,
        // 0x12} becomes {0x12, 0x34}, and m_FeatureDataSymbolRate later reads that as 0x1234.
        System.Array.Reverse(data);

        // The bytes go into the table after the reversal, so the CRC covers them in the order they
        // are written.
        _calculateCrc.Add((byte)MemoryAddressMap.Get(11), new List<byte>(data));
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(11), data, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(19), 1, (message) => m_FeatureDataModulationDepth(message), node);
    }

    protected override void ProcessDataLength(byte data, NetworkNode node)
    {
        // Writes the byte at the offset ReadModulationDepth reads.
        _calculateCrc.Add((byte)MemoryAddressMap.Get(19), new List<byte> { data });
        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(19), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    protected override void ReadCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(20), 1, (message) => m_FeatureDataCrc(message), node);
    }

    protected override void ResetCrcTable()
    {
        // Replaces the table instead of editing it, so no value from an earlier cycle counts
        // toward the next CRC.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void WriteCrcBank(NetworkNode node)
    {
        var bytes = new List<byte>();

        // Sorting by key makes the CRC input independent of the order the values were added. For
        // example, keys 0x10 holding {1} and 0x05 holding {7, 8} give the byte sequence 7, 8, 1.
        foreach (var data in _calculateCrc.OrderBy(x => x.Key))
        {
            bytes.AddRange(data.Value.ToArray());
        }

        // If nothing was added since the last reset, the CRC is computed over an empty array.
        var calculatedCrc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(bytes.ToArray());

        UnlockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
        // The CRC byte is not added to the table, so it never goes into its own calculation. The
        // table is also not cleared here.
        WriteMemoryBank((ushort)MemoryAddressMap.Get(15), (byte)MemoryAddressMap.Get(20), new byte[] { calculatedCrc }, node);
        LockMemoryBank((ushort)MemoryAddressMap.Get(15), node);
    }

    private void m_FeatureDataUseCrc(CommunicationMessage message)
    {
        // Any nonzero byte counts as true, so 1 and 0xFF both give true.
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseCrc].Rows.Add(
            message.Data[0] > 0);
    }

    private void m_FeatureDataCrcPreloadValue(CommunicationMessage message)
    {
        // Keeps the raw byte as it is.
        FeatureData[Utility.FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(
            message.Data[0]);
    }

    private void m_FeatureDataImi(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Imi].Rows.Add(
            message.Data[0]);
    }

    private void m_FeatureDataIpi(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Ipi].Rows.Add(
            message.Data[0]);
    }

    private void m_FeatureDataUseRandom(CommunicationMessage message)
    {
        // Any nonzero byte counts as true.
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(
            message.Data[0] > 0);
    }

    private void m_FeatureData(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Enabled].Rows.Add(
            message.Data[0] > 0);
    }

    private void m_FeatureDataSymbolRate(CommunicationMessage message)
    {
        // Reads the first byte as the high byte. For example, Data {0x12, 0x34} gives 0x1234,
        // which is 4660. At least two bytes must arrive.
        ushort value = (ushort)(message.Data[1] | (message.Data[0] << 8));

        FeatureData[Utility.FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(value);
    }

    private void m_FeatureDataModulationDepth(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(
            message.Data[0]);
    }

    private void m_FeatureDataAbsRel(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.AbsRel].Rows.Add(
            message.Data[0]);
    }

    private void m_FeatureDataDataLength(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.DataLength].Rows.Add(
            message.Data[0]);
    }

    private void m_FeatureDataCodedLightData(CommunicationMessage message)
    {
        // Turns the whole reply into a hex string and does not keep single bytes.
        FeatureData[Utility.FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(
            Utility.Conversion.ParseByteArrayToHexString(message.Data));
    }

    private void m_FeatureDataCrc(CommunicationMessage message)
    {
        // Keeps the byte at the offset where WriteCrcBank writes its result.
        FeatureData[Utility.FeatureSet.CodedLightInjector.Crc].Rows.Add(
            message.Data[0]);
    }
}
