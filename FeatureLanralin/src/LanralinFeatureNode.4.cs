/*
 * Reads and writes a Lanralin feature's settings as raw bytes in a node's memory banks and turns
 * the replies into rows of FeatureData. The read methods ask for a bank, an address and a length,
 * and hand the reply to a handler that decodes it. The write methods encode values into byte
 * buffers and wrap each write between unlocking and locking the same bank. Values in bank Value(7)
 * are big-endian, while the PWM bank Value(6) is little-endian.
 */
using CommLayer;
using FeatureGenerics;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utility;


internal class LanralinFeatureNode : FeatureNodeBase
{
    public LanralinFeatureNode(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the two banks that the read and write methods below use.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryMap.Value(6), (ushort)MemoryMap.Value(7) };
    }

    protected override void ReadCalibrationBanks(NetworkNode node)
    {
        // Reads the one-byte enable flag first and then the value at address Value(9), so the
        // enable state is known when the value is decoded.
        ReadMemoryBank((ushort)MemoryMap.Value(7), (byte)MemoryMap.Value(8), 1, HandleCalibrationMessage, node);
        ReadMemoryBank((ushort)MemoryMap.Value(7), (byte)MemoryMap.Value(9), (byte)MemoryMap.Value(3), HandleCalibrationMessage, node);
    }

    protected override void ReadValueBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(7), (byte)MemoryMap.Value(9), (byte)MemoryMap.Value(3), HandleLaserTemperatures, node);
    }

    protected override void ReadPwmBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryMap.Value(6), (byte)MemoryMap.Value(5), (byte)MemoryMap.Value(5), HandleFeatureState, node);
    }

    protected override void ConfigureLaserEnable(bool enabled, NetworkNode node)
    {
        // Only Value(3) counts as enabled, and zero as disabled, which matches the test in
        // HandleMessage.
        byte data = (byte)(enabled ? MemoryMap.Value(3) : 0);

        UnlockMemoryBank((ushort)MemoryMap.Value(7), node);
        WriteMemoryBank((ushort)MemoryMap.Value(7), (byte)MemoryMap.Value(8), new byte[] { data }, node);
        LockMemoryBank((ushort)MemoryMap.Value(7), node);
    }

    protected override void WriteValueBank(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException for negative values or values above 65535. The
        // bytes are put in big-endian order, so 300 becomes 0x01, 0x2C.
        byte[] data = BitConverter.GetBytes(Convert.ToUInt16(value));

        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        // Only the first two bytes carry the value, and any further bytes stay zero.
        byte[] buffer = new byte[MemoryMap.Value(3)];
        buffer[0] = data[0];
        buffer[1] = data[1];

        UnlockMemoryBank((ushort)MemoryMap.Value(7), node);
        WriteMemoryBank((ushort)MemoryMap.Value(7), (byte)MemoryMap.Value(9), buffer, node);
        LockMemoryBank((ushort)MemoryMap.Value(7), node);
    }

    protected override void WritePwmBanks(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Both 16-bit fields are kept little-endian, which is the reverse of the value bank's byte
        // order.
        byte[] tmpPulseWidth = BitConverter.GetBytes(Convert.ToUInt16(MemoryMap.Value(4)));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(tmpPulseWidth);
        }

        byte[] newPulseWidth = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(newPulseWidth);
        }

        byte[] wData = new byte[MemoryMap.Value(5)];

        wData[0] = tmpPulseWidth[0];
        wData[1] = tmpPulseWidth[1];
        wData[MemoryMap.Value(3)] = newPulseWidth[0];
        // The enable flag shares the pulse width's high byte. Enabling ORs in Value(12), and
        // disabling masks with Value(11).
        wData[MemoryMap.Value(10)] = featureEnabled ? (byte)(newPulseWidth[1] | MemoryMap.Value(12)) : (byte)(newPulseWidth[1] & MemoryMap.Value(11));

        UnlockMemoryBank((ushort)MemoryMap.Value(6), node);
        WriteMemoryBank((ushort)MemoryMap.Value(6), (byte)MemoryMap.Value(5), wData, node);
        LockMemoryBank((ushort)MemoryMap.Value(6), node);
    }

    #region Handlers

    protected override void HandleMessage(CommunicationMessage message)
    {
        // Uses the _enabledValue field to carry state between replies. It is set by the address
        // Value(8) reply, so a later Value(9) reply uses whatever flag was last stored.
        if (message.DC == MemoryMap.Value(7))
        {
            if (message.Addr == MemoryMap.Value(8))
            {
                _enabledValue = message.Data[0] == MemoryMap.Value(3);
            }
            else if (message.Addr == MemoryMap.Value(9))
            {
                // Joins the two bytes as big-endian, so 0x01, 0x2C gives 300.
                int currentValue = (message.Data[0] << 8) | message.Data[1];
                bool enabled = _enabledValue && currentValue != MemoryMap.Value(2);

                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(enabled);
            }
        }
    }

    protected override void HandleLaserTemperatures(CommunicationMessage message)
    {
        byte[] data = message.Data;

        // Reverses the message's own array in place, then reads the first two bytes of the result
        // as a big-endian 16-bit value.
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(data);
        }

        int tempValue = System.BitConverter.ToUInt16(data, 0);

        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(tempValue);
    }

    protected override void HandleFeatureState(CommunicationMessage message)
    {
        byte[] data = message.Data;

        byte[] period = new byte[MemoryMap.Value(3)];
        period[0] = data[0];
        period[1] = data[1];

        byte[] tmpValue = new byte[MemoryMap.Value(3)];
        tmpValue[0] = data[MemoryMap.Value(3)];
        tmpValue[1] = data[MemoryMap.Value(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(period);
            Array.Reverse(tmpValue);
        }

        // BitArray takes bit 0 from the lowest bit of byte 0, so the last bit is the top bit of
        // the high byte on a little-endian host.
        System.Collections.BitArray bit = new System.Collections.BitArray(tmpValue);

        bool featureEnabled = bit[bit.Length - 1];

        // Clears the enable flag from the high byte so that only the pulse width is added to the
        // data.
        tmpValue[BitConverter.IsLittleEndian ? 1 : 0] = (byte)(tmpValue[BitConverter.IsLittleEndian ? 1 : 0] & MemoryMap.Value(11));

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(System.BitConverter.ToInt16(period, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(System.BitConverter.ToInt16(tmpValue, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(featureEnabled);
    }

    #endregion
}
