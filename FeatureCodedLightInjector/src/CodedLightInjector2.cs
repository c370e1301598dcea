/*
 * Configures a coded-light injector on a network node by reading and writing bytes in a single
 * memory bank. Each setter records the bytes it writes in _calculateCrc under their address, then
 * writes them between UnlockMemoryBank and LockMemoryBank calls. Each Request method issues a
 * ReadMemoryBank call whose callback decodes the response and appends a row to the matching
 * FeatureData table. ResetCrc turns the recorded bytes into a CRC-8 and writes it to the CRC
 * address, and ApplyDefaults empties the record, so the CRC reflects the setters called between
 * those two.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class CodedLightInjector2 : CodedLightInjectorScript
{
    /// <summary>
    /// Maps each register address to the bytes last written there by a setter. A repeated write to
    /// the same address replaces the older entry, so ResetCrc sees only the latest value for each
    /// address.
    /// </summary>
    private Dictionary<byte, List<byte>> _calculateCrc;

    public CodedLightInjector2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Starts empty; ApplyDefaults replaces it with a new empty table before a fresh set of
        // writes.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// The bank number and every address are computed from ConstantSource.pk on each access. The
    /// setters use these same address bytes as keys in _calculateCrc, so the CRC input follows the
    /// ascending order of these values.
    /// </summary>
    private static ushort MemoryBank { get { return (ushort)ConstantSource.pk(15); } }
    private static byte EnabledAddress { get { return (byte)ConstantSource.pk(10); } }
    private static byte UseRandomDataAddress { get { return (byte)ConstantSource.pk(9); } }
    private static byte AbsRelAddress { get { return (byte)ConstantSource.pk(16); } }
    private static byte DataLengthAddress { get { return (byte)ConstantSource.pk(17); } }
    private static byte CodedLightDataAddress { get { return (byte)ConstantSource.pk(18); } }
    private static byte UseCrcAddress { get { return (byte)ConstantSource.pk(6); } }
    private static byte CrcPreloadAddress { get { return (byte)ConstantSource.pk(3); } }
    private static byte ImiAddress { get { return (byte)ConstantSource.pk(7); } }
    private static byte IpiAddress { get { return (byte)ConstantSource.pk(8); } }
    private static byte SymbolRateAddress { get { return (byte)ConstantSource.pk(11); } }
    private static byte ModulationDepthAddress { get { return (byte)ConstantSource.pk(19); } }
    private static byte CrcAddress { get { return (byte)ConstantSource.pk(20); } }

    /// <summary>
    /// Builds a new list on each call, holding only the one bank that every read and write in this
    /// class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
        {
            MemoryBank
        };
    }

    /// <summary>
    /// Builds a fresh array sized by pk(0) and places the value at index pk(2), the same index the
    /// read handlers take their single byte from.
    /// </summary>
    private static byte[] SingleByte(byte value)
    {
        var bytes = new byte[ConstantSource.pk(0)];
        bytes[ConstantSource.pk(2)] = value;
        return bytes;
    }

    /// <summary>
    /// Wraps one value as a row for FeatureData tables; it uses the same size and index constants
    /// as SingleByte.
    /// </summary>
    private static object[] SingleValue(object value)
    {
        var values = new object[ConstantSource.pk(0)];
        values[ConstantSource.pk(2)] = value;
        return values;
    }

    /// <summary>
    /// Returns pk(2) for false. The read handlers for flags compare the stored byte with pk(2), so
    /// a byte equal to the false value reads back false and any larger byte reads back true.
    /// </summary>
    private static byte ToFlag(bool enabled)
    {
        return (byte)(enabled ? ConstantSource.pk(0) : ConstantSource.pk(2));
    }

    /// <summary>
    /// Used by every single-byte setter and by ResetCrc. The multi-byte setters repeat the same
    /// unlock, write, lock sequence inline.
    /// </summary>
    private void WriteSingleByte(byte address, byte value, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, address, SingleByte(value), node);
        LockMemoryBank(MemoryBank, node);
    }

    /// <summary>
    /// As in every setter, the value is recorded for the CRC before the write is issued, so the
    /// record is kept even if the write itself fails.
    /// </summary>
    protected override void SetUseRandomData(bool enabled, NetworkLayout.NetworkNode node)
    {
        var b = ToFlag(enabled);
        _calculateCrc[UseRandomDataAddress] = new List<byte> { b };
        WriteSingleByte(UseRandomDataAddress, b, node);
    }

    /// <summary>
    /// Reads pk(0) bytes at the flag address; OnEnabledRead turns the result into a bool row.
    /// </summary>
    protected override void RequestEnabled(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, EnabledAddress, (byte)ConstantSource.pk(0), OnEnabledRead, node);
    }

    protected override void SetEnabled(bool enabled, NetworkLayout.NetworkNode node)
    {
        var b = ToFlag(enabled);
        _calculateCrc[EnabledAddress] = new List<byte> { b };
        WriteSingleByte(EnabledAddress, b, node);
    }

    protected override void RequestAbsRel(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, AbsRelAddress, (byte)ConstantSource.pk(0), OnAbsRelRead, node);
    }

    protected override void SetAbsRel(byte data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[AbsRelAddress] = new List<byte> { data };
        WriteSingleByte(AbsRelAddress, data, node);
    }

    protected override void RequestDataLength(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, DataLengthAddress, (byte)ConstantSource.pk(0), OnDataLengthRead, node);
    }

    protected override void SetDataLength(byte data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[DataLengthAddress] = new List<byte> { data };
        WriteSingleByte(DataLengthAddress, data, node);
    }

    protected override void RequestCodedLightData(NetworkLayout.NetworkNode node)
    {
        // Reads a fixed number of bytes given by pk(3), no matter how many bytes SetCodedLightData
        // last wrote.
        ReadMemoryBank(MemoryBank, CodedLightDataAddress, (byte)ConstantSource.pk(3), OnCodedLightDataRead, node);
    }

    /// <summary>
    /// The List constructor copies the array, so later changes to the caller's array do not alter
    /// the bytes used for the CRC.
    /// </summary>
    protected override void SetCodedLightData(byte[] data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[CodedLightDataAddress] = new List<byte>(data);
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, CodedLightDataAddress, data, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void RequestUseCrc(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, UseCrcAddress, (byte)ConstantSource.pk(0), OnUseCrcRead, node);
    }

    protected override void SetUseCrc(bool enabled, NetworkLayout.NetworkNode node)
    {
        var b = ToFlag(enabled);
        _calculateCrc[UseCrcAddress] = new List<byte> { b };
        WriteSingleByte(UseCrcAddress, b, node);
    }

    protected override void RequestCrcPreload(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, CrcPreloadAddress, (byte)ConstantSource.pk(0), OnCrcPreloadValueRead, node);
    }

    protected override void SetCrcPreload(byte data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[CrcPreloadAddress] = new List<byte> { data };
        WriteSingleByte(CrcPreloadAddress, data, node);
    }

    protected override void RequestImi(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, ImiAddress, (byte)ConstantSource.pk(0), OnImiRead, node);
    }

    protected override void SetImi(byte data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[ImiAddress] = new List<byte> { data };
        WriteSingleByte(ImiAddress, data, node);
    }

    protected override void RequestIpi(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, IpiAddress, (byte)ConstantSource.pk(0), OnIpiRead, node);
    }

    protected override void SetIpi(byte data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[IpiAddress] = new List<byte> { data };
        WriteSingleByte(IpiAddress, data, node);
    }

    protected override void RequestUseRandomData(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, UseRandomDataAddress, (byte)ConstantSource.pk(0), OnUseRandomDataRead, node);
    }

    protected override void RequestSymbolRate(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, SymbolRateAddress, (byte)ConstantSource.pk(1), OnSymbolRateRead, node);
    }

    protected override void SetSymbolRate(byte[] data, NetworkLayout.NetworkNode node)
    {
        // Array.Reverse works in place, so the caller's array comes back reversed. Both the CRC
        // record and the bank receive the reversed byte order.
        Array.Reverse(data);
        _calculateCrc[SymbolRateAddress] = new List<byte>(data);
        UnlockMemoryBank(MemoryBank, node);
        WriteMemoryBank(MemoryBank, SymbolRateAddress, data, node);
        LockMemoryBank(MemoryBank, node);
    }

    protected override void RequestModulationDepth(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, ModulationDepthAddress, (byte)ConstantSource.pk(0), OnModulationDepthRead, node);
    }

    protected override void SetModulationDepth(byte data, NetworkLayout.NetworkNode node)
    {
        _calculateCrc[ModulationDepthAddress] = new List<byte> { data };
        WriteSingleByte(ModulationDepthAddress, data, node);
    }

    protected override void RequestCrc(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank(MemoryBank, CrcAddress, (byte)ConstantSource.pk(0), OnCrcRead, node);
    }

    protected override void ApplyDefaults()
    {
        // A new empty table drops the values of earlier writes, so the next CRC covers only the
        // settings applied after this call.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void ResetCrc(NetworkLayout.NetworkNode node)
    {
        var data = new List<byte>();
        // Each stored list is appended in full, so a multi-byte entry such as the coded-light data
        // adds all of its bytes at its address position.
        foreach (var keyValuePair in this._calculateCrc.OrderBy(i => i.Key))
            data.AddRange(keyValuePair.Value.ToArray());

        // The CRC covers only values written since the last ApplyDefaults, concatenated in
        // ascending address order so the result does not depend on the order the Apply methods
        // ran; an empty table yields the CRC of an empty array.
        var crc8 = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(data.ToArray());
        // The CRC byte is written through WriteSingleByte but is not stored in _calculateCrc, so
        // it never becomes part of the input for a later CRC.
        WriteSingleByte(CrcAddress, crc8, node);
    }

    private void OnUseCrcRead(CommLayerInterface.CommunicationMessage message)
    {
        // Each response appends a new row rather than replacing an earlier one, so repeated
        // requests add up rows in the table; the same holds for every handler below.
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.UseCrc].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)] > ConstantSource.pk(2)));
    }

    private void OnCrcPreloadValueRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }

    private void OnImiRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.Imi].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }

    private void OnIpiRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.Ipi].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }

    private void OnUseRandomDataRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)] > ConstantSource.pk(2)));
    }

    private void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.Enabled].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)] > ConstantSource.pk(2)));
    }

    private void OnSymbolRateRead(CommLayerInterface.CommunicationMessage message)
    {
        // Shift binds tighter than |, so the byte at pk(2) is shifted left by pk(9) before being
        // OR-ed with the byte at pk(0). The ushort cast drops any bits above sixteen.
        var symbolRate = (ushort)(message.Data[ConstantSource.pk(0)] |
                                  message.Data[ConstantSource.pk(2)] << ConstantSource.pk(9));
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(SingleValue(symbolRate));
    }

    private void OnModulationDepthRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }

    private void OnAbsRelRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.AbsRel].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }

    private void OnDataLengthRead(CommLayerInterface.CommunicationMessage message)
    {
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.DataLength].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }

    private void OnCodedLightDataRead(CommLayerInterface.CommunicationMessage message)
    {
        // Unlike the other handlers, this one keeps the whole response, converted to one hex
        // string, rather than a single byte.
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(
            SingleValue(Utility.Conversion.ParseByteArrayToHexString(message.Data)));
    }

    private void OnCrcRead(CommLayerInterface.CommunicationMessage message)
    {
        // Stores the raw CRC byte from the device. It is not compared with a value computed from
        // _calculateCrc here.
        this.FeatureData[Utility.FeatureSet.CodedLightInjector.Crc].Rows.Add(
            SingleValue(message.Data[ConstantSource.pk(2)]));
    }
}
