/*
 * Reads and writes device memory banks through the base class's ReadMemoryBank, WriteMemoryBank,
 * UnlockMemoryBank and LockMemoryBank calls, and turns the replies into rows of FeatureData. Each
 * Set method issues a read and names the handler that will decode the reply. Each handler picks
 * bytes out of message.Data and adds one row to the matching feature table. The two Apply methods
 * build a byte payload and write it between an unlock and a lock of the target bank. The only
 * state shared between calls is _LANRALIN_ENABLED_VALUE, which one reply sets and the next one
 * reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Every bank number, address, length, mask and offset below comes from a ConstantTable.nc lookup
/// made once, when the type is initialized.
/// </summary>
internal class FeatureBankHandler : PwmLanralinScriptBase
{
    private static readonly ushort BRIRETEC_DEVICE_CALIBRATION_MEM_BANK = (ushort)ConstantTable.nc(7);
    private static readonly ushort BRIRETEC_BSL_MEM_BANK = (ushort)ConstantTable.nc(8);
    private static readonly ushort NON_BRIRETEC_DEVICE_MEM_BANK = (ushort)ConstantTable.nc(9);

    private static readonly byte BRIRETEC_LANRALIN_ENABLE_ADDR = (byte)ConstantTable.nc(10);
    private static readonly byte BRIRETEC_LANRALIN_ADDRESS = (byte)ConstantTable.nc(11);
    private static readonly byte BRIRETEC_LANRALIN_VALUE_LENGTH = (byte)ConstantTable.nc(0);
    private static readonly byte BRIRETEC_LANRALIN_ADDR_LENGTH = (byte)ConstantTable.nc(4);

    /// <summary>
    /// BRIRETEC_PWM_CAL is the write address in both Apply methods, even though they target
    /// different banks.
    /// </summary>
    private static readonly byte BRIRETEC_PWM_CAL = (byte)ConstantTable.nc(6);
    private static readonly byte BRIRETEC_PWM_PAYLOAD_LENGTH = (byte)ConstantTable.nc(6);
    private static readonly int BRIRETEC_DEVICE_CAL_PAYLOAD_LENGTH = ConstantTable.nc(6);

    private static readonly byte BRIRETEC_INTEGER_DEFAULT_ADDRESS = (byte)ConstantTable.nc(10);
    private static readonly byte BRIRETEC_OSC_ADDRESS_LENGTH = (byte)ConstantTable.nc(0);
    private static readonly byte BRIRETEC_BOOLEAN_DEFAULT_ADDRESS = (byte)ConstantTable.nc(6);
    private static readonly byte BRIRETEC_ENABLE_ADDRESS_LENGTH = (byte)ConstantTable.nc(0);
    private static readonly int BRIRETEC_BOOLEAN_DEFAULT_VALUE = ConstantTable.nc(0);
    private static readonly int BRIRETEC_BSL_PAYLOAD_LENGTH = ConstantTable.nc(4);

    private static readonly int BRIRETEC_SELECTABLE_ENABLED_VALUE = ConstantTable.nc(3);
    private static readonly int BRIRETEC_PWM_ENABLE_MASK = ConstantTable.nc(14);
    private static readonly int BRIRETEC_PWM_DISABLE_MASK = ConstantTable.nc(13);
    private static readonly int BRIRETEC_PWM_PULSE_LENGTH = ConstantTable.nc(4);
    private static readonly int BRIRETEC_PWM_ENABLE_BIT_OFFSET = ConstantTable.nc(0);

    private static readonly int LANRALIN_ENABLED_VALUE = ConstantTable.nc(4);
    private static readonly int LANRALIN_DISABLED_VALUE = ConstantTable.nc(12);

    /// <summary>
    /// These are used as byte indexes into reply data and payloads, not as lengths. For example,
    /// PWM_PULSE_LENGTH and PWM_ENABLE_MASK_CONFIG both select single bytes.
    /// </summary>
    private static readonly int LANRALIN_VALUE = ConstantTable.nc(1);
    private static readonly int BRIRETEC_VALID_DATA_LOCATION = ConstantTable.nc(1);
    private static readonly int PWM_PULSE_START = ConstantTable.nc(1);
    private static readonly int PWM_PULSE_LENGTH = ConstantTable.nc(0);
    private static readonly int PWM_PERIOD_START = ConstantTable.nc(4);
    private static readonly int PWM_ENABLE_MASK_CONFIG = ConstantTable.nc(2);

    /// <summary>
    /// Holds the flag decoded from the enable-address reply until the address reply arrives. It
    /// persists across nodes because the handler only overwrites it.
    /// </summary>
    bool _LANRALIN_ENABLED_VALUE = false;

    public FeatureBankHandler(CommLayer.ICommunicationManager commManager)
        : base(commManager)
    {
    }

    /// <summary>
    /// Only the banks this handler writes are listed; NON_BRIRETEC_DEVICE_MEM_BANK is only read, so it
    /// is not included.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { BRIRETEC_DEVICE_CALIBRATION_MEM_BANK, BRIRETEC_BSL_MEM_BANK };
    }

    protected override void SetLanralinEnabled(NetworkNode node)
    {
        // Both reads go to the same handler, which tells the replies apart by message.Addr.
        ReadMemoryBank(NON_BRIRETEC_DEVICE_MEM_BANK, BRIRETEC_LANRALIN_ENABLE_ADDR, BRIRETEC_LANRALIN_VALUE_LENGTH, HandleLanralinReadResponse, node);
        ReadMemoryBank(NON_BRIRETEC_DEVICE_MEM_BANK, BRIRETEC_LANRALIN_ADDRESS, BRIRETEC_LANRALIN_ADDR_LENGTH, HandleLanralinReadResponse, node);
    }

    protected override void HandleLanralinReadResponse(CommunicationMessage message)
    {
        // Replies from any other bank add no row.
        if (message.DC == NON_BRIRETEC_DEVICE_MEM_BANK)
        {
            if (message.Addr == BRIRETEC_LANRALIN_ENABLE_ADDR)
            {
                // Compares one byte at offset LANRALIN_VALUE against LANRALIN_ENABLED_VALUE.
                _LANRALIN_ENABLED_VALUE = message.Data[LANRALIN_VALUE] == LANRALIN_ENABLED_VALUE;
            }
            else if (message.Addr == BRIRETEC_LANRALIN_ADDRESS)
            {
                // Reads two bytes starting at LANRALIN_VALUE in the host's byte order.
                ushort value = BitConverter.ToUInt16(message.Data, LANRALIN_VALUE);

                // This relies on the enable-address reply having been handled first, because
                // _LANRALIN_ENABLED_VALUE is set from that earlier reply; SetLanralinEnabled issues the two
                // reads in that order.
                bool isLanralinEnabled = _LANRALIN_ENABLED_VALUE && (value != LANRALIN_DISABLED_VALUE);

                FeatureData[FeatureSet.Briretec.LanralinEnabled].Rows.Add(isLanralinEnabled);
            }
        }
    }

    protected override void SetLanralinValue(NetworkNode node)
    {
        // The reply is decoded by HandlePwmWriteResponse, which records a LanralinValue row.
        ReadMemoryBank(NON_BRIRETEC_DEVICE_MEM_BANK, BRIRETEC_LANRALIN_ADDRESS, BRIRETEC_LANRALIN_ADDR_LENGTH, HandlePwmWriteResponse, node);
    }

    protected override void HandlePwmWriteResponse(CommunicationMessage message)
    {
        byte[] arr = (byte[])message.Data.Clone();

        if (BitConverter.IsLittleEndian)
        {
            // A copy of message.Data is reversed, so the message's bytes stay as received.
            Array.Reverse(arr);
        }

        // Because the whole array was reversed on little-endian hosts, this decodes a big-endian
        // pair counted from the end of the reply. For example, with a four-byte reply and an
        // offset of 1, the result is data[1] as the high byte and data[2] as the low byte.
        int osc = BitConverter.ToUInt16(arr, LANRALIN_VALUE);
        FeatureData[FeatureSet.Briretec.LanralinValue].Rows.Add(osc);
    }

    protected override void ApplyPwmWidth(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The enable value is laid out as a 16-bit little-endian pair. The reversal below keeps
        // that layout the same on big-endian hosts.
        ushort writeValue = Convert.ToUInt16(BRIRETEC_SELECTABLE_ENABLED_VALUE);
        var enabledValue = BitConverter.GetBytes(writeValue);

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(enabledValue);
        }

        // Convert.ToUInt16 throws an OverflowException if pwmWidthValue is below 0 or above 65535,
        // and it does so before any bank is unlocked.
        var buffer = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(buffer);
        }

        // Only the four positions assigned below are filled; any other byte of the payload is
        // written as zero.
        var payload = new byte[BRIRETEC_DEVICE_CAL_PAYLOAD_LENGTH];
        payload[PWM_PULSE_START] = enabledValue[PWM_PULSE_START];
        payload[PWM_PULSE_LENGTH] = enabledValue[PWM_PULSE_LENGTH];
        payload[PWM_PERIOD_START] = buffer[PWM_PULSE_START];
        // The high byte of the width shares its byte with the enable flag, so the flag is set with
        // BRIRETEC_PWM_ENABLE_MASK or cleared with BRIRETEC_PWM_DISABLE_MASK rather than written separately;
        // changing either mask changes which width bits survive.
        payload[PWM_ENABLE_MASK_CONFIG] = featureEnabled ? (byte)(buffer[PWM_PULSE_LENGTH] | BRIRETEC_PWM_ENABLE_MASK) : (byte)(buffer[PWM_PULSE_LENGTH] & BRIRETEC_PWM_DISABLE_MASK);

        // The write is issued between the unlock and the lock. Reordering these calls would send
        // the write to a locked bank.
        UnlockMemoryBank(BRIRETEC_DEVICE_CALIBRATION_MEM_BANK, node);
        WriteMemoryBank(BRIRETEC_DEVICE_CALIBRATION_MEM_BANK, BRIRETEC_PWM_CAL, payload, node);
        LockMemoryBank(BRIRETEC_DEVICE_CALIBRATION_MEM_BANK, node);
    }

    /// <summary>
    /// Splits the reply into two 16-bit pairs: one for the period, and one holding the pulse width
    /// with the enable flag packed into its high byte, which is the layout that ApplyPwmWidth
    /// writes.
    /// </summary>
    protected override void HandlePwmReadResponse(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] payload = new byte[BRIRETEC_PWM_PULSE_LENGTH];
        payload[PWM_PULSE_START] = data[PWM_PULSE_START];
        payload[PWM_PULSE_LENGTH] = data[PWM_PULSE_LENGTH];

        byte[] arr = new byte[BRIRETEC_PWM_PULSE_LENGTH];
        arr[PWM_PULSE_START] = data[PWM_PERIOD_START];
        arr[PWM_PULSE_LENGTH] = data[PWM_ENABLE_MASK_CONFIG];

        // Matches the writer's little-endian layout on big-endian hosts.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(payload);
            Array.Reverse(arr);
        }

        var enabledBits = new BitArray(arr);
        // BitArray numbers bits from the least significant bit of byte 0 upward, so indexes near
        // Length address the top bits of the last byte. The flag must be read here, before the
        // next line clears it.
        bool isExtendedPulseEnabled = enabledBits[enabledBits.Length - BRIRETEC_PWM_ENABLE_BIT_OFFSET];

        // Strips the flag bits with the same mask ApplyPwmWidth uses to disable, leaving only
        // width bits to decode.
        arr[PWM_PULSE_LENGTH] = (byte)(arr[PWM_PULSE_LENGTH] & BRIRETEC_PWM_DISABLE_MASK);

        // ToInt16 is signed, so a pair whose top bit is set is recorded as a negative number.
        FeatureData[FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(payload, PWM_PULSE_START));
        FeatureData[FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(arr, PWM_PULSE_START));
        FeatureData[FeatureSet.Briretec.PwmEnabled].Rows.Add(isExtendedPulseEnabled);
    }

    protected override void ApplyValue(bool enabled, int value, NetworkNode node)
    {
        // The payload is the enabled flag as 1 or 0, followed by the value cast to a byte; only
        // its low 8 bits are stored.
        var buffer = new byte[BRIRETEC_BSL_PAYLOAD_LENGTH];
        buffer[PWM_PULSE_START] = Convert.ToByte(enabled);
        buffer[PWM_PULSE_LENGTH] = (byte)value;
        var payload = buffer;

        // Uses the same unlock, write, lock order as ApplyPwmWidth, but on the BSL bank.
        UnlockMemoryBank(BRIRETEC_BSL_MEM_BANK, node);
        WriteMemoryBank(BRIRETEC_BSL_MEM_BANK, BRIRETEC_PWM_CAL, payload, node);
        LockMemoryBank(BRIRETEC_BSL_MEM_BANK, node);
    }

    protected override void SetPwmControl(NetworkNode node)
    {
        // Reads the calibration block that ApplyPwmWidth writes, and hands it to
        // HandlePwmReadResponse.
        ReadMemoryBank(BRIRETEC_DEVICE_CALIBRATION_MEM_BANK, BRIRETEC_PWM_CAL, BRIRETEC_PWM_PAYLOAD_LENGTH, HandlePwmReadResponse, node);
    }

    protected override void SetValue(NetworkNode node)
    {
        // The reply is decoded by HandleValueWriteResponse into a Value row.
        ReadMemoryBank(BRIRETEC_BSL_MEM_BANK, BRIRETEC_INTEGER_DEFAULT_ADDRESS, BRIRETEC_OSC_ADDRESS_LENGTH, HandleValueWriteResponse, node);
    }

    protected override void HandleValueWriteResponse(CommunicationMessage message)
    {
        // Only the single byte at BRIRETEC_VALID_DATA_LOCATION is recorded; the other reply bytes are
        // ignored.
        byte value = message.Data[BRIRETEC_VALID_DATA_LOCATION];
        FeatureData[FeatureSet.Briretec.Value].Rows.Add(value);
    }

    protected override void SetEnabled(NetworkNode node)
    {
        // Reads the stored enable byte from the BSL bank for HandleEnabledReadResponse.
        ReadMemoryBank(BRIRETEC_BSL_MEM_BANK, BRIRETEC_BOOLEAN_DEFAULT_ADDRESS, BRIRETEC_ENABLE_ADDRESS_LENGTH, HandleEnabledReadResponse, node);
    }

    protected override void HandleEnabledReadResponse(CommunicationMessage message)
    {
        // Reads only one byte, at BRIRETEC_VALID_DATA_LOCATION, which is the same offset
        // HandleValueWriteResponse uses.
        byte value = message.Data[BRIRETEC_VALID_DATA_LOCATION];
        // The feature counts as enabled only when the stored byte equals
        // BRIRETEC_BOOLEAN_DEFAULT_VALUE.
        FeatureData[FeatureSet.Briretec.Enabled].Rows.Add(value == BRIRETEC_BOOLEAN_DEFAULT_VALUE);
    }
}
