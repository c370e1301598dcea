/*
 * Reads and writes a set of settings held in one device memory bank through the inherited
 * memory-bank commands. Each Process method records the bytes it writes in _calculateCrc, keyed by
 * address, and then unlocks the bank, writes those bytes and locks it again. Each Request method
 * starts a read of one address, and its callback appends the decoded value as a new row to the
 * matching FeatureData table. ComputeAndWriteCrc joins the recorded bytes in ascending address
 * order, computes one checksum byte over them and writes it to its own address. The checksum
 * therefore covers only values written since construction or the last ResetCrcTable.
 */
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

internal class CodedLightInjector2 : MemoryBankCommandBase
{
    public CodedLightInjector2(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // A write to an address already in the table replaces its bytes until ResetCrcTable
        // replaces the table.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Returns a new single-entry list on each call, holding the one bank that every command here
    /// uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort) ConstantProvider.pk(15)};
    }

    protected override void ProcessUseRandomData(bool enabled, NetworkNode node)
    {
        byte address = (byte) ConstantProvider.pk(9);
        var data = enabled ? (byte) 1 : (byte) 0;
        // The table entry is set before the write is issued. The indexer assignment replaces any
        // earlier bytes for this address rather than appending to them.
        _calculateCrc[address] = new List<byte> { data };
        // The bank is unlocked only around this one write and locked again right after, as every
        // Process method here does.
        UnlockMemoryBank((ushort) ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort) ConstantProvider.pk(15), address, new[] { data }, node);
        LockMemoryBank((ushort) ConstantProvider.pk(15), node);
    }

    protected override void RequestUseRandomData(NetworkNode node)
    {
        byte address = (byte) ConstantProvider.pk(9);
        // Reads one byte; OnUseRandomDataRead turns any nonzero value into true.
        ReadMemoryBank((ushort) ConstantProvider.pk(15), address, 1, OnUseRandomDataRead, node);
    }

    protected override void ProcessEnabled(bool enabled, NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(10);
        var data = enabled ? (byte)1 : (byte)0;
        _calculateCrc[address] = new List<byte> { data };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { data }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void RequestEnabled(NetworkNode node)
    {
        ushort memoryAddress = (ushort)ConstantProvider.pk(15);
        byte dataLength = 1;
        byte byteIndex = (byte)ConstantProvider.pk(10);
        ReadMemoryBank(memoryAddress, byteIndex, dataLength, OnEnabledRead, node);
    }

    protected override void RequestAbsRel(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(16);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnAbsRelRead, node);
    }

    protected override void RequestDataLength(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(17);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnDataLengthRead, node);
    }

    protected override void RequestCodedLightData(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(18);
        // Reads a block of pk(3) bytes from the address that ProcessCrcPreloadValue writes.
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, (byte)ConstantProvider.pk(3), OnCodedLightDataRead, node);
    }

    protected override void RequestCrcPreloadValue(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(3);
        // Reads the single byte at the address that ProcessSymbolRate writes.
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnCrcPreloadValueRead, node);
    }

    protected override void ProcessSymbolRate(byte data, NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(3);
        // This address is the one RequestCrcPreloadValue reads back.
        _calculateCrc[address] = new List<byte> { data };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { data }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void RequestSymbolRate(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(11);
        // Reads pk(1) bytes from the address that ProcessUseCrc writes; OnSymbolRateRead builds a
        // ushort from the first two of them.
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, (byte)ConstantProvider.pk(1), OnSymbolRateRead, node);
    }

    protected override void ProcessUseCrc(byte[] symbolRates, NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(11);
        // Array.Reverse works in place, so the caller's array is reversed too. For example, {0x12,
        // 0x34} becomes {0x34, 0x12}, and that reversed order is both recorded for the checksum
        // and written to the device.
        Array.Reverse(symbolRates);
        _calculateCrc[address] = new List<byte>(symbolRates);
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, symbolRates, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void RequestModulationDepth(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(19);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnModulationDepthRead, node);
    }

    protected override void ProcessDataLength(byte gainFactor, NetworkNode node)
    {
        // Written to the address that RequestModulationDepth reads.
        byte address = (byte)ConstantProvider.pk(19);
        _calculateCrc[address] = new List<byte> { gainFactor };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { gainFactor }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void ProcessCodedLightData(byte absRel, NetworkNode node)
    {
        // Written to the address that RequestAbsRel reads.
        byte address = (byte)ConstantProvider.pk(16);
        _calculateCrc[address] = new List<byte> { absRel };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { absRel }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void ProcessCrc(byte dataLength, NetworkNode node)
    {
        // Written to the address that RequestDataLength reads.
        byte address = (byte)ConstantProvider.pk(17);
        _calculateCrc[address] = new List<byte> { dataLength };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { dataLength }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void ProcessCrcPreloadValue(byte[] codedLightData, NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(18);
        // A copy of the whole block is recorded, so the checksum covers every byte written here.
        // The block is written starting at this address and is read back by RequestCodedLightData.
        _calculateCrc[address] = new List<byte>(codedLightData);
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, codedLightData, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void ProcessIpi(bool enabled, NetworkNode node)
    {
        // Written to the address that RequestUseCrc reads, and that read reports any nonzero byte
        // as true.
        byte address = (byte)ConstantProvider.pk(6);
        var data = enabled ? (byte)1 : (byte)0;
        _calculateCrc[address] = new List<byte> { data };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { data }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void RequestUseCrc(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(6);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnUseCrcRead, node);
    }

    protected override void RequestImi(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(7);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnImiRead, node);
    }

    protected override void ProcessModulationDepth(byte imi, NetworkNode node)
    {
        // Written to the address that RequestImi reads.
        byte address = (byte)ConstantProvider.pk(7);
        _calculateCrc[address] = new List<byte> { imi };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { imi }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void RequestIpi(NetworkNode node)
    {
        byte address = (byte)ConstantProvider.pk(8);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnIpiRead, node);
    }

    protected override void ProcessAbsRel(byte data, NetworkNode node)
    {
        // Written to the address that RequestIpi reads.
        byte address = (byte)ConstantProvider.pk(8);
        _calculateCrc[address] = new List<byte> { data };
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        WriteMemoryBank((ushort)ConstantProvider.pk(15), address, new[] { data }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    protected override void RequestCrc(NetworkNode node)
    {
        // Reads the byte that ComputeAndWriteCrc writes.
        byte address = (byte)ConstantProvider.pk(20);
        ReadMemoryBank((ushort)ConstantProvider.pk(15), address, 1, OnCrcRead, node);
    }

    protected override void ResetCrcTable()
    {
        // A fresh dictionary replaces the old one, so later checksums cover only writes made after
        // this call.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void ComputeAndWriteCrc(NetworkNode node)
    {
        var addresses = new List<byte>();

        // Entries are taken in ascending address order, not insertion order, so the checksum does
        // not depend on which setting was written first. For example, entries 7:[5] and 3:[1,2]
        // give the input 1, 2, 5.
        foreach (var address in _calculateCrc.OrderBy(i => i.Key))
            addresses.AddRange(address.Value.ToArray());

        // The checksum byte is computed over the concatenated bytes. ComputeAndWriteCrc itself
        // records nothing in _calculateCrc, so the written checksum is not part of later inputs.
        byte crcValue = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(addresses.ToArray());
        UnlockMemoryBank((ushort)ConstantProvider.pk(15), node);
        // Bracketed by unlock and lock like every setting write.
        WriteMemoryBank((ushort)ConstantProvider.pk(15), (byte)ConstantProvider.pk(20), new[] { crcValue }, node);
        LockMemoryBank((ushort)ConstantProvider.pk(15), node);
    }

    private void OnUseCrcRead(CommLayerInterface.CommunicationMessage message)
    {
        // Each callback appends a new row, so repeated reads add rows rather than replacing the
        // last value. Here any nonzero byte becomes true.
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseCrc].Rows.Add(message.Data[0] > 0);
    }

    private void OnCrcPreloadValueRead(CommLayerInterface.CommunicationMessage message)
    {
        // Stores the raw byte from the address that ProcessSymbolRate writes.
        FeatureData[Utility.FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(message.Data[0]);
    }

    private void OnImiRead(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Imi].Rows.Add(message.Data[0]);
    }

    private void OnIpiRead(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Ipi].Rows.Add(message.Data[0]);
    }

    private void OnUseRandomDataRead(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(message.Data[0] > 0);
    }

    private void OnEnabledRead(CommLayerInterface.CommunicationMessage message)
    {
        // Any nonzero byte is reported as enabled.
        FeatureData[Utility.FeatureSet.CodedLightInjector.Enabled].Rows.Add(message.Data[0] > 0);
    }

    private void OnSymbolRateRead(CommLayerInterface.CommunicationMessage message)
    {
        // Data[0] is the high part, shifted left by pk(9), and Data[1] is OR-ed in as the low
        // part. The reply must hold at least two bytes.
        ushort symbolRate = (ushort) (message.Data[1] | (message.Data[0] << ConstantProvider.pk(9)));
        FeatureData[Utility.FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(symbolRate);
    }

    private void OnModulationDepthRead(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(message.Data[0]);
    }

    private void OnAbsRelRead(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.AbsRel].Rows.Add(message.Data[0]);
    }

    private void OnDataLengthRead(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.DataLength].Rows.Add(message.Data[0]);
    }

    private void OnCodedLightDataRead(CommLayerInterface.CommunicationMessage message)
    {
        // The full reply, whatever its length, is stored as one hex string row rather than as a
        // byte value.
        FeatureData[Utility.FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(Conversion.ParseByteArrayToHexString(message.Data));
    }

    private void OnCrcRead(CommLayerInterface.CommunicationMessage message)
    {
        // Stores the raw checksum byte without comparing it to one computed from _calculateCrc.
        FeatureData[Utility.FeatureSet.CodedLightInjector.Crc].Rows.Add(message.Data[0]);
    }
}
