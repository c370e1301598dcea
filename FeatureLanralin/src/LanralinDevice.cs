/*
 * Reads and writes one feature's settings in two memory banks of a network node: an enabled byte
 * and a 16-bit value in one bank, and a PWM block holding period, pulse width and an enable bit in
 * the other. Each read is queued through ReadMemoryBank with a handler that decodes the reply and
 * appends a row to the matching FeatureData table. Each write encodes its bytes, then unlocks the
 * bank, writes and locks it again. The value word is stored high byte first, while the PWM words
 * are stored low byte first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class LanralinDevice : CommFeatureNode
{
    /// <summary>
    /// Every bank number, address, length and mask is fetched from ConstantSource on each access
    /// rather than held in a field.
    /// </summary>
    private static ushort PwmBank { get { return (ushort)ConstantSource.ol(6); } }
    private static ushort LanralinBank { get { return (ushort)ConstantSource.ol(7); } }
    private static byte EnabledAddress { get { return (byte)ConstantSource.ol(8); } }
    private static byte ValueAddress { get { return (byte)ConstantSource.ol(9); } }
    private static byte PwmConfigAddress { get { return (byte)ConstantSource.ol(5); } }
    private static int PwmConfigLength { get { return ConstantSource.ol(5); } }
    private static int WordLength { get { return ConstantSource.ol(3); } }
    private static int EnabledOn { get { return ConstantSource.ol(3); } }
    private static int ValueOff { get { return ConstantSource.ol(2); } }
    private static int PwmPeriod { get { return ConstantSource.ol(4); } }
    private static int PwmWidthLowIndex { get { return ConstantSource.ol(3); } }
    private static int PwmWidthHighIndex { get { return ConstantSource.ol(10); } }
    private static int PwmWidthMask { get { return ConstantSource.ol(11); } }
    private static int PwmEnabledMask { get { return ConstantSource.ol(12); } }

    public LanralinDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    //List all neccessary memory banks
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { PwmBank, LanralinBank };
    }


    /*Read all feature data*/
    protected override void ReadStatusBanks(NetworkNode node)
    {
        //Read LANRALIN enabled feature
        ReadMemoryBank(LanralinBank, EnabledAddress, 1, HandleEnabledMessage, node);

        //Read LANRALIN value
        ReadMemoryBank(LanralinBank, ValueAddress, (byte)WordLength, HandleEnabledMessage, node);
    }

    /*Read individual value*/
    protected override void ReadValue(NetworkNode node)
    {
        // This read sends its reply to HandleValueMessage, which gives the raw number; the status
        // read decodes the same word into an on/off row instead.
        ReadMemoryBank(LanralinBank, ValueAddress, (byte)WordLength, HandleValueMessage, node);
    }

    /*Read PWM parameters*/
    protected override void ReadPwmSettings(NetworkNode node)
    {
        // The whole PWM block is fetched in one read, and HandlePwmMessage splits it using the
        // index constants.
        ReadMemoryBank(PwmBank, PwmConfigAddress, (byte)PwmConfigLength, HandlePwmMessage, node);
    }

    /*Write feature data*/
    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        bool value = enabled;

        // True is written as EnabledOn and false as zero; the reader counts any byte other than
        // EnabledOn as off.
        byte writeValue = (byte)(value ? EnabledOn : 0);
        var memoryData = new byte[1] { writeValue };

        // The write sits between an unlock and a relock of the same bank, so the bank is locked
        // again when the call returns.
        UnlockMemoryBank(LanralinBank, node);
        WriteMemoryBank(LanralinBank, EnabledAddress, memoryData, node);
        LockMemoryBank(LanralinBank, node);
    }

    /*Write individual feature data where parameter is number*/
    protected override void WriteValue(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below zero or above 65535, so
        // nothing is written for them.
        var y = Convert.ToUInt16(value);
        byte[] writeValue = BitConverter.GetBytes(y);
        // The LANRALIN value is stored high byte first, so little-endian host bytes are reversed.
        // Example: 0x0102 becomes {0x01, 0x02}.
        if (BitConverter.IsLittleEndian)
            Array.Reverse(writeValue);

        // Only the first two bytes are filled, so WordLength must be at least two; any further
        // bytes stay zero.
        byte[] memoryData = new byte[WordLength];
        memoryData[0] = writeValue[0];
        memoryData[1] = writeValue[1];

        UnlockMemoryBank(LanralinBank, node);
        WriteMemoryBank(LanralinBank, ValueAddress, memoryData, node);
        LockMemoryBank(LanralinBank, node);
    }

    /*Write PWM period, pulse width and enabled flag*/
    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {

        bool IndividualFeatureEnabled = featureEnabled;
        // Unlike the value word, PWM words are stored low byte first, so the bytes are reversed
        // only on big-endian hosts.
        var x = Convert.ToUInt16(pwmWidthValue);
        byte[] pwmWidthReverse = BitConverter.GetBytes(x);
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmWidthReverse);
        // The period is not a parameter; PwmPeriod is always the value written.
        var y = Convert.ToUInt16(PwmPeriod);
        byte[] pwmHeightReverse = BitConverter.GetBytes(y);
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmHeightReverse);
        byte[] writeValues = new byte[PwmConfigLength];
        writeValues[0] = pwmHeightReverse[0];
        writeValues[1] = pwmHeightReverse[1];
        writeValues[PwmWidthLowIndex] = pwmWidthReverse[0];
        // The high width byte also carries the enable flag: it is set by OR with PwmEnabledMask or
        // cleared by AND with PwmWidthMask. Example: width 0x0123 puts 0x23 at the low index and
        // 0x01, combined with a mask, at the high index.
        writeValues[PwmWidthHighIndex] = IndividualFeatureEnabled ? (byte)(pwmWidthReverse[1] | PwmEnabledMask) : (byte)(pwmWidthReverse[1] & PwmWidthMask);

        UnlockMemoryBank(PwmBank, node);
        WriteMemoryBank(PwmBank, PwmConfigAddress, writeValues, node);
        LockMemoryBank(PwmBank, node);
    }

    /*Callback methods after read process*/
    /*Callback for reading Lanralin enabled feature*/
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        // Both status reads use this handler, so the reply's bank and address pick the branch; the
        // enabled reply only stores _enabledValue and adds no row.
        if (message.DC == LanralinBank)
        {
            if (message.Addr == EnabledAddress)
            {
                _enabledValue = message.Data[0] == EnabledOn;
                return;
            }
        }

        if (message.DC == LanralinBank)
        {
            if (message.Addr == ValueAddress)
            {
                // The word is read high byte first, so Data {0x01, 0x02} gives 0x0102.
                UInt16 feature_value = (UInt16)((message.Data[0] << 8) | message.Data[1]);
                // The row is true only when the stored enabled byte matched EnabledOn and the
                // value differs from ValueOff. The enabled reply must therefore be handled first
                // for the result to be current.
                bool enabled = _enabledValue && feature_value != ValueOff; //Evaluating enabled or disabled status
                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(new object[] { enabled });
            }
        }
    }
    protected override void HandleValueMessage(CommunicationMessage message)
    {

        // This is the message's own array, so the reversal below changes message.Data in place.
        byte[] writeValue = message.Data;

        if (BitConverter.IsLittleEndian == true)
        {
            Array.Reverse(writeValue);
        }
        // The reversal puts the high-byte-first word into host order: {0x01, 0x02} becomes {0x02,
        // 0x01} and reads as 0x0102. This needs Data to hold just the two value bytes.
        int feature_value1 = BitConverter.ToUInt16(writeValue, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(new object[] { feature_value1 });
    }
    protected override void HandlePwmMessage(CommunicationMessage message)
    {

        byte[] writeValue = message.Data;

        byte[] pwmPeriodBytes = new byte[WordLength];
        pwmPeriodBytes[0] = writeValue[0];
        pwmPeriodBytes[1] = writeValue[1];

        byte[] pwmWidthBytes = new byte[WordLength];
        pwmWidthBytes[0] = writeValue[PwmWidthLowIndex];
        pwmWidthBytes[1] = writeValue[PwmWidthHighIndex];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriodBytes);
            Array.Reverse(pwmWidthBytes);
        }

        // BitArray puts bit 0 of byte 0 at index 0, so on a little-endian host the last index is
        // the top bit of the high width byte, where WritePwmSettings stores the enable flag.
        BitArray pwmValues = new BitArray(pwmWidthBytes);
        bool pwmEnabled = pwmValues[pwmValues.Length - 1];
        // The flag bits are masked off before conversion, so the stored width leaves them out.
        pwmWidthBytes[1] = (byte)(pwmWidthBytes[1] & PwmWidthMask);

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(new object[] { BitConverter.ToInt16(pwmPeriodBytes, 0) });
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(new object[] { BitConverter.ToInt16(pwmWidthBytes, 0) });
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(new object[] { pwmEnabled });
    }
}
