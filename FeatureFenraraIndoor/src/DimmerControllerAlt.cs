/*
 * Reads and writes a dimmer's settings in one memory bank of a network node through the base
 * class's bank calls. The three 16-bit settings are written high byte first, between an unlock and
 * a lock of the bank. They are read back as three replies that HandleDimSettingsMessageAlt gathers
 * in the _dimStart, _dimStop and _switchOff fields, reporting them together when the switch-off
 * reply arrives. A single dim level travels as one byte at a fixed position in a small buffer.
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
internal class DimmerControllerAlt : MemoryBankDevice
{
    internal DimmerControllerAlt(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Every read and write in this class targets this one bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() => new List<ushort>() {
        (ushort)BankConstants.tb(31)
    };

    /// <summary>
    /// Reads each setting with its own request, so three replies arrive, one per setting address.
    /// </summary>
    protected override void ReadDimLevelsAlt(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(7), (byte)BankConstants.tb(3), gi, node);
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(32), (byte)BankConstants.tb(3), gi, node);
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(22), (byte)BankConstants.tb(3), gi, node);
    }

    protected override void ReadDimLevelAlt(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(6), (byte)BankConstants.tb(0), HandleDimLevelMessageAlt, node);
    }

    /// <summary>
    /// Convert.ToUInt16 throws OverflowException for a negative argument or one above 65535, so no
    /// bank call is made.
    /// </summary>
    protected override void SetDimParameters(int dimStart, int dimStop, int switchOff, NetworkLayout.NetworkNode node)
    {
        byte[] aag = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] ac = BitConverter.GetBytes(Convert.ToUInt16(dimStop));
        byte[] abb = BitConverter.GetBytes(Convert.ToUInt16(switchOff));

        // Reversing on little-endian machines makes each array high byte first on any machine: 300
        // becomes {0x01, 0x2C}.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(aag);
            Array.Reverse(ac);
            Array.Reverse(abb);
        }

        // All writes are placed between an unlock and a lock of the same bank.
        base.UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(7), aag, node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(32), ac, node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(22), abb, node);
        base.LockMemoryBank((ushort)BankConstants.tb(31), node);
    }

    /// <summary>
    /// Writes only the start and stop settings. The stored switch-off value stays as it was.
    /// </summary>
    protected override void SetDimParameters(int dimStart, int dimStop, NetworkLayout.NetworkNode node)
    {
        byte[] aag = BitConverter.GetBytes(Convert.ToUInt16(dimStart));
        byte[] ac = BitConverter.GetBytes(Convert.ToUInt16(dimStop));

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(aag);
            Array.Reverse(ac);
        }

        base.UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(7), aag, node);
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(32), ac, node);
        base.LockMemoryBank((ushort)BankConstants.tb(31), node);
    }

    protected override void WriteDimLevelAlt(int dimLevel, NetworkLayout.NetworkNode node)
    {
        // Convert.ToByte throws OverflowException outside 0 to 255, before any bank call.
        byte lvl = Convert.ToByte(dimLevel);

        base.UnlockMemoryBank((ushort)BankConstants.tb(31), node);
        // The other buffer bytes stay zero. HandleDimLevelMessageAlt reads the level back from
        // this same index.
        byte[] data = new byte[BankConstants.tb(0)];
        data[BankConstants.tb(2)] = lvl;
        base.WriteMemoryBank((ushort)BankConstants.tb(31), (byte)BankConstants.tb(6), data, node);
        base.LockMemoryBank((ushort)BankConstants.tb(31), node);
    }

    /// <summary>
    /// The reply address decides which field is filled. The start and stop replies return after
    /// storing. The switch-off reply reports all three fields, so it needs the other two handled
    /// first.
    /// </summary>
    protected override void HandleDimSettingsMessageAlt(CommunicationMessage message)
    {
        byte _type = message.Addr;

        if (_type == BankConstants.tb(7))
        {
            // Combines the two data bytes in the opposite order from DimmerController's handler.
            _dimStart = (message.Data[BankConstants.tb(2)] << BankConstants.tb(32)) + message.Data[BankConstants.tb(0)];
            return;
        }
        byte _type1 = message.Addr;

        if (_type1 == BankConstants.tb(32))
        {
            _dimStop = (message.Data[BankConstants.tb(2)] << BankConstants.tb(32)) + message.Data[BankConstants.tb(0)];
            return;
        }

        if (message.Addr == BankConstants.tb(22))
        {
            _switchOff = (message.Data[BankConstants.tb(2)] << BankConstants.tb(32)) + message.Data[BankConstants.tb(0)];
            gi(_dimStart, _dimStop, _switchOff);
        }
    }

    protected override void HandleDimLevelMessageAlt(CommunicationMessage message)
    {
        gi(message.Data[BankConstants.tb(2)]);
    }
}
