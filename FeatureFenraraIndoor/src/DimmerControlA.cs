/*
 * Reads and writes a dimmer's settings, which are held in one memory bank of a network node, on
 * top of DimmerControlBase. Reads go through ReadMemoryBank with a callback. ParseDimMessage
 * combines the replies for the three configuration addresses into integers and reports them
 * together once the last one arrives. Writes turn each value into bytes in little-endian order and
 * place them between UnlockMemoryBank and LockMemoryBank on that same bank.
 */
using System;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;

internal class DimmerControlA : DimmerControlBase
{
    internal DimmerControlA(ICommunicationManager commManager) : base(commManager)
    {

    }
    /// <summary>
    /// Returns a new list that names the single bank every read and write in this class targets.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>(new ushort[] { (ushort)NumericHelper.GetValue(31), });
    }
    /// <summary>
    /// Issues three reads of equal length, and the switch-off address is read last. This matches
    /// ParseDimMessage, which reports the three values only when it sees that address.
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
    /// All three values go through Convert.ToUInt16 before the bank is unlocked. A negative value
    /// or one above 65535 therefore throws OverflowException without touching the node. Reversing
    /// only on big-endian machines makes the written order little-endian on every machine, so 300
    /// is written as bytes 0x2C, 0x01.
    /// </summary>
    protected override void SetBitDimming(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        var switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        if (!BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartBytes);
            System.Array.Reverse(dimStopBytes);
            System.Array.Reverse(switchOffBytes);
        }
        // Each write stays between the unlock and the lock of the same bank, and any new write
        // belongs inside this bracket.
        UnlockMemoryBank((ushort)NumericHelper.GetValue(31), node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(7), dimStartBytes, node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(32), dimStopBytes, node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(22), switchOffBytes, node);
        LockMemoryBank((ushort)NumericHelper.GetValue(31), node);
    }
    /// <summary>
    /// Works like the three-value overload, with the same range check and byte order, but leaves
    /// the switch-off address unwritten.
    /// </summary>
    protected override void SetBitDimming(int dimStart, int dimStop, NetworkNode node)
    {
        var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        if (!BitConverter.IsLittleEndian)
        {
            System.Array.Reverse(dimStartBytes);
            System.Array.Reverse(dimStopBytes);
        }
        UnlockMemoryBank((ushort)NumericHelper.GetValue(31), node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(7), dimStartBytes, node);
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(32), dimStopBytes, node);
        LockMemoryBank((ushort)NumericHelper.GetValue(31), node);
    }
    /// <summary>
    /// Convert.ToByte runs before the unlock, so a level outside 0 to 255 throws before the bank is
    /// touched.
    /// </summary>
    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        var dimLevelByte = System.Convert.ToByte(dimLevel);
        UnlockMemoryBank((ushort)NumericHelper.GetValue(31), node);
        var dimLevelBytes = new byte[NumericHelper.GetValue(0)];
        // New C# arrays are zero-filled, so only the element at NumericHelper.GetValue(2) carries
        // the level and every other element is written as zero.
        dimLevelBytes[NumericHelper.GetValue(2)] = dimLevelByte;
        WriteMemoryBank((ushort)NumericHelper.GetValue(31), (byte)NumericHelper.GetValue(6), dimLevelBytes, node);
        LockMemoryBank((ushort)NumericHelper.GetValue(31), node);
    }
    /// <summary>
    /// Messages for any other address are ignored. Each value is rebuilt from the byte at
    /// NumericHelper.GetValue(0), shifted left, plus the byte at NumericHelper.GetValue(2).
    /// </summary>
    protected override void ParseDimMessage(CommunicationMessage message)
    {
        if (message.Addr == NumericHelper.GetValue(7))
        {
            _dimStart = (message.Data[NumericHelper.GetValue(0)] << NumericHelper.GetValue(32)) + message.Data[NumericHelper.GetValue(2)];
        }
        else if (message.Addr == NumericHelper.GetValue(32))
        {
            _dimStop = (message.Data[NumericHelper.GetValue(0)] << NumericHelper.GetValue(32)) + message.Data[NumericHelper.GetValue(2)];
        }
        else if (message.Addr == NumericHelper.GetValue(22))
        {
            _switchOff = (message.Data[NumericHelper.GetValue(0)] << NumericHelper.GetValue(32)) + message.Data[NumericHelper.GetValue(2)];
            // The three values are reported here with whatever the dim start and dim stop fields
            // hold at that moment. If their replies have not been parsed yet, older values are
            // reported.
            InternalGetValues(_dimStart, _dimStop, _switchOff);
        }
    }
    protected override void OnLevelReceived(CommunicationMessage message)
    {
        // The level is one byte, so the reported value lies between 0 and 255.
        InternalGetValues((int)message.Data[NumericHelper.GetValue(2)]);
    }
}
