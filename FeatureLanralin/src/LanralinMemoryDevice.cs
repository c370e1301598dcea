using System;
using System.Collections;
using System.Collections.Generic;
using NetworkLayout;
using CommLayerInterface;
using CommLayer;
using Utility;

/// <summary>
/// The Lanralin feature interacts with nodes on the network through their memory banks, including their PWM settings.
/// </summary>
internal class LanralinMemoryDevice : BankedMemoryDevice
{
    #region PARAMETERS
    /// <summary>
    /// The lanralin node constructor
    /// </summary>
    /// <param name="commManager">An interface to communicate with nodes on the network</param>
    public LanralinMemoryDevice(ICommunicationManager commManager) : base(commManager) { }
    #endregion PARAMETERS

    #region OVERRIDDEN

    /// <summary>
    /// Gets a list of all the memory banks used by this feature
    /// </summary>
    /// <returns>A list of memory banks the feature uses</returns>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (UInt16)ConstantTable.ol(6), (UInt16)ConstantTable.ol(7) };
    }

    /// <summary>
    /// Reads the enable state and the value of this feature
    /// </summary>
    /// <param name="node">The selected node</param>
    protected override void ReadConfigBanks(NetworkNode node)
    {
        // The enable byte is read first so that HandleEnabledMessage has _enabledValue ready when
        // the value reply comes in; this depends on the replies arriving in the order they were
        // sent.
        ReadMemoryBank((UInt16)ConstantTable.ol(7),
                            (Byte)ConstantTable.ol(8),
                            (Byte)1,
                            HandleEnabledMessage,
                            node);
        ReadMemoryBank((UInt16)ConstantTable.ol(7),
                            (Byte)ConstantTable.ol(9),
                            (Byte)ConstantTable.ol(3),
                            HandleEnabledMessage,
                            node);
    }

    /// <summary>
    /// Reads the feature value
    /// </summary>
    /// <param name="node">The selected node</param>
    protected override void ReadFeatureValue(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.ol(7),
                            (Byte)ConstantTable.ol(9),
                            (Byte)ConstantTable.ol(3),
                            HandleValueMessage,
                            node);
    }

    /// <summary>
    /// Reads all PWM values
    /// </summary>
    /// <param name="node">The selected node</param>
    protected override void GetPwmValues(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantTable.ol(6),
                            (Byte)ConstantTable.ol(5),
                            (Byte)ConstantTable.ol(5),
                            HandlePwmMessage,
                            node);
    }

    /// <summary>
    /// Sets the enable value in the node's memory bank
    /// </summary>
    /// <param name="enabled">True for enabling the feature, false for disabling</param>
    /// <param name="node">The IoT node</param>
    protected override void SetFeatureEnabled(bool enabled, NetworkNode node)
    {
        // The enable byte written here is the same value HandleEnabledMessage compares against to
        // report enabled.
        byte x = (Byte)(enabled ? ConstantTable.ol(3) : 0);

        // Unlock the bank for this operation
        UnlockMemoryBank((UInt16)ConstantTable.ol(7), node);

        // Write the new value
        WriteMemoryBank((UInt16)ConstantTable.ol(7),
            (Byte)ConstantTable.ol(8), new byte[] { x }, node);

        // Lock the memory bank again
        LockMemoryBank((UInt16)ConstantTable.ol(7), node);
    }

    /// <summary>
    /// Writes a 16-bit value to the node's memory bank
    /// </summary>
    /// <param name="value">The 16-bit value to write</param>
    /// <param name="node">The IoT node</param>
    protected override void WriteWordToBank(int value, NetworkNode node)
    {
        // The value must be in 0..65535, or Convert.ToUInt16 throws before the bank is unlocked.
        byte[] data16 = BitConverter.GetBytes(Convert.ToUInt16(value));

        // The bytes are reversed on little-endian hosts so the word is always written high byte
        // first.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data16);
        }

        byte[] x = new byte[ConstantTable.ol(3)];
        x[0] = data16[0];
        x[1] = data16[1];

        // Unlock the bank for this operation
        UnlockMemoryBank((UInt16)ConstantTable.ol(7), node);

        // Write the new value
        WriteMemoryBank((UInt16)ConstantTable.ol(7),
            (Byte)ConstantTable.ol(9), x, node);

        // Lock the memory bank again
        LockMemoryBank((UInt16)ConstantTable.ol(7), node);
    }

    /// <summary>
    /// Writes the PWM period, the PWM width and the enable bit to the node's memory bank
    /// </summary>
    /// <param name="featureEnabled">True for enabling the feature, false for disabling</param>
    /// <param name="pwmWidthValue">PWM width value</param>
    /// <param name="node">The IoT node</param>
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The period is always the fixed ol(4), so only the width and enable bit are set by the
        // caller.
        byte[] periodData16 = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.ol(4)));    // 16 bit value

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodData16);
        }

        // Convert.ToUInt16 throws OverflowException for a negative width or one above 65535.
        byte[] data16 = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));    // 16 bit value

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(data16);
        }

        // The bank holds the period word followed by the width word, and the highest bit of the
        // width doubles as the enable bit, so a width must fit in the remaining bits.
        byte[] x = new byte[ConstantTable.ol(5)];

        x[0] = periodData16[0];
        x[1] = periodData16[1];
        x[ConstantTable.ol(3)] = data16[0];

        // Set or clear the enable bit together with the width
        x[ConstantTable.ol(10)] = featureEnabled
            ? (Byte)(data16[1] | ConstantTable.ol(12))
            : (Byte)(data16[1] & ConstantTable.ol(11));

        // Unlock the bank for this operation
        UnlockMemoryBank((UInt16)ConstantTable.ol(6), node);

        // Write the new value
        WriteMemoryBank((UInt16)ConstantTable.ol(6),
            (Byte)ConstantTable.ol(5), x, node);

        // Lock the memory bank again
        LockMemoryBank((UInt16)ConstantTable.ol(6), node);
    }
    #endregion OVERRIDDEN

    #region MESSAGES

    /// <summary>
    /// Updates the Enabled data table
    /// </summary>
    /// <param name="message">A message from the network node</param>
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // Both reads in ReadConfigBanks share this handler; the enable byte reply only updates
        // state, and the value reply adds the table row.
        if (message.DC == ConstantTable.ol(7) && message.Addr == ConstantTable.ol(8))
        {
            _enabledValue = (message.Data[0] == ConstantTable.ol(3));
            return;
        }

        if (message.DC != ConstantTable.ol(7))
        {
            return;
        }

        if (message.Addr != ConstantTable.ol(9))
        {
            return;
        }

        // This word is read high byte first, as HandleValueMessage reads the same bank and
        // address; a change to one side should be checked against the other.
        ushort value = (ushort)((message.Data[0] << 8) | message.Data[1]);

        // The feature counts as enabled only when the earlier enable reply was set and the value
        // differs from ol(2); if the enable reply has not arrived yet, the previous _enabledValue
        // is used.
        bool featureState = _enabledValue && value != ConstantTable.ol(2);

        base.FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(featureState);
    }

    /// <summary>
    /// Updates the data table with the PWM values
    /// </summary>
    /// <param name="message">A message from the network node</param>
    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] period = new byte[ConstantTable.ol(3)];
        period[0] = data[0];
        period[1] = data[1];

        byte[] pulse = new byte[ConstantTable.ol(3)];
        pulse[0] = data[ConstantTable.ol(3)];
        pulse[1] = data[ConstantTable.ol(10)];

        // The node sends each word low byte first, as WritePwmSettings writes it; the reverse
        // happens only on big-endian hosts, so each word is read in host order.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(period);
            Array.Reverse(pulse);
        }

        BitArray bitMask = new BitArray(pulse);

        // After the optional reverse, the last bit of the BitArray is the most significant bit of
        // the high byte as sent by the node, which WritePwmSettings uses as the enable flag.
        bool enabled = bitMask[bitMask.Length - 1];

        pulse[1] = (Byte)(pulse[1] & ConstantTable.ol(11));

        // The width's top bit carries the enable flag, so it is cleared from the high byte before
        // conversion; clearing it in pulse[1] only has that effect where the arrays are
        // little-endian after the swap above.
        base.FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(period, 0));
        base.FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pulse, 0));
        base.FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(enabled);
    }

    /// <summary>
    /// Updates the data table with the LANRALIN value
    /// </summary>
    /// <param name="message">A message from the network node</param>
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] b = message.Data;
        // This reverses message.Data in place, so every other reader of the same message will see
        // the swapped bytes.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(b);
        }

        int value = BitConverter.ToUInt16(b, 0);

        // Add to the table
        base.FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
    }
    #endregion MESSAGES
}
