/*
 * Reads and writes a device feature's settings in memory banks on a network node, and decodes the
 * reply bytes into rows of FeatureData tables. Each read passes ReadMemoryBank a bank, start
 * address, length and a callback that decodes that reply. Each write here runs WriteMemoryBank
 * between UnlockMemoryBank and LockMemoryBank on the same bank. The one field, _enabledValue, is
 * set by one reply and read by a later one, so the two reads in ReadFeatureBanks rely on their
 * replies being handled in order. The Briretec methods clear a table, then queue a read that
 * refills it.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

internal class LanralinFeatures : FeatureDeviceBase
{
    /// <summary>
    /// Set from the single-byte reply at address ol(8) and combined with the later width reply; it
    /// stays false until that first reply arrives.
    /// </summary>
    private bool _enabledValue;

    public LanralinFeatures(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// These are the two banks that the unlock, write and lock paths below touch.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort>() { (UInt16)ConstantLookup.ol(6), (UInt16)ConstantLookup.ol(7) };
    }

    protected override void ReadFeatureBanks(NetworkNode node)
    {
        #region _enabledValue
        // Queued before the width read so that _enabledValue is already set when the width reply
        // is handled.
        ReadMemoryBank((UInt16)ConstantLookup.ol(7), (byte)ConstantLookup.ol(8), 1, OnEnabledReceived, node);
        #endregion
        #region _pwmWidth
        // Also routed to OnEnabledReceived, which tells the two replies apart by their Addr.
        ReadMemoryBank((UInt16)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), OnEnabledReceived, node);
        #endregion
    }

    protected override void ReadValueDataFromDevice(NetworkNode node)
    {
        #region _valueData
        ReadMemoryBank((UInt16)ConstantLookup.ol(7), (byte)ConstantLookup.ol(9), (byte)ConstantLookup.ol(3), OnValueReceived, node);
        #endregion
    }

    protected override void ReadPwmSettings(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.ol(6), (byte)ConstantLookup.ol(5), (byte)ConstantLookup.ol(5), OnPwmSettingsReceived, node);
    }

    protected override void StartBroadcastingLanralinEnabledValue(bool enabled, NetworkNode node)
    {
        #region _enabledValue
        // Enabled writes the same ol(3) constant that OnEnabledReceived compares against; disabled
        // writes 0.
        byte enabledByte = (byte)((enabled) ? ConstantLookup.ol(3) : 0);

        UnlockMemoryBank((UInt16)ConstantLookup.ol(7), node);
        WriteMemoryBank((UInt16)ConstantLookup.ol(7),
                            (byte)ConstantLookup.ol(8),
                            new byte[] { enabledByte }, node);
        LockMemoryBank((UInt16)ConstantLookup.ol(7), node);
        #endregion
    }

    protected override void WritePwmWidth(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for negative values or values above 65535.
        // Example: 300 gives {0x2C, 0x01} on a little-endian host, reversed to {0x01, 0x2C}, so
        // the high byte is sent first.
        byte[] valueData = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(valueData);

        #region _pwmWidth
        // Only the first two bytes are filled; any further bytes in the buffer stay zero.
        byte[] dataSend = new byte[ConstantLookup.ol(3)];
        dataSend[0] = valueData[0];
        dataSend[1] = valueData[1];

        UnlockMemoryBank((UInt16)ConstantLookup.ol(7), node);
        WriteMemoryBank((UInt16)ConstantLookup.ol(7),
                            (byte)ConstantLookup.ol(9),
                            dataSend, node);
        LockMemoryBank((UInt16)ConstantLookup.ol(7), node);
        #endregion
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        #region _pwmPeriod
        // The period is a fixed constant, not a parameter, and is written low byte first on any
        // host.
        byte[] pwmPeriodData = BitConverter.GetBytes(Convert.ToUInt16(ConstantLookup.ol(4)));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmPeriodData);
        #endregion
        #region _pwmWidth
        byte[] pwmWidthData = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmWidthData);
        #endregion

        byte[] enableDisablePwmCorrection = new byte[ConstantLookup.ol(5)];
        #region _enableDisablePwmCorrection
        enableDisablePwmCorrection[0] = pwmPeriodData[0];
        enableDisablePwmCorrection[1] = pwmPeriodData[1];
        enableDisablePwmCorrection[ConstantLookup.ol(3)] = pwmWidthData[0];

        // The high width byte also carries the enable flag: it is ORed with one mask when enabled
        // and ANDed with another when disabled, so a width large enough to use those bits would
        // clash with the flag.
        enableDisablePwmCorrection[ConstantLookup.ol(10)] = (byte)((featureEnabled) ? (pwmWidthData[1] | ConstantLookup.ol(12)) : (pwmWidthData[1] & ConstantLookup.ol(11)));
        #endregion

        UnlockMemoryBank((UInt16)ConstantLookup.ol(6), node);
        WriteMemoryBank((UInt16)ConstantLookup.ol(6), (byte)ConstantLookup.ol(5), enableDisablePwmCorrection, node);
        LockMemoryBank((UInt16)ConstantLookup.ol(6), node);
    }

    protected override void OnEnabledReceived(CommunicationMessage message)
    {
        // The reply is routed by both DC and Addr; a reply that matches neither branch is ignored.
        if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(8))
        {
            _enabledValue = message.Data[0] == ConstantLookup.ol(3);
        }
        else if (message.DC == ConstantLookup.ol(7) && message.Addr == ConstantLookup.ol(9))
        {
            // Read high byte first, like OnValueReceived reads the same address.
            int pwmWidth = (message.Data[0] << 8) | message.Data[1];
            // Reported as enabled only when the stored flag is set and the width differs from the
            // ol(2) constant.
            bool enabled = _enabledValue && pwmWidth != ConstantLookup.ol(2);

            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(enabled);
        }
    }

    protected override void OnValueReceived(CommunicationMessage message)
    {
        // Array.Reverse works on message.Data itself, so the message buffer is left reversed.
        // Example: {0x01, 0x2C} becomes {0x2C, 0x01} on a little-endian host, and ToUInt16 gives
        // 300.
        byte[] pwmValueData = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(pwmValueData);
        int pwmData = BitConverter.ToUInt16(pwmValueData, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(pwmData);
    }

    protected override void OnPwmSettingsReceived(CommunicationMessage message)
    {
        byte[] enableDisablePwmCorrectionEnabledData = message.Data;
        #region _enableDisablePwmCorrectionEnabledData
        byte[] pwmPeriodData = new byte[ConstantLookup.ol(3)];
        pwmPeriodData[0] = enableDisablePwmCorrectionEnabledData[0];
        pwmPeriodData[1] = enableDisablePwmCorrectionEnabledData[1];

        byte[] pwmWidthData = new byte[ConstantLookup.ol(3)];
        pwmWidthData[0] = enableDisablePwmCorrectionEnabledData[ConstantLookup.ol(3)];
        pwmWidthData[1] = enableDisablePwmCorrectionEnabledData[ConstantLookup.ol(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(pwmPeriodData);
            Array.Reverse(pwmWidthData);
        }

        // BitArray numbers the bits of each byte from the lowest up, so on a little-endian host
        // the last index is the top bit of pwmWidthData[1], the byte where WritePwmSettings sets
        // the flag.
        BitArray bitField = new BitArray(pwmWidthData);
        #endregion

        bool pwmEnabled = bitField[bitField.Length - 1];
        // The mask is the same one WritePwmSettings uses for disabled, and it removes the flag so
        // that it does not inflate the width.
        pwmWidthData[1] = (byte)(pwmWidthData[1] & ConstantLookup.ol(11));

        // ToInt16 is signed, so a period with its top bit set shows as negative.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriodData, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmWidthData, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }

    #region _BRIRETEC LEVEL
    internal void ResetBriretecEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        // Clearing first means the table holds only the new reply once the queued read completes;
        // this also refreshes the value table, just as ResetBriretecValue does.
        QueueAction(() => ReadBriretecEnabled(node), FeatureSet.Lanralin.BriretecEnabled, (ReadWriteStatus)ConstantLookup.ol(3), node);

        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantLookup.ol(3), node);
    }

    internal void ReadBriretecEnabled(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.ol(13), (byte)ConstantLookup.ol(5), 1, OnBriretecEnabledReceived, node);
    }

    internal void OnBriretecEnabledReceived(CommunicationMessage message)
    {
        Byte Data = message.Data[0];

        // Only exactly 0x01 counts as enabled; any other byte is stored as false.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(Data == 0x01);
    }

    internal void ResetBriretecValue(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, (ReadWriteStatus)ConstantLookup.ol(3), node);
    }

    internal void ReadBriretecValue(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.ol(13), (byte)ConstantLookup.ol(8), 1, OnBriretecValueReceived, node);
    }

    internal void OnBriretecValueReceived(CommunicationMessage message)
    {
        Byte Data = message.Data[0];

        FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(Data);
    }
    #endregion

    internal void ResetBriretecPwmEnabled(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmEnabled(node), FeatureSet.Lanralin.BriretecPwmEnabled, (ReadWriteStatus)ConstantLookup.ol(3), node);
    }

    internal void ReadBriretecPwmEnabled(NetworkNode node)
    {
        ReadMemoryBank((UInt16)ConstantLookup.ol(14), (byte)ConstantLookup.ol(15), 1, OnBriretecPwmEnabledReceived, node);
    }

    internal void OnBriretecPwmEnabledReceived(CommunicationMessage message)
    {
        Byte Data = message.Data[0];

        // The row uses equality with ol(3), but the refresh below fires on any nonzero byte.
        bool enabled = message.Data[0] == ConstantLookup.ol(3);
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(enabled);

        // Queues fresh Briretec enabled and value reads for the node that sent this reply.
        if (Data != 0)
            ResetBriretecEnabled(message.Node);
    }
}
