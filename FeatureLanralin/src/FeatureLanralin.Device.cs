/*
 * Reads and writes a PWM feature held in two memory banks of a network node, and turns device
 * replies into rows of the FeatureData tables. Enable and width settings live in the application
 * bank, and the period/width/enable block lives in the device bank. Every write unlocks the target
 * bank, writes, then locks it again. Read requests pass a callback that decodes the reply.
 * Application-bank replies are also seen by OnMessageReceived, which combines the enable byte with
 * a later width reply.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

class PwmFeatureController : FeatureNodeBase
{
    private const byte LEN_ENABLE = 1;
    private const int PWM_DISABLED = 0;

    /// <summary>
    /// These values come from ConstantTable.nm on every access rather than being cached in fields.
    /// </summary>
    private static ushort MEM_DEVICE_CONFIG { get { return (ushort)ConstantTable.nm(6); } }
    private static ushort MEM_APP_CONFIG { get { return (ushort)ConstantTable.nm(7); } }
    private static byte APP_CONF_ENABLE { get { return (byte)ConstantTable.nm(8); } }
    private static byte APP_CONF_WIDTH { get { return (byte)ConstantTable.nm(9); } }
    private static byte DEV_CONF_PWM { get { return (byte)ConstantTable.nm(5); } }
    private static byte LEN_WIDTH { get { return (byte)ConstantTable.nm(3); } }
    private static byte LEN_PWM { get { return (byte)ConstantTable.nm(5); } }
    private static int PWM_WIDTH_1ST { get { return ConstantTable.nm(3); } }
    private static int PWM_WIDTH_2ND { get { return ConstantTable.nm(10); } }
    private static int PWM_ENABLED { get { return ConstantTable.nm(3); } }
    private static int NO_PERIOD_VALUE { get { return ConstantTable.nm(2); } }
    private static int NULL_PERIOD_VALUE { get { return ConstantTable.nm(4); } }
    private static int PWM_DISABLE_MASK { get { return ConstantTable.nm(11); } }
    private static int PWM_ENABLE_MASK { get { return ConstantTable.nm(12); } }

    public PwmFeatureController(ICommunicationManager commManager) : base(commManager) { }

    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>
        {
            MEM_DEVICE_CONFIG,
            MEM_APP_CONFIG
        };
    }

    protected override void ReadFeatureBanks(NetworkNode node)
    {
        // The enable byte is requested before the width, because OnMessageReceived uses the stored
        // enable flag when the width reply arrives.
        ReadMemoryBank(MEM_APP_CONFIG, APP_CONF_ENABLE, LEN_ENABLE, dz, node);
        ReadMemoryBank(MEM_APP_CONFIG, APP_CONF_WIDTH, LEN_WIDTH, dz, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        ReadMemoryBank(MEM_APP_CONFIG, APP_CONF_WIDTH, LEN_WIDTH, ReceiveReadValueMsgCallBack, node);
    }

    protected override void ReadPwmBank(NetworkNode node)
    {
        ReadMemoryBank(MEM_DEVICE_CONFIG, DEV_CONF_PWM, LEN_PWM, ReceiveReadCfgMsgCallBack, node);
    }

    protected override void ReceiveChangeFeatureEnabled(bool enabled, NetworkNode node)
    {
        // Only the two values PWM_ENABLED and PWM_DISABLED are ever written to the enable byte.
        byte enableValue = (byte)(enabled ? PWM_ENABLED : PWM_DISABLED);

        // Unlock and lock bracket the write on the same bank; keep this order when adding writes.
        UnlockMemoryBank(MEM_APP_CONFIG, node);

        byte[] msgData = new byte[LEN_ENABLE];
        msgData[0] = enableValue;

        WriteMemoryBank(MEM_APP_CONFIG, APP_CONF_ENABLE, msgData, node);

        LockMemoryBank(MEM_APP_CONFIG, node);
    }

    protected override void WritePwmWidth(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for values below 0 or above 65535.
        byte[] buffer = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
        {
            // The bytes are reversed only on little-endian hosts, so the width goes out high byte
            // first: 300 (0x012C) becomes {0x01, 0x2C}.
            Array.Reverse(buffer);
        }

        byte[] msgData = new byte[LEN_WIDTH];

        msgData[0] = buffer[0];
        msgData[1] = buffer[1];

        UnlockMemoryBank(MEM_APP_CONFIG, node);
        WriteMemoryBank(MEM_APP_CONFIG, APP_CONF_WIDTH, msgData, node);
        LockMemoryBank(MEM_APP_CONFIG, node);
    }

    protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        byte[] buffer = BitConverter.GetBytes(Convert.ToUInt16(NULL_PERIOD_VALUE));

        // Unlike WritePwmWidth, this block is stored low byte first, so the reversal happens only
        // on big-endian hosts.
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(buffer);

        byte[] buffer2 = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

        if (!BitConverter.IsLittleEndian)
            Array.Reverse(buffer2);

        byte[] msgData = new byte[LEN_PWM];

        msgData[0] = buffer[0];
        msgData[1] = buffer[1];
        msgData[PWM_WIDTH_1ST] = buffer2[0];
        // The enable flag shares the width's high byte. It is OR-ed in with the enable mask or
        // cleared with the disable mask, so only the low bits of that byte carry width. For
        // example, a width of 0x012C puts 0x2C at PWM_WIDTH_1ST and 0x01 plus the flag at
        // PWM_WIDTH_2ND.
        msgData[PWM_WIDTH_2ND] = featureEnabled ? (byte)(buffer2[1] | PWM_ENABLE_MASK) : (byte)(buffer2[1] & PWM_DISABLE_MASK);

        UnlockMemoryBank(MEM_DEVICE_CONFIG, node);
        WriteMemoryBank(MEM_DEVICE_CONFIG, DEV_CONF_PWM, msgData, node);
        LockMemoryBank(MEM_DEVICE_CONFIG, node);
    }

    protected override void OnMessageReceived(CommunicationMessage message)
    {
        // Replies from any bank other than the application bank are ignored here.
        if (message.DC != MEM_APP_CONFIG) return;

        if (message.Addr == APP_CONF_ENABLE)
        {
            _enabledValue = (message.Data[0] == PWM_ENABLED);
            return;
        }

        if (message.Addr != APP_CONF_WIDTH) return;

        // Here the width is decoded high byte first, like ReceiveReadValueMsgCallBack.
        int offTime = (message.Data[0] << 8) | message.Data[1];

        // The state is true only if the last enable reply set the flag and the width is not
        // NO_PERIOD_VALUE. For example, Data {0x01, 0x2C} gives 300.
        bool stateValue = _enabledValue && offTime != NO_PERIOD_VALUE;

        FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(stateValue);
    }

    protected override void ReceiveReadValueMsgCallBack(CommunicationMessage message)
    {
        byte[] buffer = message.Data;

        // This reverses message.Data itself, not a copy. For example, {0x01, 0x2C} becomes {0x2C,
        // 0x01}, which reads as 300 on a little-endian host.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(buffer);
        }

        int dataValue = BitConverter.ToUInt16(buffer, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(dataValue);
    }

    protected override void ReceiveReadCfgMsgCallBack(CommunicationMessage message)
    {
        byte[] tmpData = message.Data;

        byte[] periodBuffer = new byte[LEN_WIDTH];
        periodBuffer[0] = tmpData[0];
        periodBuffer[1] = tmpData[1];

        byte[] buffer = new byte[LEN_WIDTH];
        buffer[0] = tmpData[PWM_WIDTH_1ST];
        buffer[1] = tmpData[PWM_WIDTH_2ND];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBuffer);
            Array.Reverse(buffer);
        }

        BitArray bits = new BitArray(buffer);

        // BitArray numbers bits from bit 0 of the first byte onward, so the last index is the top
        // bit of the final width byte, where WritePwmConfig stores the enable flag.
        bool enableValue = bits[bits.Length - 1];

        // The flag bit is cleared before decoding, so the pulse width excludes it. Both values are
        // read as signed Int16.
        buffer[1] = (byte)(buffer[1] & PWM_DISABLE_MASK);

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows
                .Add(BitConverter.ToInt16(periodBuffer, 0));

        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows
                .Add(BitConverter.ToInt16(buffer, 0));

        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows
                .Add(enableValue);
    }
}
