/*
 * Reads and writes a dimmer's start level, stop level, switch-off time and current level as fields
 * of one memory bank, and stores multi-byte values low byte first. Reads are sent with a callback.
 * Settings replies are decoded into the shared _dimStart, _dimStop and _switchOff fields, and all
 * three are reported together when the switch-off reply arrives. Every write method unlocks the
 * bank first and locks it again after its writes.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// This implements the indoor device control methods using a shared memory bank, little-endian byte order.
/// </summary>
internal class DimmerNodeRevA : MemoryBankNode
{
    internal DimmerNodeRevA(ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Every read and write below uses this same table entry as the bank number.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)ConstantTable.Get(29) };
    }

    /// <summary>
    /// The switch-off field is requested last. HandleSettingsMessage reports only on a reply at
    /// that address, using whatever start and stop values the fields hold at that moment.
    /// </summary>
    protected override void ReadDimSettings(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(7), (byte)ConstantTable.Get(3), ReceiveDimSettings, node);   // dim start
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(30), (byte)ConstantTable.Get(3), ReceiveDimSettings, node);  // dim stop
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(20), (byte)ConstantTable.Get(3), ReceiveDimSettings, node);  // switch off time
    }

    protected override void ReadDimLevel(NetworkNode node)
    {
        // The read length is the same table entry that sizes the write buffer in WriteDimLevel.
        // The reply goes straight to HandleLevelMessage.
        ReadMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(6), (byte)ConstantTable.Get(0), HandleLevelMessage, node);
    }

    protected override void WriteDimSettings(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException below 0 or above 65535, so a bad value fails
        // here, before the bank is unlocked.
        byte[] dataDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));        // memset: Dim level
        byte[] dataDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));          // memset: Dim level
        byte[] dataDimLifeTime = BitConverter.GetBytes(Convert.ToUInt16(switchOff));    // memset: Light life time

        // BitConverter returns host byte order. Reversing only on a big-endian host makes every
        // buffer low byte first, so 300 (0x012C) becomes {0x2C, 0x01} on any host.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(dataDimStart);
            Array.Reverse(dataDimStop);
            Array.Reverse(dataDimLifeTime);
        }

        // The writes sit between this unlock and the lock that follows them, and all use the same
        // bank entry.
        UnlockMemoryBank((ushort)ConstantTable.Get(29), node);  // unlocked memory bank
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(7), dataDimStart, node); // present dimlevel
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(30), dataDimStop, node);  // present dimlevel
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(20), dataDimLifeTime, node); // device lifetime 
        LockMemoryBank((ushort)ConstantTable.Get(29), node);  // Lock memory bank
    }

    /// <summary>
    /// This overload writes only start and stop and leaves the switch-off field as it was.
    /// </summary>
    protected override void WriteDimSettings(int dimStart, int dimStop, NetworkNode node)
    {
        byte[] dataDimStart = BitConverter.GetBytes(Convert.ToUInt16(dimStart));        // memset: Dim level
        byte[] dataDimStop = BitConverter.GetBytes(Convert.ToUInt16(dimStop));          // memset: Dim level
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(dataDimStart);
            Array.Reverse(dataDimStop);
        }
        UnlockMemoryBank((ushort)ConstantTable.Get(29), node);  // unlocked memory bank
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(7), dataDimStart, node); // present dimlevel
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(30), dataDimStop, node);  // present dimlevel
        LockMemoryBank((ushort)ConstantTable.Get(29), node);  // Lock memory bank
    }

    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException outside 0 to 255, so nothing is sent for an
        // out-of-range level.
        byte dataDimmer = Convert.ToByte(dimLevel); //dimmer value

        UnlockMemoryBank((ushort)ConstantTable.Get(29), node);  // unlocked memory bank
        // The new buffer is zero-filled. Only the slot at table entry 2 carries the level, which
        // is the index HandleLevelMessage reads back.
        byte[] dataDimLevel = new byte[ConstantTable.Get(0)];
        dataDimLevel[ConstantTable.Get(2)] = dataDimmer;
        WriteMemoryBank((ushort)ConstantTable.Get(29), (byte)ConstantTable.Get(6), dataDimLevel, node);
        LockMemoryBank((ushort)ConstantTable.Get(29), node);  // Lock memory bank
    }

    protected override void HandleSettingsMessage(CommunicationMessage message)
    {
        // Replies are told apart by their address, and a reply at any other address is ignored.
        if (message.Addr == ConstantTable.Get(7))
        {
            // The byte at entry 0 is shifted by table entry 30 and the byte at entry 2 is added to
            // it. DimmerNodeRevB swaps which byte is shifted.
            _dimStart = (message.Data[ConstantTable.Get(0)] << ConstantTable.Get(30)) + message.Data[ConstantTable.Get(2)];
        }
        else if (message.Addr == ConstantTable.Get(30))
        {
            _dimStop = (message.Data[ConstantTable.Get(0)] << ConstantTable.Get(30)) + message.Data[ConstantTable.Get(2)];
        }
        else if (message.Addr == ConstantTable.Get(20))
        {
            _switchOff = (message.Data[ConstantTable.Get(0)] << ConstantTable.Get(30)) + message.Data[ConstantTable.Get(2)];
            // Only this branch reports. It passes the start and stop values stored by earlier
            // replies together with the new switch-off value.
            ReadLightLevel(_dimStart, _dimStop, _switchOff);
        }
    }

    protected override void HandleLevelMessage(CommunicationMessage message)
    {
        // Only the byte at table entry 2 becomes the level; any other bytes in the reply are
        // ignored.
        ReadLightLevel((int)(message.Data[ConstantTable.Get(2)]));
    }
}
