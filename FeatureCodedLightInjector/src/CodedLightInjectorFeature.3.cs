using System;
using NetworkLayout;
using System.Collections.Generic;

/// <summary>
/// CodedLightInjectorFeature class
/// </summary>
internal partial class CodedLightInjectorFeature
{
    /// <summary>
    /// Execute write coded light injector enabled state action for selected node
    /// </summary>
    /// <param name="enabled">True if coded light injector is enabled</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleEnabledFlag(bool enabled, NetworkNode node)
    {
        // Flags are written as exactly 0 or 1, although reads accept any nonzero value as true.
        var data = (byte)(enabled ? 1 : 0);

        // The byte is recorded for the checksum before it is written. Dictionary.Add throws if
        // this offset was already recorded since the last clear, so each field can be written only
        // once per checksum cycle.
        _calculateCrc.Add((byte)ProtocolConstants.pk(10), new List<byte> { data });
        // Every write is wrapped in unlock, write, lock on the same bank; the write must sit
        // between the two so the bank is left locked afterwards.
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(10), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute write coded light injector random data enabled state action for selected node
    /// </summary>
    /// <param name="enabled">True if coded light injector random data is enabled</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleUseRandomDataFlag(bool enabled, NetworkNode node)
    {
        var data = (byte)(enabled ? 1 : 0);

        _calculateCrc.Add((byte)ProtocolConstants.pk(9), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(9), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute write coded light injector symbol rate action for selected node
    /// </summary>
    /// <param name="data">coded light injector symbol rate</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleUseCrcData(byte[] data, NetworkNode node)
    {
        // The caller's array is reversed in place, so the caller sees its array changed. This
        // flips the order so the value goes to the device in the byte order the symbol rate read
        // expects.
        Array.Reverse(data);
        // The reversed bytes are copied into the checksum record, so they match exactly what is
        // written to the device.
        _calculateCrc.Add((byte)ProtocolConstants.pk(11), new List<byte>(data));
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(11), data, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute write coded light injector coded light data action for selected node
    /// </summary>
    /// <param name="data">coded light injector coded light data</param>
    /// <param name="node">Network node from selection</param>
    protected override void CodedLightInjectorCodedLightDataWrite(byte[] data, NetworkNode node)
    {
        // The data is copied into a new list, so later changes to the caller's array do not alter
        // the recorded checksum bytes.
        _calculateCrc.Add((byte)ProtocolConstants.pk(18), new List<byte>(data));
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(18), data, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector data length write action for selected node
    /// </summary>
    /// <param name="data">coded light injector data length</param>
    /// <param name="node">Network node from selection</param>
    protected override void CodedLightInjectorDataLengthWrite(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolConstants.pk(17), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(17), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector modulation depth write action for selected node
    /// </summary>
    /// <param name="data">coded light injector modulation depth</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleDataLengthData(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolConstants.pk(19), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(19), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector absolute relevance write action for selected node
    /// </summary>
    /// <param name="data">coded light injector absolute relevance</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleCodedLightData(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolConstants.pk(16), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(16), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector imi write action for selected node
    /// </summary>
    /// <param name="data">coded light injector imi</param>
    /// <param name="node">Network node from selection</param>
    protected override void CodedLightInjectorImiWrite(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolConstants.pk(7), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(7), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector ipi write action for selected node
    /// </summary>
    /// <param name="data">coded light injector ipi</param>
    /// <param name="node">Network node from selection</param>
    protected override void CodedLightInjectorIpiWrite(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolConstants.pk(8), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(8), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector use CRC write action for selected node
    /// </summary>
    /// <param name="enabled">True if coded light injector crc is enabled</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleIpiFlag(bool enabled, NetworkNode node)
    {
        var data = (byte)(enabled ? 1 : 0);

        _calculateCrc.Add((byte)ProtocolConstants.pk(6), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(6), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }

    /// <summary>
    /// Execute coded light injector crc preload write action for selected node
    /// </summary>
    /// <param name="data">coded light injector crc preload value</param>
    /// <param name="node">Network node from selection</param>
    protected override void HandleSymbolRateData(byte data, NetworkNode node)
    {
        _calculateCrc.Add((byte)ProtocolConstants.pk(3), new List<byte> { data });
        UnlockMemoryBank((ushort)ProtocolConstants.pk(15), node);
        WriteMemoryBank((ushort)ProtocolConstants.pk(15), (byte)ProtocolConstants.pk(3), new[] { data }, node);
        LockMemoryBank((ushort)ProtocolConstants.pk(15), node);
    }
}
