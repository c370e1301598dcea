/*
 * Reads and writes the coded light injector's settings, each as a field at a fixed address inside
 * one memory bank of a network node, and keeps a checksum over the written fields. Every write
 * records its bytes in a cache keyed by field address, unlocks the bank, writes and locks it
 * again. ComputeCrcFromCache joins the cached bytes in address order, computes an 8-bit CRC
 * through Utility.Calculation and writes it to its own field. Each read passes the node's reply to
 * a matching callback, which adds the decoded value as a row in the matching FeatureData table.
 * ResetCrcCache should run before a new series of writes, because each field address can enter the
 * cache only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class CodedLightInjectionDevice : MemoryBankDevice
{
    public CodedLightInjectionDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // Maps each field address to the bytes last written there, so the CRC covers only the
        // fields written since the cache was last reset.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Only the bank pk(15) is reported, and every read and write in this class goes to that
        // bank.
        return new List<ushort> { (ushort)ProtocolCodes.pk(15) };
    }

    protected override void ApplyUseRandomDataState(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? 1 : 0);
        // Dictionary.Add throws ArgumentException if this address is already cached, so a second
        // write to the same field without ResetCrcCache fails before the bank is unlocked or
        // written.
        _calculateCrc.Add((byte)ProtocolCodes.pk(9), new List<byte>() { data });
        // Unlock, write and lock happen as three separate calls in this order for every field, and
        // the CRC write in ComputeCrcFromCache repeats the same order.
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(9), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        // Reads one byte at the field address, and OnEnabledRead turns the reply into a boolean
        // row.
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(10), 1, OnEnabledRead, node);
    }

    protected override void ApplyEnabledState(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? 1 : 0);
        _calculateCrc.Add((byte)ProtocolCodes.pk(10), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(10), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadAbsRel(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(16), 1, OnAbsRelRead, node);
    }

    protected override void ApplyAbsRelReply(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolCodes.pk(16), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(16), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(17), 1, OnDataLengthRead, node);
    }

    protected override void WriteDataLength(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolCodes.pk(17), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(17), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadCodedLightData(NetworkNode node)
    {
        // Unlike the single-byte fields, this read requests pk(3) bytes, and OnCodedLightDataRead
        // stores the whole reply as hex text.
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(18), (byte)ProtocolCodes.pk(3), OnCodedLightDataRead, node);
    }

    protected override void WriteCodedLightData(byte[] data, NetworkNode node)
    {
        // The array is copied into a new list, so the cache keeps the bytes as they were at this
        // call even if the caller later changes the array.
        _calculateCrc.Add((byte)ProtocolCodes.pk(18), new List<byte>(data));
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(18), data, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadUseCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(6), 1, OnUseCrcRead, node);
    }

    protected override void ApplyUseCrcState(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? 1 : 0);
        _calculateCrc.Add((byte)ProtocolCodes.pk(6), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(6), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(3), 1, OnCrcPreloadValueRead, node);
    }

    protected override void ApplySymbolRateReply(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolCodes.pk(3), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(3), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadImi(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(7), 1, OnImiRead, node);
    }

    protected override void WriteImi(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolCodes.pk(7), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(7), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadIpi(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(8), 1, OnIpiRead, node);
    }

    protected override void WriteIpi(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolCodes.pk(8), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(8), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(9), 1, OnUseRandomDataRead, node);
    }

    protected override void ReadSymbolRate(NetworkNode node)
    {
        // Requests pk(1) bytes, and OnSymbolRateRead reads Data[0] and Data[1] from the reply.
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(11), (byte)ProtocolCodes.pk(1), OnSymbolRateRead, node);
    }

    protected override void ApplyCodedLightDataReply(byte[] data, NetworkNode node)
    {
        // Reverses the caller's array in place, so the cache, the bank and the caller all see the
        // reversed order; for example {0x12, 0x34} is cached and written as {0x34, 0x12}.
        Array.Reverse(data);
        _calculateCrc.Add((byte)ProtocolCodes.pk(11), new List<byte>(data));
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(11), data, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(19), 1, OnModulationDepthRead, node);
    }

    protected override void ApplyDataLengthReply(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolCodes.pk(19), new List<byte>() { data });
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(19), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    protected override void ReadCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(20), 1, OnCrcRead, node);
    }

    protected override void ResetCrcCache()
    {
        // Throws away every recorded write, so the next CRC covers only the writes that follow and
        // those addresses can be added again.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    protected override void ComputeCrcFromCache(NetworkNode node)
    {
        List<byte> inputBytes = new List<byte>();
        // Sorting by key makes the CRC input follow field address order, not call order; writes to
        // pk(10) and then pk(6) still put the pk(6) bytes first.
        foreach(var item in _calculateCrc.OrderBy(i => i.Key))
        {
            inputBytes.AddRange(item.Value.ToArray());
        }
        // With an empty cache the input array is empty and the CRC is computed over no bytes.
        byte crc8Code = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(inputBytes.ToArray());

        // The CRC itself is not added to the cache, so it never becomes part of the input for a
        // later CRC.
        UnlockMemoryBank((ushort)ProtocolCodes.pk(15), node);
        WriteMemoryBank((ushort)ProtocolCodes.pk(15), (byte)ProtocolCodes.pk(20), new[] { crc8Code }, node);
        LockMemoryBank((ushort)ProtocolCodes.pk(15), node);
    }

    private void OnUseCrcRead(CommunicationMessage message)
    {
        // Any nonzero byte becomes true, so both 0x01 and 0x02 read as enabled and only 0x00 reads
        // as false.
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseCrc].Rows.Add(
            message.Data[0] > 0);
    }

    private void OnCrcPreloadValueRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(
            message.Data[0]);
    }

    private void OnImiRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Imi].Rows.Add(
            message.Data[0]);
    }

    private void OnIpiRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Ipi].Rows.Add(
            message.Data[0]);
    }

    private void OnUseRandomDataRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(
            message.Data[0] > 0);
    }

    private void OnEnabledRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.Enabled].Rows.Add(
            message.Data[0] > 0);
    }

    private void OnSymbolRateRead(CommunicationMessage message)
    {
        // Data[0] is the high byte and Data[1] the low byte, and the shift binds before the OR;
        // for example {0x01, 0x2C} gives 0x012C = 300.
        ushort symbolRate = (ushort)(message.Data[1] | message.Data[0] << 8);
        FeatureData[Utility.FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(symbolRate);
    }

    private void OnModulationDepthRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(
            message.Data[0]);
    }

    private void OnAbsRelRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.AbsRel].Rows.Add(
            message.Data[0]);
    }

    private void OnDataLengthRead(CommunicationMessage message)
    {
        FeatureData[Utility.FeatureSet.CodedLightInjector.DataLength].Rows.Add(
            message.Data[0]);
    }

    private void OnCodedLightDataRead(CommunicationMessage message)
    {
        // The whole reply goes in as one hex string, whatever its length, rather than as one row
        // per byte.
        FeatureData[Utility.FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(
            Conversion.ParseByteArrayToHexString(message.Data));
    }

    private void OnCrcRead(CommunicationMessage message)
    {
        // Stores the raw byte read from the CRC field, so it can be set beside the value that
        // ComputeCrcFromCache wrote.
        FeatureData[Utility.FeatureSet.CodedLightInjector.Crc].Rows.Add(
            message.Data[0]);
    }
}
