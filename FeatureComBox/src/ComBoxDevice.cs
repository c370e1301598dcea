/*
 * Reads and writes the parameters of a device held in memory bank 11, where each parameter sits at
 * one of the addresses 20 to 29. RequestReadBanks first resets the shared _values array and then
 * asks for each address. OnMessageReceived copies each reply into a fixed slot of _values,
 * following an address-to-index map that is not in order (20 goes to 1, 25 goes to 0). WriteValues
 * uses the same map in reverse, between an unlock and a lock of the bank.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class ComBoxDevice : CommDeviceBase
{
    /// <summary>
    /// Parameters is the only bank, used by every read, write, unlock and lock here.
    /// </summary>
    private enum MemoryBanks
    {
        Parameters = 11
    }

    public ComBoxDevice(ICommunicationManager commManager) : base(commManager)
    {
        // OnMessageReceived writes indices 0 to 10, so the enum needs at least eleven names, or
        // those writes throw IndexOutOfRangeException.
        _values = new int[Enum.GetNames(typeof(FeatureComBox.ComBoxParameters)).Length];
    }

    public override List<ushort> UsedMemoryBanks() { return new List<ushort> { (ushort)MemoryBanks.Parameters }; }

    protected override void RequestReadBanks(NetworkNode node)
    {
        // Each slot starts at -1 before a read cycle, so a slot whose reply has not arrived keeps
        // -1 and no value from an earlier cycle.
        _SetNullValues();
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 20, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 21, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 22, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 23, 1, _ReceiveMessage, node);
        // The length of each read matches its write: four bytes here and three at address 29,
        // though only two of those three are decoded.
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 24, 4, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 25, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 26, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 27, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 28, 1, _ReceiveMessage, node);
        ReadMemoryBank((ushort)MemoryBanks.Parameters, 29, 3, _ReceiveMessage, node);
    }

    private void _SetNullValues()
    {
        for (var i = 0; i < _values.Length; i++)
            _values[i] = -1;
    }

    /// <summary>
    /// Convert.ToByte throws OverflowException for any single-byte value outside 0 to 255, such as
    /// a -1 left in an unread slot.
    /// </summary>
    protected override void WriteValues(int[] values, NetworkNode node)
    {
        var fourByteValue = new byte[4];
        var threeByteValue = new byte[3];

        // Byte 0 holds bits from 16 up and byte 1 holds bits from 8 up. Byte 2 is left zero and
        // byte 3 holds the low byte.
        var longValue = values[3];
        fourByteValue[0] = (byte)(longValue >> 16);
        fourByteValue[1] = (byte)(longValue >> 8);
        fourByteValue[3] = (byte)longValue;

        // Example: 513 is stored as bytes 2 and 1, and reads back as 2 << 8 | 1 = 513.
        var shortValue = values[5];
        threeByteValue[0] = (byte)(shortValue >> 8);
        threeByteValue[1] = (byte)shortValue;

        // Because the lock sits in finally, the bank is locked again even when a conversion or a
        // write throws partway through.
        UnlockMemoryBank((ushort)MemoryBanks.Parameters, node);
        try
        {
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 20,
            new[] { Convert.ToByte(values[1]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 21,
            new[] { Convert.ToByte(values[10]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 22,
            new[] { Convert.ToByte(values[9]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 23,
            new[] { Convert.ToByte(values[8]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 24,
            fourByteValue, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 25,
            new[] { Convert.ToByte(values[0]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 26,
            new[] { Convert.ToByte(values[6]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 27,
            new[] { Convert.ToByte(values[7]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 28,
            new[] { Convert.ToByte(values[4]) }, node);
        WriteMemoryBank((ushort)MemoryBanks.Parameters, 29,
            threeByteValue, node);
        }
        finally
        {
        LockMemoryBank((ushort)MemoryBanks.Parameters, node);
        }
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // The Addr of a reply picks the slot it fills, the reverse of the map in WriteValues.
        if (message.Addr == 20)
        {
            _values[1] = message.Data[0];
        }
        else if (message.Addr == 21)
        {
            _values[10] = message.Data[0];
        }
        else if (message.Addr == 22)
        {
            _values[9] = message.Data[0];
        }
        else if (message.Addr == 23)
        {
            _values[8] = message.Data[0];
        }
        else if (message.Addr == 24)
        {
            // Data[2] is skipped, as it is on write, so bytes 1, 2, any, 3 decode to 65536 + 512 +
            // 3 = 66051.
            _values[3] = message.Data[0] << 16 | message.Data[1] << 8 |
                         message.Data[3];
        }
        else if (message.Addr == 25)
        {
            _values[0] = message.Data[0];
        }
        else if (message.Addr == 26)
        {
            _values[6] = message.Data[0];
        }
        else if (message.Addr == 27)
        {
            _values[7] = message.Data[0];
        }
        else if (message.Addr == 28)
        {
            _values[4] = message.Data[0];
        }
        else if (message.Addr == 29)
        {
            // Address 29 is the last one requested, and its reply is the only one that calls
            // _Report; any slot whose reply is still pending at that moment holds -1.
            _values[5] = message.Data[0] << 8 | message.Data[1];
            _Report(_values);
        }
    }
}
