#nullable disable
using CommLayerInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// Specific implementation class.
/// </summary>
internal class BriretecDevice : MemoryBankDevice
{
    /// <summary>
    /// Creates the feature using the given communication manager.
    /// </summary>
    /// <param name="commManager">Communication manager used for communication with network.</param>
    public BriretecDevice(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Provides a list of memory banks that this node feature uses.
    /// </summary>
    /// <returns>List of memory banks used by this class only. </returns>
    /// <remarks>If a given bank is used by another feature designed to work in parallel with this class, it need not be included here.</remarks>
    public override List<UInt16> UsedMemoryBanks()
    {
        // Banks 7 (PWM) and 8 (BRIRETEC value) are the ones this class locks and writes; bank 9 is only
        // read.
        return new List<UInt16>() { 7, 8 };
    }

    /// <summary>
    /// Sends all commands to read the configuration of this feature.
    /// </summary>
    /// <param name="node">Node to which to send the commands, passed on to the lower-level communication layer methods.</param>
    protected override void RequestLanralinState(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(0x9, 0xa, 0x0, OnLanralinStateReply, node);
        // The 0xA reply has to be handled before this 0xB reply, because OnLanralinStateReply reads the
        // flag that the 0xA reply stores.
        base.ReadMemoryBank(0x9, 0xb, 0x4, OnLanralinStateReply, node);
    }

    /// <summary>
    /// Your custom code for your command - Parse DC 0x09 'CCO Feature Info', Address 0x0A (LANRALIN Feature Enabled/Disabled for LED Specific Mode) and add the
    /// DataRow to appropriate DataTable.
    /// </summary>
    /// <param name="message">Communication Message containing Datalink Command, Command Response Address and associated data from the node.</param>
    protected override void OnLanralinStateReply(CommunicationMessage message)
    {
        // Replies with any other datalink command add no row.
        if (message.DC == 9)
        {
            Byte[] data;
            bool enabled;
            // Add LANRALIN information
            switch (message.Addr)
            {
                case 0x0A:
                    data = message.Data;
                    // The flag is set only when byte 1 is exactly 0x4; any other value clears it,
                    // and later 0xB replies use that result.
                    _LANRALIN_ENABLED_VALUE = data[1] == 0x4;
                    break;
                case 0xB:
                    data = message.Data;
                    // Little-endian on the usual platforms, so data[1] is the low byte and data[2]
                    // the high byte.
                    UInt16 inputLevel = BitConverter.ToUInt16(data, 1);
                    // A row is true only if the 0xA flag is set and the input level is non-zero.
                    enabled = _LANRALIN_ENABLED_VALUE ? inputLevel > 0 : false;
                    base.FeatureData[Utility.FeatureSet.Briretec.LanralinEnabled].Rows.Add(enabled);
                    break;
                default:
                    // can't parse message as it doesn't contain a relevant address
                    return;
            }
        }
    }

    /// <summary>
    /// Sends all commands to read the LANRALIN Value configuration of this feature. 
    /// </summary>
    /// <param name="node">Node to which to send the commands, passed on to the communication layer methods.</param>
    protected override void RequestLanralinValue(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(0x9, 0xB, 0x4, OnLanralinValueReply, node);
    }

    /// <summary>
    /// Your custom code for your command - Parse DC 0x09 'CCO Feature Info', Address 0xB (LANRALIN Value) and add the
    /// DataRow to appropriate DataTable.
    /// </summary>
    /// <param name="message">Communication Message containing Datalink Command, Command Response Address and associated data from the node.</param>
    protected override void OnLanralinValueReply(CommunicationMessage message)
    {
        Byte[] data = (Byte[])message.Data.Clone();
        // A copy is reversed, so message.Data itself is left as received; the offset-1 read below
        // takes bytes from the reversed order.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }
        UInt16 value = BitConverter.ToUInt16(data, 1);
        base.FeatureData[Utility.FeatureSet.Briretec.LanralinValue].Rows.Add(value);
    }

    /// <summary>
    /// Sends all commands to write the configuration of this feature.
    /// </summary>
    /// <param name="featureEnabled">Feature enabled, on or off.</param>
    /// <param name="pwmWidthValue">Decimal value of the PWM pulse width.</param>
    /// <param name="node">Node to which to send the commands, passed on to the lower-level communication layer methods.</param>
    protected override void WritePwmSettings(Boolean featureEnabled, Int32 pwmWidthValue, NetworkLayout.NetworkNode node)
    {
        // The period is always 0x1900 (6400); in little-endian order its bytes are 0x00 and 0x19.
        Byte[] pwmPeriod = BitConverter.GetBytes(Convert.ToUInt16(0x1900));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriod);
        }
        Byte[] pwmWidthBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmWidthBytes);
        }
        // data[3] and data[5] are never set and stay zero in the write.
        Byte[] data = new Byte[6];
        data[1] = pwmPeriod[1]; // PWMPeriod[31:24]
        data[0] = pwmPeriod[0]; // PWMPeriod[23:16]
        data[4] = pwmWidthBytes[1]; // PWMPulseWidth[15:8]
        // Enabling ORs in bits 1 to 3. Disabling keeps only bits 0, 2 and 3. Example: width 0x0130
        // gives low byte 0x30, which becomes 0x3E when enabled and 0x00 when disabled.
        data[2] = featureEnabled ? (Byte)(pwmWidthBytes[0] | 0x0E) : (Byte)(pwmWidthBytes[0] & 0x0D); // 0x0E == 1110b
        // The write sits between unlock and lock, so the bank is locked again after the write.
        base.UnlockMemoryBank(0x7, node);
        base.WriteMemoryBank(0x7, 0x6, data, node);
        base.LockMemoryBank(0x7, node);
    }

    /// <summary>
    /// Your custom code for your command - Parse 'PWM Output Control' (PWM Access Control) and add the
    /// DataRow to appropriate DataTable.
    /// </summary>
    /// <param name="message">Communication Message containing Datalink Command, Command Response Address and associated data from the node.</param>
    protected override void OnPwmSettingsReply(CommunicationMessage message)
    {
        Byte[] pwmPeriod = new Byte[4], pwmWidth = new Byte[4];
        Boolean pwmEnabled;
        Byte[] data = message.Data;
        // Extract Pwm Period and width
        pwmPeriod[1] = data[1]; // PWMPeriod[31:24]
        pwmPeriod[0] = data[0]; // PWMPeriod[23:16]
        pwmWidth[1] = data[4]; // PWMPulseWidth[15:8]
        pwmWidth[0] = data[2]; // PWMPulseWidth[7:0]
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriod);
            Array.Reverse(pwmWidth);
        }
        // The BitArray covers all 4 bytes, 32 bits. The enabled flag is bit 1 of the low width byte,
        // which is pwmWidth[0] on little-endian hosts and pwmWidth[3] after the reversal.
        BitArray bits = new BitArray(pwmWidth);
        // extract Enabled
        pwmEnabled = bits[BitConverter.IsLittleEndian ? 1 : 25];
        // This mask is applied after the BitArray was built, so the enabled bit read above is not
        // affected by it.
        pwmWidth[0] = (Byte)(pwmWidth[0] & 0x0D);

        // ToInt16 joins the two filled bytes of each array, and the result is signed.
        base.FeatureData[Utility.FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriod, BitConverter.IsLittleEndian ? 0 : 2));
        base.FeatureData[Utility.FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmWidth, BitConverter.IsLittleEndian ? 0 : 2));
        base.FeatureData[Utility.FeatureSet.Briretec.PwmEnabled].Rows.Add(pwmEnabled);
    }

    /// <summary>
    /// Sends all commands to write the Value configuration of this feature. 
    /// </summary>
    /// <param name="enabled">True for Feature enabled, false for disabled.</param>
    /// <param name="value">Decimal value of the Feature value.</param>
    /// <param name="node">Node to which to send the commands, passed on to the lower-level communication layer methods.</param>
    protected override void WriteBriretecValue(Boolean enabled, Int32 value, NetworkLayout.NetworkNode node)
    {
        // Convert.ToByte(bool) gives 1 or 0. The cast keeps only the low 8 bits of value, so 300
        // is written as 44.
        Byte[] data = new Byte[] { Convert.ToByte(enabled), (Byte)value, 0x0, 0x0 };
        base.UnlockMemoryBank(0x8, node);
        base.WriteMemoryBank(0x8, 0x6, data, node);
        base.LockMemoryBank(0x8, node);
    }

    /// <summary>
    /// Sends all commands to read the PWM configuration of this feature. 
    /// </summary>
    /// <param name="node">Node to which to send the commands, passed on to the lower-level communication layer methods.</param>
    protected override void RequestPwmSettings(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(0x7, 0x6, 0x6, OnPwmSettingsReply, node);
    }

    /// <summary>
    /// Sends all commands to read the Manual Value configuration of this feature. 
    /// </summary>
    /// <param name="node">Node to which to send the commands, passed on to the lower-level communication layer methods.</param>
    protected override void RequestBriretecValue(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(0x8, 0xa, 0x0, OnBriretecValueReply, node);
    }

    /// <summary>
    /// Your custom code for your command - Parse the feature value and add the
    /// DataRow to appropriate DataTable.
    /// </summary>
    /// <param name="message">Communication Message containing Datalink Command, Command Response Address and associated data from the node.</param>
    protected override void OnBriretecValueReply(CommunicationMessage message)
    {
        // Only byte 1 of the reply is used.
        Byte value = message.Data[1];
        base.FeatureData[Utility.FeatureSet.Briretec.Value].Rows.Add(value);
    }

    /// <summary>
    /// Sends all commands to read the Enabled configuration of this feature. 
    /// </summary>
    /// <param name="node">Node to which to send the commands, passed on to the lower-level communication layer methods.</param>
    protected override void RequestBriretecEnabled(NetworkLayout.NetworkNode node)
    {
        base.ReadMemoryBank(0x8, 0x6, 0x0, OnBriretecEnabledReply, node);
    }

    /// <summary>
    /// Your custom code for your command - Parse the feature enabled state and add the
    /// DataRow to appropriate DataTable.
    /// </summary>
    /// <param name="message">Communication Message containing Datalink Command, Command Response Address and associated data from the node.</param>
    protected override void OnBriretecEnabledReply(CommunicationMessage message)
    {
        Byte enabled = message.Data[1];
        // The stored row is false when byte 1 is zero, and true for any other value.
        base.FeatureData[Utility.FeatureSet.Briretec.Enabled].Rows.Add(enabled != 0);
    }
}
