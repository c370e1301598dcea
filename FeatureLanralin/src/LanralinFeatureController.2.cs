/*
 * Reads and writes a device feature kept in two memory banks, ConstantTable.dt(6) and
 * ConstantTable.dt(7), through the MemoryBankDevice base. Setters wrap each write between
 * UnlockMemoryBank and LockMemoryBank. Getters are reply handlers that decode the response bytes
 * into rows of FeatureData. The value register at ConstantTable.dt(9) is written and read high
 * byte first. The PWM block at ConstantTable.dt(5) is stored low byte first, with an enabled flag
 * carried in the high byte of the pulse width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal partial class LanralinFeatureController : MemoryBankDevice
{
    public LanralinFeatureController(ICommunicationManager commManager) : base(commManager, null) { }

    #region Setters
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)ConstantTable.dt(6),
            (ushort)ConstantTable.dt(7)
        };
    }

    protected override void ReadInitialState(NetworkNode node)
    {
        // Reads the one-byte enable register first and the value register second;
        // ProcessEnabledResponse uses the flag left in _enabledValue when the value reply arrives.
        ReadMemoryBank((ushort)ConstantTable.dt(7),
            (byte)ConstantTable.dt(8), (byte)1,
            bz, node);

        ReadMemoryBank((ushort)ConstantTable.dt(7),
            (byte)ConstantTable.dt(9),
            (byte)ConstantTable.dt(3),
            bz, node);
    }

    protected override void PollValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantTable.dt(7),
            (byte)ConstantTable.dt(9),
            (byte)ConstantTable.dt(3),
            monitor_LanralinGetBias, node);
    }

    protected override void RequestState(NetworkNode node)
    {
        // Reads back the same address and length that WritePwmSettings writes, so period, width
        // and flag return together.
        ReadMemoryBank((ushort)ConstantTable.dt(6),
            (byte)ConstantTable.dt(5),
            (byte)ConstantTable.dt(5),
            monitor_LanralinGetPwmSettings, node);
    }

    protected override void CALLanralinSetEnableUserCode(bool enabled, NetworkNode node)
    {
        // ProcessEnabledResponse counts only this same ConstantTable.dt(3) byte as enabled; any
        // other stored byte reads back as disabled.
        byte enabledRegValue = enabled ? (byte)ConstantTable.dt(3) : (byte)0;

        UnlockMemoryBank((ushort)ConstantTable.dt(7), node);
        WriteMemoryBank((ushort)ConstantTable.dt(7),
            (byte)ConstantTable.dt(8),
            new byte[1] { enabledRegValue },
            node);
        LockMemoryBank((ushort)ConstantTable.dt(7), node);
    }

    protected override void WriteValue(int value, NetworkNode node)
    {
        //get bits array of value
        byte[] valArray = BitConverter.GetBytes(Convert.ToUInt16(value));
        // Reversing on little-endian hosts puts the high byte first, e.g. 0x1234 becomes { 0x12,
        // 0x34 }.
        if (BitConverter.IsLittleEndian) Array.Reverse(valArray);
        // The buffer must hold at least two bytes or the copies below throw.
        byte[] wrValue = new byte[ConstantTable.dt(3)];
        wrValue[0] = valArray[0];
        wrValue[1] = valArray[1];

        UnlockMemoryBank((ushort)ConstantTable.dt(7), node);
        WriteMemoryBank((ushort)ConstantTable.dt(7),
                (byte)ConstantTable.dt(9),
                wrValue,
                node);
        LockMemoryBank((ushort)ConstantTable.dt(7), node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Bytes 0 and 1 carry ConstantTable.dt(4), which monitor_LanralinGetPwmSettings later
        // returns as the PWM period.
        byte[] lanralinWRlenBitsArray = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.dt(4)));
        if (!BitConverter.IsLittleEndian) Array.Reverse(lanralinWRlenBitsArray);

        byte[] valArray = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian) Array.Reverse(valArray);

        byte[] wrValue = new byte[ConstantTable.dt(5)];
        wrValue[0] = lanralinWRlenBitsArray[0];
        wrValue[1] = lanralinWRlenBitsArray[1];
        wrValue[ConstantTable.dt(3)] = valArray[0];
        // When enabled, the high width byte has ConstantTable.dt(12) ORed in; otherwise it is
        // masked with ConstantTable.dt(11), the same mask the reader uses to strip the flag.
        wrValue[ConstantTable.dt(10)] = featureEnabled ?
                    (byte)(valArray[1] | ConstantTable.dt(12)) :
                (byte)(valArray[1] & ConstantTable.dt(11));

        UnlockMemoryBank((ushort)ConstantTable.dt(6), node);
        WriteMemoryBank((ushort)ConstantTable.dt(6),
                (byte)ConstantTable.dt(5), wrValue, node);
        LockMemoryBank((ushort)ConstantTable.dt(6), node);
    }
    #endregion

    #region Getters

    protected override void ProcessEnabledResponse(CommunicationMessage message)
    {
        // Replies from any other bank are ignored.
        if (message.DC != ConstantTable.dt(7))
        {
            return;
        }

        if (message.Addr == ConstantTable.dt(8))
        {
            _enabledValue = message.Data[0] == ConstantTable.dt(3);
            return;
        }

        if (message.Addr == ConstantTable.dt(9))
        {
            // This decodes high byte first, like monitor_LanralinGetBias, which reads the same
            // register.
            int wrValue = (message.Data[0] << 8) | message.Data[1];
            // The feature is reported enabled only if the flag byte matched and the value differs
            // from ConstantTable.dt(2).
            bool enabledMatches = _enabledValue && wrValue != ConstantTable.dt(2);
            FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(enabledMatches);
        }
    }

    protected override void monitor_LanralinGetBias(CommunicationMessage message)
    {
        byte[] reply = message.Data;
        // Reverses message.Data itself, not a copy; e.g. { 0x12, 0x34 } becomes { 0x34, 0x12 } and
        // reads as 0x1234.
        if (BitConverter.IsLittleEndian) Array.Reverse(reply);

        int tmp = BitConverter.ToUInt16(reply, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(tmp);
    }

    protected override void monitor_LanralinGetPwmSettings(CommunicationMessage message)
    {
        byte[] reply = message.Data;

        // Period comes from reply bytes 0 and 1, width from bytes ConstantTable.dt(3) and
        // ConstantTable.dt(10), matching the layout WritePwmSettings writes.
        byte[] periodBytes = new byte[ConstantTable.dt(3)];
        periodBytes[0] = reply[0];
        periodBytes[1] = reply[1];

        byte[] widthBytes = new byte[ConstantTable.dt(3)];
        widthBytes[0] = reply[ConstantTable.dt(3)];
        widthBytes[1] = reply[ConstantTable.dt(10)];

        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(periodBytes);
            Array.Reverse(widthBytes);
        }

        // The BitArray is built before the mask below, so its last bit still holds the flag from
        // the second width byte.
        BitArray readRegAsBitArray = new BitArray(widthBytes);
        bool pwmEnabled = readRegAsBitArray[readRegAsBitArray.Length - 1];
        // Clears the flag bits so the reported pulse width holds only the width value.
        widthBytes[1] = (byte)(widthBytes[1] & ConstantTable.dt(11));

        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(periodBytes, 0));
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(widthBytes, 0));
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }

    #endregion
}
