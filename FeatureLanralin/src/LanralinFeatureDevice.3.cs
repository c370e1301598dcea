/*
 * Maps a Lanralin feature and a related Briretec feature onto device RAM banks. Each Read method
 * issues a ReadMemoryBank request with a handler. Each handler decodes the reply bytes and adds
 * one row to the matching FeatureData table. Each write method unlocks the target bank, writes,
 * then locks it again. The customer-bank gain is stored big-endian, while the hardware PWM block
 * is little-endian with the enable bit folded into byte 10.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using System.Data;
using DeviceLayerInterface;
using Utility;
using System;
using System.Collections;

internal class LanralinFeatureDevice : FeatureDeviceBase
{
    public LanralinFeatureDevice(CommLayer.ICommunicationManager commManager) : base(commManager) { }
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)MemoryBank.HarcRamHW, (ushort)MemoryBank.HarcRamCustomer };
    }
    protected override void ReadFeatureStatus(NetworkNode node)
    {
        // The flag read is issued before the gain read so that HandleEnabledMessage has set
        // _enabledValue when the gain reply is handled. This relies on replies being handled in
        // request order; otherwise the running state uses the flag from an earlier reply.
        ReadMemoryBank((ushort)MemoryBank.HarcRamCustomer, (byte)CustomerRamAddresses.KH_LanralinFlagMsb, 1, HandleEnabledMessage, node);
        ReadMemoryBank((ushort)MemoryBank.HarcRamCustomer, (byte)CustomerRamAddresses.KH_LanralinAvgGainMsb, 2, HandleEnabledMessage, node);
    }
    protected override void ReadHighestGain(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.HarcRamCustomer, (byte)CustomerRamAddresses.KH_LanralinAvgGainMsb, 2, HandleValueMessage, node);
    }
    protected override void ReadModulationThreshold(NetworkNode node)
    {
        // Reads the whole 11-byte block that ApplyPwmSettings writes: period in bytes 0-1, width
        // low byte in byte 2, and width high byte plus the enable bit in byte 10.
        ReadMemoryBank((ushort)MemoryBank.HarcRamHW, (byte)HardwareRamAddresses.KH_LanralinPwmPeriodAddrMsb, 11, HandlePwmMessage, node);
    }
    protected override void WriteEnabledValue(bool enabled, NetworkNode node)
    {
        // HandleEnabledMessage treats only 2 as enabled, so any other flag byte reads back as
        // disabled.
        byte flags = (byte)(enabled ? 2 : 0);
        UnlockMemoryBank((ushort)MemoryBank.HarcRamCustomer, node);
        WriteMemoryBank((ushort)MemoryBank.HarcRamCustomer, (byte)CustomerRamAddresses.KH_LanralinFlagMsb, new byte[] { flags }, node);
        LockMemoryBank((ushort)MemoryBank.HarcRamCustomer, node);
    }
    protected override void WritePwmPeriod(int value, NetworkNode node)
    {
        // Convert.ToUInt16 throws OverflowException outside 0-65535. After the reverse, newBytes
        // is big-endian on either host: 300 becomes {0x01, 0x2C}, the layout HandleValueMessage
        // decodes from the gain address.
        byte[] newBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(newBytes);
        byte[] bytes = new byte[2];
        bytes[0] = newBytes[0];
        bytes[1] = newBytes[1];
        UnlockMemoryBank((ushort)MemoryBank.HarcRamCustomer, node);
        WriteMemoryBank((ushort)MemoryBank.HarcRamCustomer, (byte)CustomerRamAddresses.KH_LanralinAvgGainMsb, bytes, node);
        LockMemoryBank((ushort)MemoryBank.HarcRamCustomer, node);
    }
    protected override void ApplyPwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // Both values are kept little-endian, so byte 0 is the low byte. For example, a period of
        // 1000 (0x03E8) gives bytes[0]=0xE8 and bytes[1]=0x03.
        byte[] temp = BitConverter.GetBytes(Convert.ToUInt16(HardwareRamSettings.KH_LanralinPwmPeriodValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(temp);
        byte[] newBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(newBytes);
        // Bytes 3 to 9 are never set, so they are written as zero along with the rest of the
        // block.
        byte[] bytes = new byte[11];
        bytes[1] = temp[1];
        bytes[0] = temp[0];
        bytes[2] = newBytes[0];
        // Byte 10 holds the width's high byte together with the enable bit: when enabling, the
        // enable mask is ORed in, and when disabling, the disable mask is ANDed in.
        // HandlePwmMessage reads this bit back from the top of byte 10.
        bytes[10] = featureEnabled ? (byte)(newBytes[1] | HardwareRamSettings.KH_LanralinPwmEnableValue) : (byte)(newBytes[1] & HardwareRamSettings.KH_LanralinPwmDisableValue);
        UnlockMemoryBank((ushort)MemoryBank.HarcRamHW, node);
        WriteMemoryBank((ushort)MemoryBank.HarcRamHW, (byte)HardwareRamAddresses.KH_LanralinPwmPeriodAddrMsb, bytes, node);
        LockMemoryBank((ushort)MemoryBank.HarcRamHW, node);
    }
    protected override void HandleEnabledMessage(CommunicationMessage message)
    {
        if (message.DC == (ushort)MemoryBank.HarcRamCustomer)
        {
            if (message.Addr == (byte)CustomerRamAddresses.KH_LanralinAvgGainMsb)
            {
                // The gain is big-endian, so Data {0x01, 0x2C} gives 300. A row of true is added
                // only if the last flag was 2 and the gain differs from the maximum threshold.
                ushort gainValue = (ushort)((message.Data[0] << 8) | message.Data[1]);
                bool running = _enabledValue && gainValue != HardwareRamSettings.KH_LanralinMaxTH;
                FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(new object[] { running });
            }
        }
        if (message.DC == (ushort)MemoryBank.HarcRamCustomer)
        {
            if (message.Addr == (byte)CustomerRamAddresses.KH_LanralinFlagMsb)
            {
                _enabledValue = message.Data[0] == 2;
            }
        }
    }

    protected override void HandleValueMessage(CommunicationMessage message)
    {
        // bytes is message.Data itself, so the reverse changes the message's array in place. On
        // little-endian hosts the reverse makes ToUInt16 read the data as big-endian, matching
        // WritePwmPeriod.
        byte[] bytes = message.Data;
        if (BitConverter.IsLittleEndian)
            Array.Reverse(bytes);
        int gainValue = BitConverter.ToUInt16(bytes, 0);
        FeatureData[FeatureSet.Lanralin.Value].Rows.Add(new object[] { gainValue });
    }

    protected override void HandlePwmMessage(CommunicationMessage message)
    {
        byte[] LSBbytes = null;
        byte[] MSBbytes = null;
        bool fastPwmReportMode;
        byte[] bytes = message.Data;
        MSBbytes = new byte[2];
        MSBbytes[0] = bytes[0];
        MSBbytes[1] = bytes[1];
        LSBbytes = new byte[2];
        LSBbytes[0] = bytes[2];
        LSBbytes[1] = bytes[10];
        // On little-endian hosts BitConverter already reads these little-endian pairs correctly.
        // Reversing them on big-endian hosts makes the same bytes give the same number.
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(MSBbytes);
            Array.Reverse(LSBbytes);
        }
        BitArray pwmBitArray = new BitArray(LSBbytes);
        // This bit must be read before the masking below, because the masking strips it.
        fastPwmReportMode = pwmBitArray[pwmBitArray.Length - 1];
        // This masks byte 10 before the width is decoded, so the enable bit is removed from the
        // high byte of the reported pulse width.
        int enableIndex = BitConverter.IsLittleEndian ? 1 : 0;
        LSBbytes[enableIndex] = (byte)(LSBbytes[enableIndex] & HardwareRamSettings.KH_LanralinPwmDisableValue);
        // ToInt16 is signed, so a period or width above 32767 comes out negative. For example,
        // bytes 0-1 {0xE8, 0x03} give a period of 1000.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(new object[] { BitConverter.ToInt16(MSBbytes, 0) });
        FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(new object[] { BitConverter.ToInt16(LSBbytes, 0) });
        FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(new object[] { fastPwmReportMode });
    }

    internal void ResetBriretecState(NetworkNode node)
    {
        // Each table is cleared before its read is queued, so the reply adds a fresh row to an
        // empty table instead of adding to old ones.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        QueueAction(() => ReadBriretecEnabled(node), FeatureSet.Lanralin.BriretecEnabled, ReadWriteStatus.Read, node);
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.Read, node);
    }

    internal void ReadBriretecEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.BriretecRamHW, (byte)HardwareRamAddresses.KH_BriretecCntrlLsb, 1, HandleBriretecEnabledMessage, node);
    }

    internal void HandleBriretecEnabledMessage(CommunicationMessage message)
    {
        byte alocntrlMsb = message.Data[0];
        // Only a control byte of exactly 1 counts as enabled.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(new object[] { alocntrlMsb == 1 });
    }

    internal void ResetBriretecValue(NetworkNode node)
    {
        // Unlike ResetBriretecState, this refreshes only the value table.
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.Read, node);
    }

    internal void ReadBriretecValue(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.BriretecRamHW, (byte)HardwareRamAddresses.KH_BriretecValueAddrLsb, 1, HandleBriretecValueMessage, node);
    }

    internal void HandleBriretecValueMessage(CommunicationMessage message)
    {
        byte briretecValue = message.Data[0];
        FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(new object[] { briretecValue });
    }

    internal void ResetBriretecPwmState(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmEnabled(node), FeatureSet.Lanralin.BriretecPwmEnabled, ReadWriteStatus.Read, node);
    }

    internal void ReadBriretecPwmEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort)MemoryBank.BriretecPwmRamHW, (byte)HardwareRamAddresses.KH_BriretecPwmControlLsb, 1, HandleBriretecPwmEnabledMessage, node);
    }

    internal void HandleBriretecPwmEnabledMessage(CommunicationMessage message)
    {
        byte value = message.Data[0];
        // Only 2 is reported as enabled, but any nonzero byte triggers the refresh below. A byte
        // of 1 records false and still re-reads the Briretec state.
        bool flag = message.Data[0] == 2;
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(new object[] { flag });
        if (value != 0)
        {
            // Clears and re-queues the Briretec enabled and value reads for the node that sent
            // this reply.
            ResetBriretecState(message.Node);
        }
    }
}
