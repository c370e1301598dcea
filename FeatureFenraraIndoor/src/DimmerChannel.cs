/*
 * Drives a dimmer channel kept in one memory bank of a network node. It writes the dim start, dim
 * stop and switch-off values and the dim level, and reads them back. Each write method converts
 * its values first, then unlocks the bank, writes each value at its own address and locks the bank
 * again. Each read passes a callback to ReadMemoryBank. Replies are handled by ParseDimmerMessage,
 * which rebuilds each value from two bytes and sends out all three settings when the switch-off
 * reply arrives.
 */
#region using

using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

#endregion

class DimmerChannel : MemoryBankDevice {

    internal DimmerChannel(ICommunicationManager commManager) : base(commManager) {
    }

    /// <summary>
    /// Builds a new one-entry list on each call. It names the only bank that every method here
    /// unlocks, writes or reads.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks() {
        return new List<UInt16>() { (UInt16)ConstantTable.tb(31) };
    }

    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkNode node) {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535. All
        // conversions run before the unlock, so an out-of-range value stops the method before
        // anything is sent to the node.
        var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        var switchOffBytes = BitConverter.GetBytes(Convert.ToUInt16(switchOff));
        bool needToReverse = false;
        // GetBytes follows the host's byte order. Reversing only on big-endian hosts means the
        // bytes are always written low byte first.
        needToReverse = !BitConverter.IsLittleEndian;
        if(needToReverse) {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
            Array.Reverse(switchOffBytes);
        }
        // The writes sit between unlock and lock of the same bank, in start, stop, switch-off
        // order.
        UnlockMemoryBank((UInt16)ConstantTable.tb(31), node);
        WriteMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(7), dimStartBytes, node);
        WriteMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(32), dimStopBytes, node);
        WriteMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(22), switchOffBytes, node);
        LockMemoryBank((UInt16)ConstantTable.tb(31), node);
    }

    /// <summary>
    /// Works like the three-value overload but writes no switch-off value.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkNode node) {
        var dimStartBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        var dimStopBytes = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        bool needToReverse = false;
        needToReverse = !BitConverter.IsLittleEndian;
        if(needToReverse) {
            Array.Reverse(dimStartBytes);
            Array.Reverse(dimStopBytes);
        }
        UnlockMemoryBank((UInt16)ConstantTable.tb(31), node);
        WriteMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(7), dimStartBytes, node);
        WriteMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(32), dimStopBytes, node);
        LockMemoryBank((UInt16)ConstantTable.tb(31), node);
    }

    protected override void WriteDimLevel(int dimLevel, NetworkNode node) {
        // Convert.ToByte throws for values outside 0 to 255, before the bank is unlocked.
        byte dimLevelByte = Convert.ToByte(dimLevel);
        UnlockMemoryBank((UInt16)ConstantTable.tb(31), node);
        // A new array is zero-filled, so every byte except the one at index tb(2) is written as
        // zero.
        byte[] valueAsByteArray = new byte[ConstantTable.tb(0)];
        valueAsByteArray[ConstantTable.tb(2)] = dimLevelByte;
        WriteMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(6), valueAsByteArray, node);
        LockMemoryBank((UInt16)ConstantTable.tb(31), node);
    }

    protected override void ReadDimmerSettings(NetworkNode node) {
        // All three replies go to the same gi callback. ParseDimmerMessage tells them apart by
        // message address.
        ReadMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(7), (byte)ConstantTable.tb(3), gi, node);
        ReadMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(32), (byte)ConstantTable.tb(3), gi, node);
        ReadMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(22), (byte)ConstantTable.tb(3), gi, node);
    }

    protected override void HandleDimLevelMessage(CommunicationMessage message) {
        // Takes the byte at the same index where WriteDimLevel places the level.
        gi(message.Data[ConstantTable.tb(2)]);
    }

    /// <summary>
    /// Reads the same address and length that WriteDimLevel writes.
    /// </summary>
    protected override void ReadDimLevel(NetworkNode node) {
        ReadMemoryBank((UInt16)ConstantTable.tb(31), (byte)ConstantTable.tb(6), (byte)ConstantTable.tb(0), HandleDimLevelMessage, node);
    }

    protected override void ParseDimmerMessage(CommunicationMessage message) {
        // The byte at index tb(0) is shifted up as the high part and the byte at tb(2) is added as
        // the low part. Replies at any other address are ignored.
        if(message.Addr == ConstantTable.tb(7)) {
            _dimStart = (message.Data[ConstantTable.tb(0)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(2)];
            return;
        }
        if(message.Addr == ConstantTable.tb(32)) {
            _dimStop = (message.Data[ConstantTable.tb(0)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(2)];
            return;
        }
        if(message.Addr == ConstantTable.tb(22)) {
            _switchOff = (message.Data[ConstantTable.tb(0)] << ConstantTable.tb(32)) + message.Data[ConstantTable.tb(2)];
            // Only the switch-off reply sends out all three values. It uses whatever _dimStart and
            // _dimStop were last stored.
            gi(_dimStart, _dimStop, _switchOff);
        }
    }
}
