/*
 * Reads and writes a node's dimming settings through the Dali memory bank, storing each 16-bit
 * time low byte first. The three time reads are issued in the order start, stop, switch-off. Their
 * replies fill the inherited _dimStart, _dimStop and _switchOff fields, and the combined event
 * fires only when the switch-off reply is parsed. Each write method unlocks the bank, writes each
 * field at its own address, then locks it again.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using Utility;
using NetworkLayout;

/// <summary>DALI implementation.</summary>
class DimmerNodePrimary : MemoryBankNodeBase
{
    internal DimmerNodePrimary(ICommunicationManager commManager)
        : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            (UInt16)DeviceMemoryBank.Dali
        };
    }

    /// <summary>
    /// Each read asks for two bytes, the width of one stored time, and hands the reply to
    /// HandleDimmingMessage.
    /// </summary>
    protected override void ReadDimmingParameters(NetworkNode node)
    {
        // read dim start
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.DimStartTime, 2, HandleDimmingMessage, node);

        // read dim stop
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.DimEndTime, 2, HandleDimmingMessage, node);

        // read switch off
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.SwitchOffTime, 2, HandleDimmingMessage, node);
    }

    protected override void ReadCurrentLevel(NetworkNode node)
    {
        // read switch
        ReadMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.DimLevel, 1, OnLevelReceived, node);
    }

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, which happens
    /// before the bank is unlocked, so nothing is written.
    /// </summary>
    protected override void WriteTimes(Int32 dimStart, Int32 dimStop, Int32 switchOff, NetworkNode node)
    {
        var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        var off = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // GetBytes follows host byte order, so reversing only on big-endian hosts yields low byte
        // first on any host: for example, 300 (0x012C) becomes {0x2C, 0x01}.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(start);
            Array.Reverse(stop);
            Array.Reverse(off);
        }

        // unlock bank
        UnlockMemoryBank((UInt16)DeviceMemoryBank.Dali, node);

        // write dim start
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.DimStartTime, start, node);

        // write dim stop
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.DimEndTime, stop, node);

        // write switch off
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.SwitchOffTime, off, node);

        // lock bank
        LockMemoryBank((UInt16)DeviceMemoryBank.Dali, node);
    }

    /// <summary>
    /// Follows the same unlock, write, lock sequence as the three-value overload, but leaves the
    /// stored switch-off time unchanged.
    /// </summary>
    protected override void WriteTimes(Int32 dimStart, Int32 dimStop, NetworkNode node)
    {
        var start = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        var stop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        if (!BitConverter.IsLittleEndian) { Array.Reverse(start); Array.Reverse(stop); }

        // unlock bank
        UnlockMemoryBank((UInt16) DeviceMemoryBank.Dali, node);

        // write dim start
        WriteMemoryBank((UInt16) DeviceMemoryBank.Dali, (Byte) DaliAddress.DimStartTime, start, node);

        // write dim stop
        WriteMemoryBank((UInt16) DeviceMemoryBank.Dali, (Byte) DaliAddress.DimEndTime, stop, node);
        
        // lock bank
        LockMemoryBank((UInt16)DeviceMemoryBank.Dali, node);
    }

    protected override void WriteDimLevel(Int32 dimLevel, NetworkNode node)
    {
        // Throws OverflowException outside 0 to 255, before the bank is unlocked.
        var level = Convert.ToByte(dimLevel);

        // unlock bank
        UnlockMemoryBank((UInt16)DeviceMemoryBank.Dali, node);

        // write dim level
        WriteMemoryBank((UInt16)DeviceMemoryBank.Dali, (Byte)DaliAddress.DimLevel, new[] { level }, node);

        // lock bank
        LockMemoryBank((UInt16)DeviceMemoryBank.Dali, node);
    }

    /// <summary>
    /// Rebuilds each time low byte first to match WriteTimes, so Data {0x2C, 0x01} gives 0x01
    /// &lt;&lt; 8 | 0x2C = 300. The event carries whatever start and stop values the fields hold
    /// when the switch-off reply arrives, and replies for other addresses are ignored.
    /// </summary>
    protected override void ParseDimmingMessage(CommunicationMessage message)
    {
        if (message.Addr == (Byte)DaliAddress.DimStartTime)
            _dimStart = message.Data[1] << 8 | message.Data[0];
        else if (message.Addr == (Byte)DaliAddress.DimEndTime)
            _dimStop = message.Data[1] << 8 | message.Data[0];
        else if (message.Addr == (Byte)DaliAddress.SwitchOffTime)
        {
            _switchOff = message.Data[1] << 8 | message.Data[0];

            InvokeDimStartStop(_dimStart, _dimStop, _switchOff);
        }
    }

    /// <summary>
    /// The level is the first data byte, so it ranges from 0 to 255.
    /// </summary>
    protected override void OnLevelReceived(CommunicationMessage message)
    {
        InvokeSwitchLevel(message.Data[0]);
    }
}
