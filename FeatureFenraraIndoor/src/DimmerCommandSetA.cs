/*
 * Reads and writes a node's dimmer settings in one memory bank, sending each two-byte setting
 * low-order byte first. ReadDimmerLevels requests three settings. HandleDimmerReport stores the
 * first two replies and calls gi with all three values once the reply for tb(20) arrives.
 * ReadDimmerStatus routes a single level byte through HandleLevelReport. Each write method
 * converts its arguments to UInt16 or byte, then places its WriteMemoryBank calls between
 * UnlockMemoryBank and LockMemoryBank on the same bank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using NetworkLayout;

class DimmerCommandSetA : DimmerCommandBase
{
    internal DimmerCommandSetA(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns the one bank, tb(29), that every read and write in this class addresses.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks() {
        return new List<ushort>
                {
                    (ushort) MemoryAddressMap.tb(29)
                };
    }

    /// <summary>
    /// The read for tb(20) is issued last because gi is called only on its reply; reordering would
    /// pass gi values left over from an earlier round.
    /// </summary>
    protected override void ReadDimmerLevels(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(7), (byte)MemoryAddressMap.tb(3),
            gi, node);
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(30), (byte)MemoryAddressMap.tb(3),
            gi, node);
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(20), (byte)MemoryAddressMap.tb(3),
            gi, node);
    }

    protected override void HandleDimmerReport(CommunicationMessage message)
    {

        // Dispatches on the reply's address: the first two addresses only store their value and
        // return, and replies for any address other than tb(20) are ignored.
        byte addr = message.Addr;
        if (addr == MemoryAddressMap.tb(7)) {
            // Shifts Data[tb(0)] left by tb(30) and adds Data[tb(2)]; DimmerCommandSetB swaps
            // which byte is shifted.
            _dimStart = (message.Data[MemoryAddressMap.tb(0)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(2)];
            return;
        }

        byte addr1 = message.Addr;
        if (addr1 == MemoryAddressMap.tb(30)) {
            _dimStop = (message.Data[MemoryAddressMap.tb(0)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(2)];
            return;
        }

        byte addr2 = message.Addr;
        if (addr2 != MemoryAddressMap.tb(20)) {
            return;
        }
        // Only this third setting triggers gi, which receives the values stored by earlier
        // replies, whatever they currently hold.
        _switchOff = (message.Data[MemoryAddressMap.tb(0)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(2)];

        gi(_dimStart,_dimStop,_switchOff);
    }

    protected override void ReadDimmerStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(6), (byte)MemoryAddressMap.tb(0),
            HandleLevelReport, node);
    }

    protected override void HandleLevelReport(CommunicationMessage message)
    {
        // Only the byte at Data[tb(2)] is used, widened to int.
        gi((int)message.Data[MemoryAddressMap.tb(2)]);
    }

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException for any argument below 0 or above 65535, before
    /// any unlock or write is sent.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        byte[] swBuffer;
        byte[] dim2Buffer;
        var dim1Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        dim2Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        swBuffer = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // GetBytes follows the host's byte order, so reversing on big-endian hosts makes every
        // buffer low-order byte first on any platform.
        if (!BitConverter.IsLittleEndian) {
            Array.Reverse(dim1Buffer);
            Array.Reverse(dim2Buffer);
            Array.Reverse(swBuffer);
        }

        // Unlock, three writes, then lock; any new write into this bank should stay inside this
        // pair.
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(7), dim1Buffer, node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(30), dim2Buffer, node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(20), swBuffer, node);
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }

    /// <summary>
    /// Uses the same encoding and unlock/lock pairing as the three-value overload, but leaves the
    /// setting at tb(20) untouched.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkNode node)
    {
        byte[] dim1Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] dim2Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        if (!BitConverter.IsLittleEndian) {
            Array.Reverse(dim1Buffer);
            Array.Reverse(dim2Buffer);
        }
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(7), dim1Buffer, node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(30), dim2Buffer, node);
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }

    protected override void WriteDimLevel(int dimLevel, NetworkNode node)
    {
        // Convert.ToByte throws OverflowException outside 0..255, so an out-of-range level fails
        // before the bank is unlocked.
        byte level = Convert.ToByte(dimLevel);
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
        byte[] levelBuffer = new byte[MemoryAddressMap.tb(0)];
        levelBuffer[MemoryAddressMap.tb(2)] = level;
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(6), levelBuffer, node);
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }
}
