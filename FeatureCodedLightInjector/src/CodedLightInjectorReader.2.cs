/*
 * Reads and writes the coded light injector settings of a network node, with each setting at its
 * own address in one memory bank. Every Perform method records the bytes it writes in
 * _calculateCrc, keyed by address, and then writes them between UnlockMemoryBank and
 * LockMemoryBank calls on that bank. Every Read method asks ReadMemoryBank for a fixed byte count
 * at the setting's address. It passes a callback that turns the reply into one row of the matching
 * FeatureData table. UpdateCrc joins the recorded bytes in address order, computes an 8-bit CRC
 * over them and writes it to the Crc address. The bytes for one CRC are gathered by calling
 * ResetCrcData, then the Perform methods, then UpdateCrc; a second Perform for the same address
 * before a reset makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility;
using System.Linq;
using DeviceLayerInterface;
using FeatureGenerics;
using CommLayer;

class CodedLightInjectorReader : Generic
{
    /// <summary>
    /// Starts with an empty CRC record, so calling UpdateCrc before any Perform method computes the
    /// CRC over zero bytes.
    /// </summary>
    public CodedLightInjectorReader(ICommunicationManager commManager)
        : base(commManager)
    {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Reports the single bank that every read and write in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank };
    }

    protected override void PerformAbsRel(byte data, NetworkNode node)
    {
        // Recording comes first, so a duplicate AbsRel key throws ArgumentException before the
        // bank is touched. A failure in the write calls below still leaves the byte in the record
        // for UpdateCrc.
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.AbsRel, new List<byte> { data });
        // Each write is bracketed by unlock and lock on the same bank; every Perform method and
        // UpdateCrc repeat this three-step sequence.
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.AbsRel, new[] { data }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadAbsRel(NetworkNode node)
    {
        // Requests Constants.One byte at the AbsRel address; the reply arrives through
        // ReadAbsRelResult rather than as a return value.
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.AbsRel, Constants.One, ReadAbsRelResult, node);
    }

    private void ReadAbsRelResult(CommunicationMessage message)
    {
        // Only the first reply byte is used, and it is stored as a byte in a one-column row.
        var value = message.Data[0];
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(new object[] { value });
    }

    protected override void PerformUseCrc(bool enabled, NetworkNode node)
    {
        // Maps true to 1 and false to 0; this same byte goes into both the CRC record and the
        // bank.
        var settingByte = (byte)(enabled ? 1 : 0);

        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.UseCrc, new List<byte> { settingByte });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.UseCrc, new[] { settingByte }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadUseCrc(NetworkNode node)
    {
        // The callback below decodes the byte as a flag, not as a number.
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.UseCrc, Constants.One, ReadUseCrcResult, node);
    }

    private void ReadUseCrcResult(CommunicationMessage message)
    {
        // Any nonzero byte reads back as true, so a stored 2 shows as true even though the Perform
        // methods here only write 0 or 1.
        var value = message.Data[0] > 0;
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(new object[] { value });
    }

    protected override void PerformImi(Byte data, NetworkNode node)
    {
        // The numeric Imi address, not the order of Perform calls, decides where this byte falls
        // in the CRC input.
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.Imi, new List<byte> { data });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Imi, new[] { data }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Imi, Constants.One, ReadImiResult, node);
    }

    private void ReadImiResult(CommunicationMessage message)
    {
        var value = message.Data[0];
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(new object[] { value });
    }

    protected override void PerformIpi(Byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.Ipi, new List<byte> { data });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Ipi, new[] { data }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadIpi(NetworkNode node)
    {
        // Reads one byte at the Ipi address, the same spot PerformIpi writes.
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Ipi, Constants.One, ReadIpiResult, node);
    }

    private void ReadIpiResult(CommunicationMessage message)
    {
        var value = message.Data[0];
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(new object[] { value });
    }

    protected override void PerformUseRandomData(bool enabled, NetworkNode node)
    {
        var settingByte = (byte)(enabled ? 1 : 0);

        // Recorded under the UseRandomData address, so this flag takes part in the CRC like any
        // data byte.
        _calculateCrc.Add(
            (byte)FeatureCodedLightInjectorAddressConstants.UseRandomData,
            new List<byte> { settingByte });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.UseRandomData, new[] { settingByte },
            node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.UseRandomData, Constants.One,
            ReadUseRandomDataResult, node);
    }

    private void ReadUseRandomDataResult(CommunicationMessage message)
    {
        // Nonzero means true, matching the 0 or 1 that PerformUseRandomData writes.
        var value = message.Data[0] > 0;
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(new object[] { value });
    }

    protected override void PerformEnabled(bool enabled, NetworkNode node)
    {
        var settingByte = (byte)(enabled ? 1 : 0);

        // The Enabled flag is itself part of the CRC input, so toggling it changes the CRC that
        // UpdateCrc writes.
        _calculateCrc.Add(
            (byte)FeatureCodedLightInjectorAddressConstants.Enabled, new List<byte> { settingByte });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Enabled, new[] { settingByte }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Enabled, Constants.One, ReadEnabledResult, node);
    }

    private void ReadEnabledResult(CommunicationMessage message)
    {
        var value = message.Data[0] > 0;
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(new object[] { value });
    }

    protected override void PerformSymbolRate(byte[] data, NetworkNode node)
    {
        // Reverses the caller's array in place, so the caller sees its array flipped after this
        // call; the reversed order is what gets recorded and written. Example: {0x2C, 0x01}
        // becomes {0x01, 0x2C}.
        Array.Reverse(data);
        // ToList copies the reversed bytes, so later changes to data do not alter the CRC record.
        // The entry is keyed by the Refl address, which is also where the bytes are written.
        _calculateCrc.Add(
            (byte)FeatureCodedLightInjectorAddressConstants.Refl, data.ToList());
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Refl, data, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadSymbolRate(NetworkNode node)
    {
        // Reads Constants.Two bytes starting at Refl, the address PerformSymbolRate writes to.
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Refl, Constants.Two, ReadSymbolRateResult, node);
    }

    private void ReadSymbolRateResult(CommunicationMessage message)
    {
        // The first byte is the high byte. For Data {0x01, 0x2C}, the value is 0x01 << 8 | 0x2C =
        // 0x012C, which is 300. An input of {0x2C, 0x01} to PerformSymbolRate is reversed to this
        // order, so it reads back as 300.
        var value = (ushort)(message.Data[1] | (message.Data[0] << Constants.Eight));

        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(new object[] { value });
    }

    protected override void PerformModulationDepth(Byte data, NetworkNode node)
    {
        // Single-byte setting, recorded and written as given, with no range check here.
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.ModulationDepth,
            new List<byte> { data });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.ModulationDepth, new[] { data }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.ModulationDepth, Constants.One, ReadModulationDepthResult,
            node);
    }

    private void ReadModulationDepthResult(CommunicationMessage message)
    {
        var value = message.Data[0];
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(new object[] { value });
    }

    protected override void PerformDataLength(byte data, NetworkNode node)
    {
        // Recorded and written as given; nothing here compares it with the length of the array
        // passed to PerformCodedLightData.
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.DataLength,
            new List<byte> { data });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.DataLength, new[] { data }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.DataLength, Constants.One, ReadDataLengthResult, node);
    }

    private void ReadDataLengthResult(CommunicationMessage message)
    {
        var value = message.Data[0];
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(new object[] { value });
    }

    protected override void PerformCodedLightData(byte[] data, NetworkNode node)
    {
        // The whole array is one entry, so its bytes enter the CRC input consecutively at the
        // CodedLightData position. Unlike PerformSymbolRate, it is written without reversal.
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.CodedLightData, data.ToList());
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.CodedLightData, data, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadCodedLightData(NetworkNode node)
    {
        // Reads Constants.Three bytes at CodedLightData, whatever length was written.
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.CodedLightData, Constants.Three,
            ReadCodedLightDataResult, node);
    }

    private void ReadCodedLightDataResult(CommunicationMessage message)
    {
        // The reply is kept as a hex string rather than a number, so every byte of the reply is
        // shown in order.
        var value = Conversion.ParseByteArrayToHexString(message.Data);
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(new object[] { value });
    }

    /// <summary>
    /// No Perform method exists for Crc; its byte is written only by UpdateCrc.
    /// </summary>
    protected override void ReadCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Crc, Constants.One, ReadCrcResult, node);
    }

    private void ReadCrcResult(CommunicationMessage message)
    {
        var value = message.Data[0];
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(new object[] { value });
    }

    protected override void PerformCrcPreloadValue(byte data, NetworkNode node)
    {
        // The preload value is recorded like any other setting, so it is itself among the bytes
        // the CRC covers.
        _calculateCrc.Add((byte)FeatureCodedLightInjectorAddressConstants.CrcPreloadValue, new List<byte> { data });
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.CrcPreloadValue, new[] { data }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank, node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.CrcPreloadValue, Constants.One,
            ReadCrcPreloadValueResult, node);
    }

    private void ReadCrcPreloadValueResult(CommunicationMessage message)
    {
        var value = message.Data[0];
        // Stored as a raw byte, like the other single-byte settings.
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(new object[]
        {
            value
        });
    }

    /// <summary>
    /// Replaces the record with a new empty dictionary and drops every byte gathered so far. After
    /// this, each address can be performed once more without Add throwing.
    /// </summary>
    protected override void ResetCrcData()
    {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void UpdateCrc(NetworkNode node)
    {
        var data = new List<byte>();

        // Sorts entries by address, ascending. For example, if PerformImi ran before
        // PerformAbsRel, the bytes still join with whichever of the two addresses is lower first.
        var crcSequence = _calculateCrc.OrderBy(x => x.Key);

        foreach (var featureElement in crcSequence)
        {
            // Each entry's bytes are appended whole, so a multi-byte entry such as CodedLightData
            // or the Refl pair stays contiguous and keeps its stored order.
            data.AddRange(featureElement.Value.ToArray());
        }

        // Only settings performed since the last ResetCrcData contribute. Addresses not written
        // since then are left out of the input rather than read back from the node.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(data.ToArray());

        // The CRC byte goes to the Crc address that ReadCrc reads. The record is not cleared here,
        // so calling UpdateCrc again without new Perform calls writes the same byte.
        UnlockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            node);
        WriteMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            (byte)FeatureCodedLightInjectorAddressConstants.Crc, new[] { crc }, node);
        LockMemoryBank((ushort)FeatureCodedLightInjectorMemoryBankConstants.MemoryBank,
            node);
    }
}
