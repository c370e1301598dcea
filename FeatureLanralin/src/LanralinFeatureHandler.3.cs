/*
 * Reads and writes one device feature through two memory banks: one holds an enable byte and a
 * 16-bit value, the other holds a PWM period, a pulse width and an enable flag. Each Request
 * method issues ReadMemoryBank with a handler callback, and each handler decodes the reply and
 * appends a row to a FeatureData table. Each write runs in unlock, write, lock order on its bank.
 * HandleEnabledMessage keeps state in _enabledValue, so its result for the value address depends
 * on the enable-byte reply having been handled first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;

internal class LanralinFeatureHandler : FeatureDeviceBase
{
    #region Ctor
    public LanralinFeatureHandler(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    #endregion

    /// <summary>
    /// Lists the two bank ids that the reads and writes below use.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantSource.ol(6),
            (ushort)ConstantSource.ol(7)
        };
    }

    /// <summary>
    /// The enable-byte read is issued before the value read because the value reply is combined
    /// with the flag that the first reply stores.
    /// </summary>
    protected override void RequestInitialBanks(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), (byte)ConstantSource.ol(0), HandleEnabledMessage, node);
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleEnabledMessage, node);
    }

    protected override void RequestTuning(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), (byte)ConstantSource.ol(3), HandleValueMessage, node);
    }

    protected override void RequestBoot(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), (byte)ConstantSource.ol(5), HandlePwmMessage, node);
    }

    protected override void SetEnableControl(bool enabled, NetworkLayout.NetworkNode node)
    {
        // The enabled byte is the same constant that HandleEnabledMessage compares against, so a
        // write and a later read agree.
        byte featureEnabledByte = (byte)(enabled ? ConstantSource.ol(3) : ConstantSource.ol(1));

        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        byte[] buffer = new byte[ConstantSource.ol(0)];
        buffer[ConstantSource.ol(1)] = featureEnabledByte;
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), buffer, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void WriteValue(int value, NetworkLayout.NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535. Reversing on
        // little-endian hosts puts the most significant byte first on every host.
        byte[] buffer = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(buffer);
        }

        byte[] tempBuffer = new byte[ConstantSource.ol(3)];
        tempBuffer[ConstantSource.ol(1)] = buffer[ConstantSource.ol(1)];
        tempBuffer[ConstantSource.ol(0)] = buffer[ConstantSource.ol(0)];

        UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
        WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), tempBuffer, node);
        LockMemoryBank((ushort)ConstantSource.ol(7), node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node)
    {
        // This reverses only on big-endian hosts, so PWM fields go out least significant byte
        // first, the opposite order to WriteValue.
        byte[] periodValueArray = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodValueArray);
        }

        byte[] widthvalueArray = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(widthvalueArray);
        }

        byte[] buffer = new byte[ConstantSource.ol(5)];
        buffer[ConstantSource.ol(1)] = periodValueArray[ConstantSource.ol(1)];
        buffer[ConstantSource.ol(0)] = periodValueArray[ConstantSource.ol(0)];
        buffer[ConstantSource.ol(3)] = widthvalueArray[ConstantSource.ol(1)];
        // The last width byte also carries the enable flag. OR with one mask sets it and AND with
        // another clears it, and HandlePwmMessage strips the flag with that same AND mask.
        buffer[ConstantSource.ol(10)] = featureEnabled ? (byte)(widthvalueArray[ConstantSource.ol(0)] | ConstantSource.ol(12)) : (byte)(widthvalueArray[ConstantSource.ol(0)] & ConstantSource.ol(11));

        UnlockMemoryBank((ushort)ConstantSource.ol(6), node);
        WriteMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), buffer, node);
        LockMemoryBank((ushort)ConstantSource.ol(6), node);
    }

    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(8))
        {
            _enabledValue = message.Data[ConstantSource.ol(1)] == ConstantSource.ol(3);
            return;
        }

        if (message.DC == ConstantSource.ol(7) && message.Addr == ConstantSource.ol(9))
        {
            // The byte at Data[ol(1)] becomes the high byte of the width.
            int width = (message.Data[ConstantSource.ol(1)] << 8) | message.Data[ConstantSource.ol(0)];
            // The feature counts as enabled only when the stored flag is set and the width differs
            // from the ol(2) constant.
            bool expectedValue = _enabledValue && (width != ConstantSource.ol(2));
            FeatureData[Utility.FeatureSet.Lanralin.Enabled].Rows.Add(expectedValue);
        }
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        // data refers to message.Data itself, so the reversal below changes the message's own
        // array.
        byte[] data = message.Data;
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        int swappedValue = BitConverter.ToUInt16(data, ConstantSource.ol(1));
        FeatureData[Utility.FeatureSet.Lanralin.Value].Rows.Add(swappedValue);
    }

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] periodBuffer = new byte[ConstantSource.ol(3)];
        periodBuffer[ConstantSource.ol(1)] = data[ConstantSource.ol(1)];
        periodBuffer[ConstantSource.ol(0)] = data[ConstantSource.ol(0)];

        byte[] widthBuffer = new byte[ConstantSource.ol(3)];
        widthBuffer[ConstantSource.ol(1)] = data[ConstantSource.ol(3)];
        widthBuffer[ConstantSource.ol(0)] = data[ConstantSource.ol(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBuffer);
            Array.Reverse(widthBuffer);
        }

        // BitArray numbers bits from the lowest bit of the first byte, so indexes counted back
        // from Length fall in the high bits of the last byte.
        BitArray widthArray = new BitArray(widthBuffer);
        bool amplEnabled = widthArray[widthArray.Length - ConstantSource.ol(0)];
        // The flag bit is masked off so it does not leak into the pulse-width number.
        widthBuffer[ConstantSource.ol(0)] = (byte)(widthBuffer[ConstantSource.ol(0)] & ConstantSource.ol(11));

        // ToInt16 reads these fields as signed, while the writes encode them as UInt16.
        FeatureData[Utility.FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(periodBuffer, ConstantSource.ol(1)));
        FeatureData[Utility.FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(widthBuffer, ConstantSource.ol(1)));
        FeatureData[Utility.FeatureSet.Lanralin.PwmEnabled].Rows.Add(amplEnabled);
    }
}
