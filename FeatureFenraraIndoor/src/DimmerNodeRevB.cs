/*
 * Drives the same memory-bank fields as DimmerNodeRevA, but stores multi-byte values high byte
 * first and combines the two reply bytes in the opposite order. Settings replies fill the shared
 * _dimStart, _dimStop and _switchOff fields, and all three are reported together when the
 * switch-off reply arrives. Each write method unlocks the bank first and locks it again after its
 * writes.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// This implements the indoor device control methods using a shared memory bank, big-endian byte order.
/// </summary>
internal class DimmerNodeRevB : MemoryBankNode
{
    internal DimmerNodeRevB(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// This single table entry is the bank number in every read and write below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.Get(29) };
    }

    protected override void ReadDimSettings(NetworkNode node)
    {
        // The switch-off read is last. HandleSettingsMessage reports only on that reply, using
        // whatever start and stop values are stored by then.
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(7), (byte)ConstantTable.Get(3), ReceiveDimSettings, node);   // dim start
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(30), (byte)ConstantTable.Get(3), ReceiveDimSettings, node);  // dim stop
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(20), (byte)ConstantTable.Get(3), ReceiveDimSettings, node);  // switch off time
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        // The reply goes directly to HandleLevelMessage, with a length matching the buffer that
        // WriteDimLevel sends.
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(6), (byte)ConstantTable.Get(0), HandleLevelMessage, node);
    }

    protected override void WriteDimSettings(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException below 0 or above 65535, before the bank is
        // unlocked.
        byte[] dataDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));        // memset: Dim level
        byte[] dataDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));          // memset: Dim level
        byte[] dataDimLifeTime = BitConverter.GetBytes(Convert.ToUInt16(switchOff));    // memset: Light life time

        // This test is the inverse of RevA's. Reversing on a little-endian host makes every buffer
        // high byte first, so 300 (0x012C) becomes {0x01, 0x2C}.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dataDimStart);
            Array.Reverse(dataDimStop);
            Array.Reverse(dataDimLifeTime);
        }
        // unlocked memory bank
        UnlockMemoryBank((ushort)ConstantTable.Get(29), node);
        // Each field write sits between the unlock above and the lock below, on the same bank
        // entry.
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(7), dataDimStart, node); 
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(30), dataDimStop, node); 
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(20), dataDimLifeTime, node); 
        // Lock memory bank
        LockMemoryBank((ushort)ConstantTable.Get(29), node);
    }

    /// <summary>
    /// This overload writes only start and stop, so the switch-off field keeps its stored value.
    /// </summary>
    protected override void WriteDimSettings(int dimStart, int dimStop, NetworkNode node)
    {
        byte[] dataDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));        // memset: Dim level
        byte[] dataDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));          // memset: Dim level
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(dataDimStart);
            Array.Reverse(dataDimStop);
        }
        UnlockMemoryBank((ushort)ConstantTable.Get(29), node);
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(7), dataDimStart, node); // present dimlevel
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(30), dataDimStop, node);  // present dimlevel
        LockMemoryBank((ushort)ConstantTable.Get(29), node);
    }

    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException outside 0 to 255, so nothing is sent for a bad
        // level.
        byte dataDimmer = Convert.ToByte(dimLevel); //dimmer value

        UnlockMemoryBank((ushort)ConstantTable.Get(29), node);  // unlocked memory bank
        // The buffer is zero-filled, and only the slot at table entry 2 holds the level, matching
        // the index read in HandleLevelMessage.
        byte[] dataDimLevel = new byte[ConstantTable.Get(0)];
        dataDimLevel[ConstantTable.Get(2)] = dataDimmer;
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(6), dataDimLevel, node);
        LockMemoryBank((ushort)ConstantTable.Get(29), node);  // Lock memory bank
    }

    protected override void HandleSettingsMessage(CommunicationMessage message)
    {
        // The reply address selects the field, and replies at other addresses are dropped.
        if (message.Addr == ConstantTable.Get(7))
        {
            // Here the byte at entry 2 is shifted and the byte at entry 0 is added, the reverse of
            // RevA's decode.
            _dimStart = (message.Data[ConstantTable.Get(2)] << ConstantTable.Get(30)) + message.Data[ConstantTable.Get(0)];
        }
        else if (message.Addr == ConstantTable.Get(30))
        {
            _dimStop = (message.Data[ConstantTable.Get(2)] << ConstantTable.Get(30)) + message.Data[ConstantTable.Get(0)];
        }
        else if (message.Addr == ConstantTable.Get(20))
        {
            _switchOff = (message.Data[ConstantTable.Get(2)] << ConstantTable.Get(30)) + message.Data[ConstantTable.Get(0)];
            // Only the switch-off reply reports, passing it together with the start and stop
            // values left by earlier replies.
            ReadLightLevel(_dimStart, _dimStop, _switchOff);
        }
    }

    protected override void HandleLevelMessage(CommunicationMessage message)
    {
        // The level is the byte at table entry 2 alone.
        ReadLightLevel((int)(message.Data[ConstantTable.Get(2)]));
    }
}
