/*
 * Reads and writes a dimmer's settings held in one memory bank of a network node, using the base
 * class's bank read, write, unlock and lock calls. The three 16-bit settings (dim start, dim stop,
 * switch-off) are each written as two bytes, low byte first, between an unlock and a lock of the
 * bank. They are read back as three separate replies that HandleDimSettingsMessage gathers in the
 * _dimStart, _dimStop and _switchOff fields. A single dim level is written as one byte inside a
 * small buffer, and HandleDimLevelMessage reads it back from that same position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

/// <summary>
/// This class implements product specific functionality.
/// </summary>
internal class DimmerController : MemoryBankDevice
{
    internal DimmerController(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Every read and write in this class uses this one bank number.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>() {
        (ushort)BankConstants.tb(31)
    };

    /// <summary>
    /// Issues three reads of equal length, one per setting address, so the settings come back as
    /// three separate replies.
    /// </summary>
    protected override void ReadDimLevels(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(7), (byte)BankConstants.tb(3), gi, node);
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(32), (byte)BankConstants.tb(3), gi, node);
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(22), (byte)BankConstants.tb(3), gi, node);
    }

    protected override void ReadDimLevel(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(6), (byte)BankConstants.tb(0), HandleDimLevelMessage, node);
    }

    protected override void SetDimParameters(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535, so nothing
        // is sent for an out-of-range argument.
        byte[] aag = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] ac = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        byte[] abb = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // GetBytes follows the machine's byte order, and reversing only on big-endian machines
        // puts the low byte first everywhere: 300 always becomes {0x2C, 0x01}.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(aag);
            Array.Reverse(ac);
            Array.Reverse(abb);
        }

        // All three writes sit between an unlock and a lock of the same bank.
        base.UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(7), aag, node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(32), ac, node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(22), abb, node);
        base.LockMemoryBank((ushort)BankConstants.tb(31), node);
    }

    /// <summary>
    /// Works like the three-value overload but leaves the switch-off setting as it is.
    /// </summary>
    protected override void SetDimParameters(int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {
        byte[] aag = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] ac = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(aag);
            Array.Reverse(ac);
        }

        base.UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(7), aag, node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(32), ac, node);
        base.LockMemoryBank((ushort)BankConstants.tb(31), node);
    }

    protected override void WriteDimLevel(int dimLevel, NetworkLayout.NetworkNode node)
    {
        // Convert.ToByte throws OverflowException outside 0 to 255, before the bank is unlocked.
        byte lvl = Convert.ToByte(dimLevel);

        base.UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        // The new buffer starts zeroed, and only the level position is set. HandleDimLevelMessage
        // reads from that same position.
        byte[] data = new byte[BankConstants.tb(0)];
        data[BankConstants.tb(2)] = lvl;
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(6), data, node);
        base.LockMemoryBank((ushort)BankConstants.tb(31), node);

    }

    /// <summary>
    /// Each reply carries one setting, chosen by its address, rebuilt from two data bytes. The
    /// start and stop replies only store their value. The switch-off reply then passes all three
    /// stored values on, so it must come after the other two or older stored values are reported.
    /// </summary>
    protected override void HandleDimSettingsMessage(CommunicationMessage message)
    {
        byte _type = message.Addr;

        if (_type == BankConstants.tb(7))
        {
            _dimStart = (message.Data[BankConstants.tb(0)] << BankConstants.tb(32)) + message.Data[BankConstants.tb(2)];
            return;
        }
        byte _type1 = message.Addr;

        if (_type1 == BankConstants.tb(32))
        {
            _dimStop = (message.Data[BankConstants.tb(0)] << BankConstants.tb(32)) + message.Data[BankConstants.tb(2)];
            return;
        }

        if (message.Addr == BankConstants.tb(22))
        {
            _switchOff = (message.Data[BankConstants.tb(0)] << BankConstants.tb(32)) + message.Data[BankConstants.tb(2)];
            gi(_dimStart, _dimStop, _switchOff);
        }
    }

    protected override void HandleDimLevelMessage(CommunicationMessage message)
    {
        gi(message.Data[BankConstants.tb(2)]);
    }
}
