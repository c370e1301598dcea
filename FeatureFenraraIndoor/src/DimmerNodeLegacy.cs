/*
 * Reads and writes a dimmer's settings through a single memory bank, with the same addresses and
 * call order as the non-legacy node. Replies are collected into _dimStart, _dimStop and _switchOff
 * and reported together on the switch-off frame. The 16-bit values are written least significant
 * byte first, and parsing takes the two data bytes in the opposite index order to the other node.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

internal class DimmerNodeLegacy : MemoryBankNode
{
    internal DimmerNodeLegacy(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            Convert.ToUInt16(IntTable.tb(31))
        };
    }

    /// <summary>
    /// The read order matters because ParseDimmerFrame reports only when the third address's reply
    /// arrives, using the two values stored before it.
    /// </summary>
    protected override void ReadDimmerConfig(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(7)), Convert.ToByte(IntTable.tb(3)), gi, node);
        ReadMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(32)), Convert.ToByte(IntTable.tb(3)), gi, node);
        ReadMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(22)), Convert.ToByte(IntTable.tb(3)), gi, node);
    }

    protected override void ReadDimStatus(NetworkNode node)
    {
        ReadMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(6)), Convert.ToByte(IntTable.tb(0)), ParseLevelFrame, node);
    }

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException outside 0 to 65535, before any unlock. Example:
    /// dimStart 300 is 0x012C. A little-endian host already yields {0x2C, 0x01} and sends it
    /// unchanged, and a big-endian host's {0x01, 0x2C} is reversed to the same bytes.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        Byte[] dimStopBytes;
        Byte[] switchOffBytes;

        Byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // Reversing only on big-endian hosts gives little-endian bytes on any machine.
        if (BitConverter.IsLittleEndian == false)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
            Array.Reverse(switchOffBytes);
        }

        // The three writes sit between one unlock and one lock of the same bank.
        UnlockMemoryBank(Convert.ToUInt16(IntTable.tb(31)), node);
        WriteMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(7)), dimStartBytes, node);
        WriteMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(32)), dimStopBytes, node);
        WriteMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(22)), switchOffBytes, node);
        LockMemoryBank(Convert.ToUInt16(IntTable.tb(31)), node);
    }

    /// <summary>
    /// Works like the three-value overload but leaves the switch-off address unwritten.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkNode node)
    {
        Byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        Byte[] dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        if (BitConverter.IsLittleEndian == false)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
        }

        UnlockMemoryBank(Convert.ToUInt16(IntTable.tb(31)), node);
        WriteMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(7)), dimStartBytes, node);
        WriteMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(32)), dimStopBytes, node);
        LockMemoryBank(Convert.ToUInt16(IntTable.tb(31)), node);
    }

    /// <summary>
    /// Convert.ToByte throws for levels outside 0 to 255. Every byte except index tb(2) stays zero.
    /// </summary>
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        Byte dimLevelByte = Convert.ToByte(dimLevel);

        UnlockMemoryBank(Convert.ToUInt16(IntTable.tb(31)), node);
        Byte[] dimLevelBytes = new Byte[IntTable.tb(0)];
        dimLevelBytes[IntTable.tb(2)] = dimLevelByte;
        WriteMemoryBank(Convert.ToUInt16(IntTable.tb(31)), Convert.ToByte(IntTable.tb(6)), dimLevelBytes, node);
        LockMemoryBank(Convert.ToUInt16(IntTable.tb(31)), node);
    }

    /// <summary>
    /// The byte at index tb(0) is shifted up by tb(32) bits and the byte at tb(2) is added.
    /// Addresses other than the three are ignored.
    /// </summary>
    protected override void ParseDimmerFrame(CommunicationMessage message)
    {
        if (message.Addr == IntTable.tb(7))
        {
            _dimStart = (message.Data[IntTable.tb(0)] << IntTable.tb(32)) + message.Data[IntTable.tb(2)];
            return;
        }

        if (message.Addr == IntTable.tb(32))
        {
            _dimStop = (message.Data[IntTable.tb(0)] << IntTable.tb(32)) + message.Data[IntTable.tb(2)];
            return;
        }

        // Only this reply fires the report, passing the three stored values.
        if (message.Addr == IntTable.tb(22))
        {
            _switchOff = (message.Data[IntTable.tb(0)] << IntTable.tb(32)) + message.Data[IntTable.tb(2)];
            gi(_dimStart, _dimStop, _switchOff);
        }
    }

    /// <summary>
    /// Reads the same single byte index that WriteDimLevel fills.
    /// </summary>
    protected override void ParseLevelFrame(CommunicationMessage message)
    {
        gi(message.Data[IntTable.tb(2)]);
    }
}
