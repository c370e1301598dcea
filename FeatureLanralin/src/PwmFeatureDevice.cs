using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Automatic outlet control feature.
/// </summary>
internal class PwmFeatureDevice : LanralinPwmScript2
{
    public PwmFeatureDevice(ICommunicationManager commManager)
        : base(commManager)
    { }

    #region Public_Methods_Region

    /// <summary>
    /// Lists the banks this feature reads and writes, matching the bank numbers used below.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)ConstantTable.ol(6), (ushort)ConstantTable.ol(7) };
    }

    #endregion

    #region Protected_Methods_Region

    protected override void ReadFeatureBanks(NetworkNode node)
    {
        // The two reads share one handler, which tells them apart by message.Addr. Their order
        // matters because the second result depends on the flag set by the first.
        ReadMemoryBank((ushort)ConstantTable.ol(7), 
            (byte)ConstantTable.ol(8), 
            (byte)ConstantTable.ol(0), 
            HandleEnabledMessage, 
            node);

        ReadMemoryBank((ushort)ConstantTable.ol(7),
            (byte)ConstantTable.ol(9), 
            (byte)ConstantTable.ol(3), 
            HandleEnabledMessage, 
            node);
    }

    /// <summary>
    /// Performs any action necessary to prepare the feature to be in a state where data is able to be extracted from it.
    /// </summary>
    protected override void PrepareToAqData(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ol(7),
            (byte)ConstantTable.ol(9),
            (byte)ConstantTable.ol(3),
            HandleValueMessage,
            node);

    }

    /// <summary>
    /// Performs a certain action to gather any data functionally related to the feature.
    /// </summary>
    protected override void PerformFeatureAQ(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.ol(6),
            (byte)ConstantTable.ol(5),
            (byte)ConstantTable.ol(5),
            HandlePwmStatusMessage,
            node);
    }

    protected override void SetFeatureEnabled(bool enabled, NetworkNode node)
    {
        byte enabledValue = (byte)(enabled ? ConstantTable.ol(3) : ConstantTable.ol(1));
        // Each write is bracketed by unlock and lock on the same bank. Dropping the lock leaves
        // the bank writable after the call.
        UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
        WriteMemoryBank((ushort)ConstantTable.ol(7), (byte)ConstantTable.ol(8), new[] { enabledValue }, node);
        LockMemoryBank((ushort)ConstantTable.ol(7), node);
    }

#endregion

    #region Private_Methods_Region
    protected override void WriteValueBank(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values outside 0..65535. In that case
        // nothing is written and the bank is never unlocked.
        byte[] pwmVal = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            // The device expects this value high byte first. On little-endian hosts GetBytes
            // yields the low byte first, so it is reversed, e.g. 0x1234 becomes { 0x12, 0x34 }.
            Array.Reverse(pwmVal);
        }
        byte[] valueBytes = new byte[ConstantTable.ol(3)];
        valueBytes[0] = pwmVal[0];
        valueBytes[1] = pwmVal[1];
        UnlockMemoryBank((ushort)ConstantTable.ol(7), node);
        WriteMemoryBank((ushort)ConstantTable.ol(7), 
            (byte)ConstantTable.ol(9), 
            valueBytes, 
            node);
        LockMemoryBank((ushort)ConstantTable.ol(7), node);
    }


    /// <summary>
    /// Enables/Disables the Automatic Outlet Control with a PWM feature.
    /// </summary>
    /// <param name="featureEnabled">If true, the LANRALIN-PWM feature gets enabled, else it gets disabled.</param>
    /// <param name="pwmWidthValue">The width of the PWM value to write to the device, if it should get enabled.</param>
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The field half is always stored little-endian: on a big-endian host the bytes are
        // reversed so index 0 holds the low byte. Note that WriteValueBank does the opposite and
        // stores its value big-endian.
        byte[] pwmFieldValue = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.ol(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmFieldValue);
        }
        byte[] pwmValueByteArr = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmValueByteArr);
        }
        byte[] pwmWriteValue = new byte[ConstantTable.ol(5)];

        pwmWriteValue[0] = pwmFieldValue[0];
        pwmWriteValue[1] = pwmFieldValue[1];

        pwmWriteValue[ConstantTable.ol(3)] = pwmValueByteArr[0];
        // The top byte of the width carries the enable flag, which is set or cleared by masking. A
        // width large enough to reach that bit is therefore altered by the flag.
        pwmWriteValue[ConstantTable.ol(10)] = featureEnabled ? (byte)(pwmValueByteArr[1] | ConstantTable.ol(12)) : (byte)(pwmValueByteArr[1] & ConstantTable.ol(11));
        UnlockMemoryBank((ushort)ConstantTable.ol(6), node);
        WriteMemoryBank((ushort)ConstantTable.ol(6), (byte)ConstantTable.ol(5), pwmWriteValue, node);
        LockMemoryBank((ushort)ConstantTable.ol(6), node);
    }

    /// <summary>
    /// Processes the LANRALIN enabled object and adds it to the data this object holds.
    /// </summary>
    /// <param name="message">This object holds the LANRALIN-value data.</param>
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantTable.ol(7))
        {
            if (message.Addr == ConstantTable.ol(8))
            {
                _enabledValue = message.Data[0] == ConstantTable.ol(3);
            }
            else if (message.Addr == ConstantTable.ol(9))
            {
                // LANRALIN PWM enabled value, stored high byte first as WriteValueBank writes it
                ushort pwmFieldValue = (ushort)((message.Data[0] << 8) | message.Data[1]);
                // Relies on the message at the other address having been handled first so that
                // _enabledValue is current. ReadFeatureBanks requests them in that order.
                bool pwmEnabledValue = _enabledValue && pwmFieldValue != ConstantTable.ol(2);
                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(pwmEnabledValue);
            }
        }
    }

    
    protected override void HandleValueMessage(CommunicationMessage message)
    {
        byte[] lightValue = message.Data;
        // The device sends this value high byte first. This reverses message.Data in place, so any
        // other holder of that array sees the changed order.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(lightValue);
        }
        int lightValueShort = BitConverter.ToUInt16(lightValue, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(lightValueShort);
    }


    /// <summary>
    /// Processes the PWM value object and adds it to the data this object holds.
    /// </summary>
    /// <param name="message">This object holds the PWM-value data.</param>
    protected override void HandlePwmStatusMessage(CommunicationMessage message)
    {
        byte[] pwmPeriodValue;
        byte[] pwmPulseWidthValue;
        bool pwmEnabled;
        byte[] messageData = message.Data;

        pwmPeriodValue = new byte[ConstantTable.ol(3)];
        pwmPeriodValue[0] = messageData[0];
        pwmPeriodValue[1] = messageData[1];
        pwmPulseWidthValue = new byte[ConstantTable.ol(3)];
        pwmPulseWidthValue[0] = messageData[ConstantTable.ol(3)];
        pwmPulseWidthValue[1] = messageData[ConstantTable.ol(10)];
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriodValue);
            Array.Reverse(pwmPulseWidthValue);
        }
        // BitArray numbers its bits from the lowest bit of element 0, so the last index is the
        // highest bit of the last byte. That bit is the enable flag written by WritePwmSettings.
        System.Collections.BitArray pwmBitArray = new System.Collections.BitArray(pwmPulseWidthValue);
        pwmEnabled = pwmBitArray[pwmBitArray.Length - 1];

        // Masking strips the enable flag from the width's high byte before the width is stored:
        // index 1 on a little-endian host, index 0 after the big-endian reversal.
        int pwmHighIndex = BitConverter.IsLittleEndian ? 1 : 0;
        pwmPulseWidthValue[pwmHighIndex] = (byte)(pwmPulseWidthValue[pwmHighIndex] & ConstantTable.ol(11));

        // Add the data to the chosen FeatureData-property.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriodValue, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmPulseWidthValue, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }

    #endregion
}
