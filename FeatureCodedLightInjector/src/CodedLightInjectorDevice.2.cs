/*
 * Reads and writes settings in one memory bank of a network node and keeps a running CRC over
 * everything written. Each Process method records its bytes in _calculateCrc under the target
 * offset, then unlocks the bank, writes and relocks it. WriteCalculatedCrc sorts those recorded
 * entries by offset, concatenates their bytes, computes an 8-bit CRC and writes it at offset
 * pk(20). Each Read method requests a fixed length from an offset and names a callback that
 * decodes the reply and appends one row to the matching FeatureData table. ResetCrcTable starts a
 * new recording.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using Utility;

internal class CodedLightInjectorDevice : DeviceMemoryBase
{
    /// <summary>
    /// Maps bank offset to the bytes last written there and is the only input to
    /// WriteCalculatedCrc. Dictionary.Add throws ArgumentException on a key already present, so an
    /// offset cannot be written twice until ResetCrcTable runs.
    /// </summary>
    private Dictionary<byte, List<byte>> _calculateCrc = new Dictionary<byte, List<byte>>();

    public CodedLightInjectorDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// The list has exactly one entry, and every read and write in this class targets that same
    /// bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort) ConstantTable.pk(15) };
    }

    protected override void ProcessUseRandomData(bool enabled, NetworkNode node)
    {
        // True becomes 0x01 and false becomes 0x00. The boolean callbacks treat any nonzero byte
        // as true, so both values round-trip.
        var valueToWrite = (byte)(enabled
            ? 0x01
            : 0x00);
        // The bytes are recorded before the bank is touched. If Add throws for a repeated offset,
        // the bank is neither unlocked nor written.
        _calculateCrc.Add((byte)ConstantTable.pk(9), new List<byte>{valueToWrite});
        // Every write in this class uses the same order: unlock, write, then lock. This leaves the
        // bank locked again after each single-offset write.
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(9), new []{valueToWrite}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // The read arguments are bank, offset, length and the callback that handles the reply
        // message.
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(10), 0x01, QueryAiFeatureCodedLightInjectorEnabled, node);
    }

    protected override void ProcessEnabled(bool enabled, NetworkNode node)
    {
        var valueToWrite = (byte)(enabled
            ? 0x01
            : 0x00);
        _calculateCrc.Add((byte)ConstantTable.pk(10), new List<byte>{valueToWrite});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(10), new []{valueToWrite}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadAbsRel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(16), 0x01, QueryAiFeatureCodedLightInjectorAbsRel, node);
    }

    /// <summary>
    /// The offset used here, pk(16), is the same one ReadAbsRel reads.
    /// </summary>
    protected override void ProcessCodedLightData(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ConstantTable.pk(16), new List<byte>{data});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(16), new []{data}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(17), 0x01, QueryAiFeatureCodedLightInjectorDataLength, node);
    }

    protected override void ProcessCrc(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ConstantTable.pk(17), new List<byte>{data});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(17), new []{data}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadCodedLightData(NetworkNode node)
    {
        // The read length here comes from pk(3), not the literal 1 used elsewhere. The reply is
        // handled as a multi-byte block.
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(18), (byte)ConstantTable.pk(3), QueryAiFeatureCodedLightInjectorCodedLightData, node);
    }

    protected override void ProcessCrcPreloadValue(byte[] data, NetworkNode node)
    {
        // A new List copies the array, so later changes to the caller's array do not alter the CRC
        // input. The whole array is written starting at offset pk(18).
        _calculateCrc.Add((byte)ConstantTable.pk(18), new List<byte>(data));
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(18), data, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadUseCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(6), 0x01, QueryAiUseCrc, node);
    }

    protected override void ProcessIpi(bool enabled, NetworkNode node)
    {
        var valueToWrite = (byte)(enabled
            ? 0x01
            : 0x00);
        _calculateCrc.Add((byte)ConstantTable.pk(6), new List<byte>{valueToWrite});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(6), new []{valueToWrite}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(3), 0x01, QueryAiFeatureCodedLightInjectorCrcPreloadValue, node);
    }

    protected override void ProcessSymbolRate(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ConstantTable.pk(3), new List<byte>{data});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(3), new []{data}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(7), 0x01, QueryAiFeatureCodedLightInjectorImi, node);
    }

    protected override void ProcessModulationDepth(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ConstantTable.pk(7), new List<byte>{data});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(7), new []{data}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(8), 0x01, QueryAiFeatureCodedLightInjectorIpi, node);
    }

    protected override void ProcessAbsRel(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ConstantTable.pk(8), new List<byte>{data});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(8), new []{data}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(9), 0x01, QueryAiUseRandomData, node);
    }

    protected override void ReadSymbolRate(NetworkNode node)
    {
        // This reads pk(1) bytes at offset pk(11), the offset ProcessUseCrc writes. The callback
        // reads Data[0] and Data[1], so the reply needs at least two bytes.
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(11), (byte)ConstantTable.pk(1), QueryAiFeatureCodedLightInjectorSymbolRate, node);
    }

    protected override void ProcessUseCrc(byte[] data, NetworkNode node)
    {
        // Array.Reverse works in place, so the caller's array is changed too. For example, {0x2C,
        // 0x01} becomes {0x01, 0x2C}, putting the high byte first, which matches how the
        // symbol-rate callback rebuilds the value.
        Array.Reverse(data);
        // The reversed order is what gets recorded, so the CRC covers the bytes exactly as
        // written.
        _calculateCrc.Add((byte)ConstantTable.pk(11), new List<byte>(data));
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(11), data, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(19), 0x01, QueryAiFeatureCodedLightInjectorModulationDepth, node);
    }

    protected override void ProcessDataLength(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ConstantTable.pk(19), new List<byte>{data});
        UnlockMemoryBank((ushort)ConstantTable.pk(15), node);
        WriteMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(19), new []{data}, node);
        LockMemoryBank((ushort)ConstantTable.pk(15), node);
    }

    protected override void ReadCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.pk(15), (byte)ConstantTable.pk(20), 0x01, QueryAiFeatureCodedLightInjectorCrc, node);
    }

    protected override void ResetCrcTable()
    {
        // A new empty dictionary replaces the old one. Every offset can then be recorded again,
        // and the next CRC covers only writes made after this call.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void WriteCalculatedCrc(NetworkNode node)
    {
        // Calculation with inversed output
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateCrc.OrderBy(d=>d.Key).SelectMany(d=> d.Value.ToArray()).ToArray());

        // The CRC is written with the same unlock, write, lock sequence. It is not added to
        // _calculateCrc, so it never feeds into its own calculation.
        UnlockMemoryBank((ushort) ConstantTable.pk(15), node);
        WriteMemoryBank((ushort) ConstantTable.pk(15), (byte) ConstantTable.pk(20),
            new[] {crc}, node);
        LockMemoryBank((ushort) ConstantTable.pk(15), node);
    }

    private void QueryAiUseCrc(CommunicationMessage message)
    {
        // Any nonzero first byte becomes true, and only 0x00 becomes false.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(new object[] { message.Data[0] >  0x00 });
    }

    private void QueryAiFeatureCodedLightInjectorCrcPreloadValue(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(new object[] { message.Data[0] });
    }

    private void QueryAiFeatureCodedLightInjectorImi(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(new object[] { message.Data[0]});
    }

    private void QueryAiFeatureCodedLightInjectorIpi(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(new object[] { message.Data[0]});
    }

    private void QueryAiUseRandomData(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(new object[] { message.Data[0] >  0x00 });
    }

    private void QueryAiFeatureCodedLightInjectorEnabled(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(new object[] { message.Data[0] >  0x00 });
    }

    private void QueryAiFeatureCodedLightInjectorSymbolRate(CommunicationMessage message)
    {
        // Data[0] is the high byte and Data[1] the low byte. For example, {0x01, 0x2C} gives
        // 0x012C, which is 300.
        ushort result = (ushort) (((uint)message.Data[1] << 0x00) | ((uint)message.Data[0] << 0x08));
        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(new object[] { result });
    }

    private void QueryAiFeatureCodedLightInjectorModulationDepth(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(new object[] { message.Data[0] });
    }

    private void QueryAiFeatureCodedLightInjectorAbsRel(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(new object[] { message.Data[0] });
    }

    private void QueryAiFeatureCodedLightInjectorDataLength(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(new object[] { message.Data[0] });
    }

    private void QueryAiFeatureCodedLightInjectorCodedLightData(CommunicationMessage message)
    {
        // Unlike the other callbacks, this one keeps the whole payload rather than just Data[0],
        // stored as the string returned by Conversion.ParseByteArrayToHexString.
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(new object[] { Conversion.ParseByteArrayToHexString(message.Data) });
    }

    private void QueryAiFeatureCodedLightInjectorCrc(CommunicationMessage message)
    {
        // The stored CRC byte is added as it stands, with no comparison against a value computed
        // from _calculateCrc.
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(new object[] { message.Data[0] });
    }
}
