/*
 * Reads and writes one feature on a network node through memory banks. The Lanralin enable flag
 * and setpoint live in one bank, the PWM period, width and enable bit in another, and the Briretec
 * values in two more. Each read passes a handler that decodes the reply and adds a row to the
 * matching FeatureData table. Each write is wrapped in an unlock and lock of the same bank.
 * HandleEnabledMessage carries the enable byte in _enabledValue from one reply to the next, and
 * the Briretec pwm-enabled handler queues further Briretec reads when its byte is nonzero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LanralinFeatureDevice : LanralinPwmScript2
{
	public LanralinFeatureDevice(ICommunicationManager commManager)
		: base(commManager)
	{
	}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantTable.ol(6), (ushort)ConstantTable.ol(7) };
	}

	protected override void ReadFeatureBanks(NetworkNode node)
	{
		ReadMemoryBank((ushort) ConstantTable.ol(7), (byte) ConstantTable.ol(8), 1, HandleEnabledMessage, node);
		ReadMemoryBank((ushort) ConstantTable.ol(7), (byte) ConstantTable.ol(9), 2, HandleEnabledMessage, node);
	}

	protected override void PrepareToAqData(NetworkNode node)
	{
		// This uses the same address and length as the setpoint read in ReadFeatureBanks, but
		// HandleValueMessage decodes the reply as a plain value, not as part of the enabled check.
		ReadMemoryBank((ushort) ConstantTable.ol(7), (byte) ConstantTable.ol(9), 2, HandleValueMessage, node);
	}

	protected override void PerformFeatureAQ(NetworkNode node)
	{
		ReadMemoryBank((ushort) ConstantTable.ol(6), (byte) ConstantTable.ol(5), (byte) ConstantTable.ol(5), HandlePwmStatusMessage, node);
	}

    protected override void SetFeatureEnabled(bool enabled, NetworkNode node)
    {
        // HandleEnabledMessage reads back only 2 as enabled, so enabling writes 2 and disabling
        // writes 0.
        var value = (byte) (enabled ? 2 : 0);

        // The bank is unlocked for this one write and locked again straight after it.
        UnlockMemoryBank((ushort) ConstantTable.ol(7), node);
        WriteMemoryBank((ushort) ConstantTable.ol(7), (byte) ConstantTable.ol(8), new byte[1] { value }, node);
        LockMemoryBank((ushort) ConstantTable.ol(7), node);
    }

    protected override void WriteValueBank(Int32 value, NetworkNode node)
    {
        // Convert.ToUInt16 throws for values outside 0 to 65535. The bytes are sent high byte
        // first: 300 is 0x012C, so GetBytes gives {0x2C, 0x01} on a little-endian host, and after
        // the reverse the bank gets {0x01, 0x2C}.
        byte[] setValueBytes = BitConverter.GetBytes(Convert.ToUInt16(value));
        if (BitConverter.IsLittleEndian)
            Array.Reverse(setValueBytes);
        var bytes = new byte[2];

        bytes[0] = setValueBytes[0];
        bytes[1] = setValueBytes[1];

        UnlockMemoryBank((ushort) ConstantTable.ol(7), node);
        WriteMemoryBank((ushort) ConstantTable.ol(7), (byte) ConstantTable.ol(9), bytes, node);
        LockMemoryBank((ushort) ConstantTable.ol(7), node);
    }

    protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
    {
        // The PWM bank takes both 16-bit fields low byte first, so the reverse runs only on a
        // big-endian host, which is the opposite of WriteValueBank.
        byte[]  pwmPeriodBytes = BitConverter.GetBytes(Convert.ToUInt16(ConstantTable.ol(4)));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmPeriodBytes);
        byte[]  pwmWidthAbsoluteBytes = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
        if (!BitConverter.IsLittleEndian)
            Array.Reverse(pwmWidthAbsoluteBytes);
        var bytes = new byte[ConstantTable.ol(5)];

        bytes[0] = pwmPeriodBytes[0];
        bytes[1] = pwmPeriodBytes[1];
        bytes[2] = pwmWidthAbsoluteBytes[0];
        // The high byte of the width also holds the enable flag. OR with ol(12) sets the flag and
        // AND with ol(11) clears it, and HandlePwmStatusMessage applies the same ol(11) mask when
        // it reads the width back.
        bytes[ConstantTable.ol(10)] = (byte) (featureEnabled ? pwmWidthAbsoluteBytes[1] | ConstantTable.ol(12) : pwmWidthAbsoluteBytes[1] & ConstantTable.ol(11));

        UnlockMemoryBank((ushort) ConstantTable.ol(6), node);
        WriteMemoryBank((ushort) ConstantTable.ol(6), (byte) ConstantTable.ol(5), bytes, node);
        LockMemoryBank((ushort) ConstantTable.ol(6), node);
    }

	protected override void HandleEnabledMessage(CommunicationMessage message)
	{
		if (message.DC == ConstantTable.ol(7))
		{
			if (message.Addr == ConstantTable.ol(8))
			{
				// Any other byte, including 1, leaves the flag false.
				_enabledValue = (message.Data[0] == 2);
			}
			else if (message.Addr == ConstantTable.ol(9))
			{
				// The setpoint is decoded high byte first, as HandleValueMessage reads it.
				var lanralinValue = (ushort)((message.Data[0] << 8) | message.Data[1]);
			    // The alarm counts as enabled only when the enable byte was read as 2 and the
			    // setpoint is not the sentinel value. This relies on the address-8 read from
			    // ReadFeatureBanks arriving before the address-9 read.
			    var enabled = _enabledValue && lanralinValue != ConstantTable.ol(2);

				FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(enabled);
			}
		}
	}

	protected override void HandleValueMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;
		// The reply is high byte first. Because data is the same array as message.Data, the
		// reverse also changes the message's own bytes. For example, {0x01, 0x2C} becomes 300.
		if (BitConverter.IsLittleEndian)
			Array.Reverse(data);
		int value = BitConverter.ToUInt16(data, 0);
		FeatureData[FeatureSet.Lanralin.Value].Rows.Add(value);
	}

	protected override void HandlePwmStatusMessage(CommunicationMessage message)
	{
		var bytes = message.Data;
        var modeRegister = new byte[2];
	    modeRegister[0] = bytes[0];
	    modeRegister[1] = bytes[1];
        var enableRegister = new byte[2];
	    enableRegister[0] = bytes[2];
	    enableRegister[1] = bytes[ConstantTable.ol(10)];
		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(modeRegister);
			Array.Reverse(enableRegister);
		}
		// BitArray stores byte 0 in bits 0 to 7 and byte 1 in bits 8 to 15, each lowest bit first.
		var bitMask = new BitArray(enableRegister);
		// The last bit is the top bit of enableRegister[1]. For example, {0x34, 0x92} gives true.
		// It is taken before the mask below strips that byte.
		var pwmEnabled = bitMask[bitMask.Length - 1];

        enableRegister[1] = (byte)(enableRegister[1] & ConstantTable.ol(11)); // Masked to remove the pwm mode
        // Both fields are read as signed 16-bit values, so a field of 0x8000 or more comes out
        // negative.
        FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(modeRegister, 0));
	    FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(enableRegister, 0));
		FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(pwmEnabled);
    }

    internal void QueueBriretecReads(NetworkNode node)
    {
        // Each table is cleared before its read is queued, so rows from an earlier read don't sit
        // beside the new one.
        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
        QueueAction(() => ReadBriretecEnabled(node), FeatureSet.Lanralin.BriretecEnabled, ReadWriteStatus.Read, node);
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.Read, node);
    }

    internal void ReadBriretecEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.ol(13), (byte) ConstantTable.ol(5), 1, OnBriretecEnabledMessage, node);
    }
  
    internal void OnBriretecEnabledMessage(CommunicationMessage message)
    {
        // Briretec counts only 1 as enabled, while the Lanralin and PWM bytes use 2.
        var value = message.Data[0];

        FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(value == 1);
    }

    internal void QueueBriretecValueActions(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
        QueueAction(() => ReadBriretecValue(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.Read, node);
    }

    internal void ReadBriretecValue(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.ol(13), (byte) ConstantTable.ol(8), 1, OnBriretecValueMessage, node);
    }

    internal void OnBriretecValueMessage(CommunicationMessage message)
    {
        var data = message.Data[0];

        // The raw byte is stored as it is, with no scaling or byte-order step.
        FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(data);
    }

    internal void QueueBriretecPwmEnabledActions(NetworkNode node)
    {
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
        QueueAction(() => ReadBriretecPwmEnabled(node), FeatureSet.Lanralin.BriretecPwmEnabled, ReadWriteStatus.Read, node);
    }

    internal void ReadBriretecPwmEnabled(NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantTable.ol(14), (byte) ConstantTable.ol(15), 1, OnBriretecPwmEnabledMessage, node);
    }

    internal void OnBriretecPwmEnabledMessage(CommunicationMessage message)
    {
        var pwmValue = message.Data[0];

        // Only 2 is stored as enabled, yet any nonzero byte queues the Briretec reads for the node
        // that sent this reply.
        FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(message.Data[0] == 2);

        if (pwmValue != 0)
            QueueBriretecReads(message.Node);
    }
}
