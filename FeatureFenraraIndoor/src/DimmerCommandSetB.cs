/*
 * Follows the same read and write flow as DimmerCommandSetA, on the same bank and addresses, but
 * uses the opposite byte order. Replies are decoded with Data[tb(2)] as the shifted byte, and
 * writes send each UInt16 high-order byte first. ReadDimmerLevels queues three reads, and
 * HandleDimmerReport stores the first two values and calls gi with all three when the tb(20) reply
 * arrives. Every write sits between UnlockMemoryBank and LockMemoryBank.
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

class DimmerCommandSetB : DimmerCommandBase
{
    internal DimmerCommandSetB(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns the single bank shared by every read and write below.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks() {
        return new List<ushort>
        {
            (ushort) MemoryAddressMap.tb(29)
        };
    }

    /// <summary>
    /// The tb(20) read comes last because only its reply leads to the gi call.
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

        byte addr = message.Addr;
        if (addr == MemoryAddressMap.tb(7)) {
            // Shifts Data[tb(2)] left by tb(30) and adds Data[tb(0)], the reverse of
            // DimmerCommandSetA's decoding.
            _dimStart = (message.Data[MemoryAddressMap.tb(2)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(0)];
            return;
        }

        byte addr1 = message.Addr;
        if (addr1 == MemoryAddressMap.tb(30)) {
            _dimStop = (message.Data[MemoryAddressMap.tb(2)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(0)];
            return;
        }

        byte addr2 = message.Addr;
        // Replies for any address other than the three settings end here without effect.
        if (addr2 != MemoryAddressMap.tb(20)) {
            return;
        }
        _switchOff = (message.Data[MemoryAddressMap.tb(2)] << MemoryAddressMap.tb(30)) + message.Data[MemoryAddressMap.tb(0)];

        // If the earlier replies have not arrived yet, gi gets whatever _dimStart and _dimStop
        // held before.
        gi(_dimStart,_dimStop,_switchOff);
    }

    protected override void ReadDimmerStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(6), (byte)MemoryAddressMap.tb(0),
            HandleLevelReport, node);
    }

    protected override void HandleLevelReport(CommunicationMessage message)
    {
        // Only the byte at Data[tb(2)] is passed on, widened to int.
        gi((int)message.Data[MemoryAddressMap.tb(2)]);
    }

    /// <summary>
    /// Arguments outside 0..65535 make Convert.ToUInt16 throw before the bank is unlocked.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, int switchOff, NetworkNode node)
    {
        byte[] swBuffer;
        byte[] dim2Buffer;
        var dim1Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStart));

        dim2Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        swBuffer = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // Reversing on little-endian hosts puts the high-order byte first; for example, 300 gives
        // GetBytes {0x2C, 0x01} on such a host, which is sent as {0x01, 0x2C}.
        if (BitConverter.IsLittleEndian) {
            Array.Reverse(dim1Buffer);
            Array.Reverse(dim2Buffer);
            Array.Reverse(swBuffer);
        }

        // All three writes stay between the unlock and the lock of the same bank.
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(7), dim1Buffer, node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(30), dim2Buffer, node);
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(20), swBuffer, node);
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }

    /// <summary>
    /// Encodes high-order byte first like the three-value overload, and leaves the setting at
    /// tb(20) unchanged.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(int dimStart, int dimStop, NetworkNode node)
    {
        byte[] dim1Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] dim2Buffer = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        if (BitConverter.IsLittleEndian) {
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
        // Convert.ToByte throws for levels outside 0..255 before the unlock is sent.
        byte level = Convert.ToByte(dimLevel);
        UnlockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
        byte[] levelBuffer = new byte[MemoryAddressMap.tb(0)];
        levelBuffer[MemoryAddressMap.tb(2)] = level;
        WriteMemoryBank((ushort)MemoryAddressMap.tb(29), (byte)MemoryAddressMap.tb(6), levelBuffer, node);
        LockMemoryBank((ushort)MemoryAddressMap.tb(29), node);
    }
}
