/*
 * Reads and writes a dimmer's settings in one memory bank of a network node, on top of
 * DimmerControlBase. It follows the same call pattern as DimmerControlA, but it writes and parses
 * multi-byte values in big-endian order. Read replies arrive through ReadMemoryBank callbacks, and
 * ParseDimMessage reports the three configuration values together when the last address comes in.
 * Writes are placed between UnlockMemoryBank and LockMemoryBank on that bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

internal class DimmerControlB : DimmerControlBase
{
    internal DimmerControlB(ICommunicationManager commManager) : base(commManager)
    {

    }
    /// <summary>
    /// Returns a new list holding the single bank that every read and write here uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { (ushort)NumericHelper.GetValue(31), });
    }
    /// <summary>
    /// Reads dim start, dim stop and switch off in that order. The switch-off address comes last
    /// because ParseDimMessage reports only when that address arrives.
    /// </summary>
    protected override void ReadDimmerConfig(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(7), (byte)NumericHelper.GetValue(3), (msg) => InternalGetValues(msg), node);
        ReadMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(32), (byte)NumericHelper.GetValue(3), (msg) => InternalGetValues(msg), node);
        ReadMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(22), (byte)NumericHelper.GetValue(3), (msg) => InternalGetValues(msg), node);
    }
    protected override void ReadDimLevel(NetworkNode node)
    {
        ReadMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(6), (byte)NumericHelper.GetValue(0), (msg) => OnLevelReceived(msg), node);
    }
    /// <summary>
    /// Convert.ToUInt16 runs before the unlock, so values below 0 or above 65535 throw
    /// OverflowException before the node is touched.
    /// </summary>
    protected override void SetBitDimming(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        var switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        // BitConverter returns machine order, and reversing it on little-endian machines makes the
        // output big-endian everywhere, so 300 becomes bytes 0x01, 0x2C.
        if (BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartBytes);
            System.Array.Reverse(dimStopBytes);
            System.Array.Reverse(switchOffBytes);
        }
        // Every write sits between the unlock and the lock of the same bank, and any added write
        // must stay inside this bracket.
        UnlockMemoryBank((ushort)NumericHelper.GetValue(31), node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(7), dimStartBytes, node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(32), dimStopBytes, node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(22), switchOffBytes, node);
        LockMemoryBank((ushort)NumericHelper.GetValue(31), node);
    }
    /// <summary>
    /// Works like the three-value overload, with the same byte order and range check, but leaves
    /// the switch-off address untouched.
    /// </summary>
    protected override void SetBitDimming(int dimStart, int dimStop, NetworkNode node)
    {
        var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        if (BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartBytes);
            System.Array.Reverse(dimStopBytes);
        }
        UnlockMemoryBank((ushort)NumericHelper.GetValue(31), node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(7), dimStartBytes, node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(32), dimStopBytes, node);
        LockMemoryBank((ushort)NumericHelper.GetValue(31), node);
    }
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // A level outside 0 to 255 makes Convert.ToByte throw before the unlock.
        var dimLevelByte = System.Convert.ToByte(dimLevel);
        UnlockMemoryBank((ushort)NumericHelper.GetValue(31), node);
        var dimLevelBytes = new byte[NumericHelper.GetValue(0)];
        // New arrays are zero-filled, so only the element at NumericHelper.GetValue(2) carries the
        // level.
        dimLevelBytes[NumericHelper.GetValue(2)] = dimLevelByte;
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(6), dimLevelBytes, node);
        LockMemoryBank((ushort)NumericHelper.GetValue(31), node);
    }
    /// <summary>
    /// Any other address is ignored. Compared with DimmerControlA, the byte indices are swapped:
    /// the byte at NumericHelper.GetValue(2) is shifted left and the byte at
    /// NumericHelper.GetValue(0) is added.
    /// </summary>
    protected override void ParseDimMessage(CommunicationMessage message)
    {
        if (message.Addr == NumericHelper.GetValue(7))
        {
            _dimStart = (message.Data[NumericHelper.GetValue(2)] << NumericHelper.GetValue(32)) + message.Data[NumericHelper.GetValue(0)];
        }
        else if (message.Addr == NumericHelper.GetValue(32))
        {
            _dimStop = (message.Data[NumericHelper.GetValue(2)] << NumericHelper.GetValue(32)) + message.Data[NumericHelper.GetValue(0)];
        }
        else if (message.Addr == NumericHelper.GetValue(22))
        {
            _switchOff = (message.Data[NumericHelper.GetValue(2)] << NumericHelper.GetValue(32)) + message.Data[NumericHelper.GetValue(0)];
            // The three values are reported here using the fields as they stand, so if the dim
            // start or dim stop reply has not been parsed yet, its previous value is reported.
            InternalGetValues(_dimStart, _dimStop, _switchOff);
        }
    }
    protected override void OnLevelReceived(CommunicationMessage message)
    {
        // A single byte is read, so the reported level lies between 0 and 255.
        InternalGetValues((int)message.Data[NumericHelper.GetValue(2)]);
    }
}
