/*
 * Reads and writes a dimmer's settings through a single memory bank, the one number
 * UsedMemoryBanks reports. Reads go through ReadMemoryBank with a handler for each reply.
 * ParseDimmerFrame collects the start, stop and switch-off values in _dimStart, _dimStop and
 * _switchOff and reports them together when the switch-off frame arrives. Writes turn each int
 * into a 16-bit value, order its bytes most significant first, and place the bank writes between
 * an unlock and a lock of that bank.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommLayerInterface;
using CommLayer;

using NetworkLayout;

#pragma warning disable 1591

internal class DimmerNode : MemoryBankNode
{
    internal DimmerNode(CommLayer.ICommunicationManager commManager)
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
    /// The three reads go out in the address order ParseDimmerFrame expects. Only the reply for the
    /// third address triggers the combined report, and that report uses whatever the first two
    /// replies last stored.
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
    /// Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, before the bank
    /// is unlocked. Example: dimStart 300 is 0x012C. BitConverter yields {0x2C, 0x01} on a
    /// little-endian host, and the reversal sends {0x01, 0x2C}.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        Byte[] dimStopBytes;
        Byte[] switchOffBytes;

        Byte[] dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // Reversing only on little-endian hosts gives big-endian bytes on any machine.
        if (BitConverter.IsLittleEndian == true)
        {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
            Array.Reverse(switchOffBytes);
        }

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

        if (BitConverter.IsLittleEndian == true)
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
    /// Convert.ToByte throws for levels outside 0 to 255. The buffer's other bytes stay zero, and
    /// only index tb(2) carries the level.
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
    /// Each reply rebuilds a 16-bit value from two data bytes. The byte at index tb(2) is shifted
    /// up by tb(32) bits and the byte at tb(0) is added. Replies at any other address are ignored.
    /// </summary>
    protected override void ParseDimmerFrame(CommunicationMessage message)
    {
        if (message.Addr == IntTable.tb(7))
        {
            _dimStart = (message.Data[IntTable.tb(2)] << IntTable.tb(32)) + message.Data[IntTable.tb(0)];
            return;
        }

        if (message.Addr == IntTable.tb(32))
        {
            _dimStop = (message.Data[IntTable.tb(2)] << IntTable.tb(32)) + message.Data[IntTable.tb(0)];
            return;
        }

        // This address alone fires the report, so the two fields set above must already hold
        // results from the same read pass.
        if (message.Addr == IntTable.tb(22))
        {
            _switchOff = (message.Data[IntTable.tb(2)] << IntTable.tb(32)) + message.Data[IntTable.tb(0)];
            gi(_dimStart, _dimStop, _switchOff);
        }
    }

    /// <summary>
    /// The level is the single byte at index tb(2), the same index WriteDimLevel fills.
    /// </summary>
    protected override void ParseLevelFrame(CommunicationMessage message)
    {
        gi(message.Data[IntTable.tb(2)]);
    }
}
