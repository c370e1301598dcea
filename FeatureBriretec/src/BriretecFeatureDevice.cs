/*
 * Decodes and encodes a node's output settings stored as raw bytes in the PWM control and Berth
 * memory banks. Each Read method asks for a bank read at a given offset and length, naming a
 * callback. The matching Handle method then decodes the reply bytes and adds one row to a feature
 * table. The two replies behind the enabled flag share the _LANRALIN_ENABLED_VALUE field, so their
 * order matters. Write methods pack values into byte buffers and write each buffer between
 * unlocking and relocking its bank.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CommLayer;

using CommLayerInterface;

using NetworkLayout;

using Utility;

/// <summary>
/// Reads and writes the Briretec output settings in the PWM control and Berth banks and adds results to
/// the feature tables.
/// </summary>
internal class BriretecFeatureDevice : FeatureDeviceBase
{
    public BriretecFeatureDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        // A new list is built on each call, so callers may change it freely.
        return new List<ushort> { (ushort)MemoryBanks.PwmControl, (ushort)MemoryBanks.Berth };
    }

    #region Read Requests

    protected override void ReadFeatureBanks(NetworkNode node)
    {
        // Both replies go to the same callback, and the handler tells them apart by Addr. The 0x0A
        // reply must be handled before the 0x0B reply, because the second one reads the flag the
        // first one stored.
        this.ReadMemoryBank((ushort)CommunicationSet.NetworkDeviceInterfaceControl, 0x0A, 0x01, this.OnFeatureBanksRead, node);
        this.ReadMemoryBank((ushort)CommunicationSet.NetworkDeviceInterfaceControl, 0x0B, 0x02, this.OnFeatureBanksRead, node);
    }

    protected override void HandleLanralinEnabledMessage(CommunicationMessage message)
    {
        if ((message.DC == (ushort)CommunicationSet.NetworkDeviceInterfaceControl) && (message.Addr == 0x0A))
        {
            // Only a byte equal to 0x02 counts as enabled. Any other byte, including 0x01, stores
            // false.
            this._LANRALIN_ENABLED_VALUE = message.Data[0x00] == 0x02;
            return;
        }

        if ((message.DC == (ushort)CommunicationSet.NetworkDeviceInterfaceControl) && (message.Addr == 0x0B))
        {
            int value = BitConverter.ToUInt16(message.Data, 0x00);
            // The row is true only when the stored flag is true and the word is not 1. For
            // example, a flag of true with a word of 0x0001 gives false.
            FeatureData[FeatureSet.Briretec.LanralinEnabled].Rows.Add(this._LANRALIN_ENABLED_VALUE && value != 0x01);
        }
    }

    protected override void ReadLanralinValue(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)CommunicationSet.NetworkDeviceInterfaceControl, 0x0B, 0x02, this.OnLanralinValueRead, node);
    }

    protected override void HandleLanralinValue(CommunicationMessage message)
    {
        var data = message.Data;
        // Reverses message.Data in place, so the two bytes are read little-endian on any host.
        if (!BitConverter.IsLittleEndian) Array.Reverse(data);
        int value = BitConverter.ToUInt16(data, 0x00);
        FeatureData[FeatureSet.Briretec.LanralinValue].Rows.Add(value);
    }

    protected override void ReadPwmSettings(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)MemoryBanks.PwmControl, 0x06, 0x06, this.HandlePwmSettings, node);
    }

    protected override void HandlePwmSettings(CommunicationMessage message)
    {
        // Bytes 0–1 hold the period and bytes 2–3 hold the pulse width. The read asks for six
        // bytes, but only four are decoded.
        var data2 = new byte[0x02];
        data2[0x00] = message.Data[0x00];
        data2[0x01] = message.Data[0x01];
        var data3 = new byte[0x02];
        data3[0x00] = message.Data[0x02];
        data3[0x01] = message.Data[0x03];
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(data2);
            Array.Reverse(data3);
        }
        BitArray bits = new BitArray(data3);
        // Bit 15 of the 16-bit BitArray is the top bit of data3[1], which is the enable flag.
        bool val = bits[bits.Length - 1];

        // clear the PWM enabled bit (bit 15) before reading the pulse width
        data3[0x01] = (byte)(data3[0x01] & ~(1 << 7));

        FeatureData[FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(data2, 0x00));
        // For example, bytes 0x34, 0x92 give enabled = true and width 0x1234 = 4660.
        FeatureData[FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(data3, 0x00));
        FeatureData[FeatureSet.Briretec.PwmEnabled].Rows.Add(val);
    }

    protected override void ReadValue(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)MemoryBanks.Berth, 0x0A, 0x01, this.HandleValue, node);
    }

    protected override void HandleValue(CommunicationMessage message)
    {
        var value = message.Data[0x00];
        FeatureData[FeatureSet.Briretec.Value].Rows.Add(value);
    }

    protected override void ReadEnabled(NetworkNode node)
    {
        this.ReadMemoryBank((ushort)MemoryBanks.Berth, 0x06, 0x01, this.HandleEnabled, node);
    }

    protected override void HandleEnabled(CommunicationMessage message)
    {
        byte value = message.Data[0x00];
        FeatureData[FeatureSet.Briretec.Enabled].Rows.Add(value == 0x01);
    }

    #endregion Read Requests

    #region Write Requests

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The payload starts with the 16-bit word 0x0E, followed by the width word. The last two
        // bytes stay zero.
        var address = BitConverter.GetBytes(Convert.ToUInt16(0x0E));
        if (!BitConverter.IsLittleEndian) Array.Reverse(address);

        // Convert.ToUInt16 throws OverflowException if the width is below 0 or above 65535.
        var value = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian) Array.Reverse(value);

        var message = new byte[0x06];

        // address little endian
        message[0x00] = address[0x00];
        message[0x01] = address[0x01];

        // value little endian
        message[0x02] = value[0x00];

        // if the feature is enabled, turn the PWM enabled bit (bit 15) on
        // else turn it off
        message[0x03] = (featureEnabled) ? (byte)(value[0x01] | (1 << 7)) : (byte)(value[0x01] & ~(1 << 7));

        // The write is only framed by an unlock and a lock. Changing the order would leave the
        // bank locked during the write or unlocked after it.
        this.UnlockMemoryBank((ushort)MemoryBanks.PwmControl, node);
        this.WriteMemoryBank((ushort)MemoryBanks.PwmControl, 0x06, message, node);
        this.LockMemoryBank((ushort)MemoryBanks.PwmControl, node);
    }

    protected override void WriteEnabledAndValue(bool enabled, int value, NetworkNode node)
    {
        // Convert.ToByte gives 1 for true, which matches the == 0x01 check in HandleEnabled. The
        // cast keeps only the low byte of value, so 300 is written as 44.
        var outValue = new byte[] { Convert.ToByte(enabled), (byte)value };
        this.UnlockMemoryBank((ushort)MemoryBanks.Berth, node);
        this.WriteMemoryBank((ushort)MemoryBanks.Berth, 0x06, outValue, node);
        this.LockMemoryBank((ushort)MemoryBanks.Berth, node);
    }

    #endregion Write Requests
}
