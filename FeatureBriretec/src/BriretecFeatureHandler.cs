using System;
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility.FeatureSet;

internal class BriretecFeatureHandler : FeatureHandlerBase
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager">Communication manager for sending messages</param>
    public BriretecFeatureHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Return the list of memory banks used by this feature.
    /// </summary>
    /// <returns>List of memory banks</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)IntConstants.Get(7), (ushort)IntConstants.Get(8) };
    }

    /// <summary>
    /// Asynchronously retrieves the LANRALIN function and button status for the specified network node.
    /// </summary>
    /// <param name="node">The network node for which to retrieve the status.</param>
    protected override void ReadLanralinStatus(NetworkNode node)
    {
        // Both reads share one callback, and HandleLanralinStatusMessage tells them apart by bank and
        // address. The flag read comes first because the value read depends on it.
        ReadMemoryBank((ushort)IntConstants.Get(9), (byte)IntConstants.Get(10), (byte)1, OnLanralinStatusReceived, node);
        ReadMemoryBank((ushort)IntConstants.Get(9), (byte)IntConstants.Get(11), (byte)IntConstants.Get(4), OnLanralinStatusReceived, node);
    }

    /// <summary>
    /// Processes the response from reading the LANRALIN function and button status.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected override void HandleLanralinStatusMessage(CommunicationMessage message)
    {
        if (message.DC == IntConstants.Get(9) && message.Addr == IntConstants.Get(10))
        {
            // The LANRALIN status reads rely on this flag arriving before the second response is
            // handled. It is kept in a field so the second callback can use it, so the order of
            // the two reads in ReadLanralinStatus matters.
            _LANRALIN_ENABLED_VALUE = message.Data[0] == IntConstants.Get(4);
            return;
        }
        if (message.DC == IntConstants.Get(9) && message.Addr == IntConstants.Get(11))
        {
            int received_value = BitConverter.ToUInt16(message.Data, 0);
            // The function counts as enabled only when the stored flag is set and the second
            // reading differs from the constant it is compared to here.
            bool value = _LANRALIN_ENABLED_VALUE && received_value != IntConstants.Get(12);
            FeatureData[Briretec.LanralinEnabled].Rows.Add(value);
        }
    }

    /// <summary>
    /// Asynchronously retrieves the LANRALIN value for the specified network node.
    /// </summary>
    /// <param name="node">The network node for which to retrieve the value.</param>
    protected override void ReadLanralinValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntConstants.Get(9), (byte)IntConstants.Get(11), (byte)IntConstants.Get(4), OnLanralinValueReceived, node);
    }

    /// <summary>
    /// Processes the response from reading the LANRALIN value.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected override void HandleLanralinValueMessage(CommunicationMessage message)
    {
        byte[] data = new byte[] { message.Data[0], message.Data[1] };

        if (BitConverter.IsLittleEndian)
        {
            // The device value arrives big-endian in the first two bytes, so it is reversed on
            // little-endian hosts. This reverses a copy of them, not message.Data.
            Array.Reverse(data);
        }

        int value = BitConverter.ToUInt16(data, 0);

        FeatureData[Briretec.LanralinValue].Rows.Add(value);
    }

    /// <summary>
    /// Writes the PWM settings (enable bit and pulse width).
    /// </summary>
    /// <param name="featureEnabled">True if PWM should be enabled</param>
    /// <param name="pwmWidthValue">Pulse width</param>
    /// <param name="node">CAN node</param>
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The subarea and pulse width are written high byte first, so they are reversed on
        // little-endian hosts.
        byte[] memControlSubarea = BitConverter.GetBytes(Convert.ToUInt16(IntConstants.Get(3)));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(memControlSubarea);
        }
        // Convert.ToUInt16 throws OverflowException for widths below 0 or above 65535.
        byte[] pulseWidth = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(pulseWidth);
        }
        byte[] data = new byte[IntConstants.Get(6)];
        data[0] = memControlSubarea[0];
        data[1] = memControlSubarea[1];
        data[IntConstants.Get(4)] = pulseWidth[0];
        // The enable flag shares the second pulse-width byte. OR sets the flag bits and AND clears
        // them, leaving the width bits unchanged. HandlePwmStatusMessage reads the flag back from
        // the top bit of this byte.
        data[IntConstants.Get(2)] = featureEnabled ? (byte)(pulseWidth[1] | IntConstants.Get(14)) : (byte)(pulseWidth[1] & IntConstants.Get(13));

        // The write sits between unlock and lock, so the bank is left locked again after each
        // write.
        UnlockMemoryBank((ushort)IntConstants.Get(7), node);
        WriteMemoryBank((ushort)IntConstants.Get(7), (byte)IntConstants.Get(6), data, node);
        LockMemoryBank((ushort)IntConstants.Get(7), node);
    }

    ///<summary>
    /// Retrieves the pwm status for the specified network node
    /// </summary>
    /// <param name="node">The network node for which to retrieve the pwm status</param>
    protected override void ReadPwmStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntConstants.Get(7), (byte)IntConstants.Get(6), (byte)IntConstants.Get(6), HandlePwmStatusMessage, node);
    }

    /// <summary>
    /// Processes the response from reading the PWM period, pulse width and enable bit.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected override void HandlePwmStatusMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;
        byte[] period = new byte[IntConstants.Get(4)];
        period[0] = data[0];
        period[1] = data[1];
        byte[] pulseWidth = new byte[IntConstants.Get(4)];
        pulseWidth[0] = data[IntConstants.Get(4)];
        pulseWidth[1] = data[IntConstants.Get(2)];
        if (BitConverter.IsLittleEndian)
        {
            // Only the two filled bytes are swapped, so ToInt16 at offset 0 reads them.
            Array.Reverse(period, 0, 2);
        }
        BitArray bits = new BitArray(pulseWidth);
        // BitArray numbers bits from the least significant bit of byte 0, so the last index is the
        // top bit of pulseWidth[1], which holds the enable flag.
        bool enabled = bits[bits.Length - 1];
        // The flag bit is masked off so the reported pulse width contains only the width bits.
        pulseWidth[1] = (byte)(pulseWidth[1] & IntConstants.Get(13));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(pulseWidth, 0, 2);
        }
        FeatureData[Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(period, 0));
        FeatureData[Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pulseWidth, 0));
        FeatureData[Briretec.PwmEnabled].Rows.Add(enabled);
    }

    /// <summary>
    /// Writes the enabled flag and the value.
    /// </summary>
    /// <param name="enabled">True if the function should be enabled</param>
    /// <param name="value">Value to write</param>
    /// <param name="node">CAN node</param>
    protected override void WriteEnabledAndValue(bool enabled, int value, NetworkNode node)
    {
        byte[] data = new byte[IntConstants.Get(4)];
        // Convert.ToByte stores true as 1 and false as 0, which matches the value == 1 test in
        // HandleEnabledMessage.
        data[0] = Convert.ToByte(enabled);
        // Only the low byte of value is written. For example, 300 is stored as 44.
        data[1] = (byte)value;

        // The write sits between unlock and lock, as in WritePwmSettings, so the bank is relocked
        // after each write.
        UnlockMemoryBank((ushort)IntConstants.Get(8), node);
        WriteMemoryBank((ushort)IntConstants.Get(8), (byte)IntConstants.Get(6), data, node);
        LockMemoryBank((ushort)IntConstants.Get(8), node);
    }

    /// <summary>
    /// Asynchronously retrieves the value for the specified network node.
    /// </summary>
    /// <param name="node">The network node for which to retrieve the value.</param>
    protected override void ReadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntConstants.Get(8), (byte)IntConstants.Get(10), (byte)1, HandleValueMessage, node);
    }

    /// <summary>
    /// Processes the response from reading the value.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte value = message.Data[0];
        FeatureData[Briretec.Value].Rows.Add(value);
    }

    /// <summary>
    /// Asynchronously retrieves the enabled flag for the specified network node.
    /// </summary>
    /// <param name="node">The network node for which to retrieve the flag.</param>
    protected override void ReadEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)IntConstants.Get(8), (byte)IntConstants.Get(6), (byte)1, HandleEnabledMessage, node);
    }

    /// <summary>
    /// Processes the response from reading the enabled flag.
    /// </summary>
    /// <param name="message">The communication message.</param>
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        byte value = message.Data[0];
        FeatureData[Briretec.Enabled].Rows.Add(value == 1);
    }
}
