/*
 * Reads and writes a Briretec low-power flag, a PWM pulse width setting and an enabled/value byte
 * pair on a network node through the base class's memory bank calls. Each Read method queues a
 * bank read at a fixed address and length. The matching handler decodes the returned bytes and
 * appends one row to the FeatureData table for that feature. Writes unlock the bank, write, then
 * lock it again. HandleLanralinMessage needs the configuration reply before the two-byte value
 * reply, because it combines the value with the flag stored from the first reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CommLayerInterface;
using Utility;

internal class LanralinPwmFeatureReader : DeviceFeature
{
	public LanralinPwmFeatureReader(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}
	public override List<UInt16> UsedMemoryBanks()
	{
        // Lists only the two banks this class writes to; the custom device bank is only read here.
        return new List<UInt16> { (UInt16)MemoryBank.MEMBANK_PROFILE_SUPPLEMENTAL, (UInt16)MemoryBank.MEMBANK_RESERVED };
	}
	/// <summary>
	/// reads briretec lanralin values and features from the device
	/// </summary>
	protected override void ReadLanralinBanks(NetworkLayout.NetworkNode node)
	{
		// The configuration byte is requested before the value so its flag is already stored when
		// the value reply is handled.
		base.ReadMemoryBank((UInt16)MemoryBank.MEMBANK_CUSTOM_DEVICE, (byte)CustomMemoryDefinitionsInCustomDataBank.START_OF_BRIRETEC_ULTRA_LOW_POWER_CONFIGURATION, 1, dr, node);
		base.ReadMemoryBank((UInt16)MemoryBank.MEMBANK_CUSTOM_DEVICE, (byte)CustomMemoryDefinitionsInCustomDataBank.START_BRIRETEC_ULTRA_LOW_POWER_FEATURE_ENABLED, 2, dr, node);
	}
	protected override void HandleLanralinMessage(CommunicationMessage message)
	{
		if (message.DC == (UInt16)MemoryBank.MEMBANK_CUSTOM_DEVICE)
		{
			if (message.Addr == (uint)CustomMemoryDefinitionsInCustomDataBank.START_OF_BRIRETEC_ULTRA_LOW_POWER_CONFIGURATION)
			{
				// Only a configuration byte of exactly 2 counts as enabled; the result is kept in
				// the field for the value reply that follows.
				_LANRALIN_ENABLED_VALUE = message.Data[0] == 2;
			}
			else if (message.Addr == (uint)CustomMemoryDefinitionsInCustomDataBank.START_BRIRETEC_ULTRA_LOW_POWER_FEATURE_ENABLED)
			{
				// The two bytes are big-endian, so Data {0x01, 0x02} gives 0x0102.
				UInt16 lanralinValue = (UInt16)((message.Data[0] << 8) | message.Data[1]);
				// Reported as enabled only when the configuration flag was set and the value
				// differs from the default constant.
				bool lanralinEnabled = _LANRALIN_ENABLED_VALUE && lanralinValue != (UInt16)ULTRA_LOW_POWER_ENABLED_DEFAULT;

				FeatureData[FeatureSet.Briretec.LanralinEnabled].Rows.Add(lanralinEnabled);
			}
		}
	}
	/// <summary>
	/// reads briretec lanralin value
	/// </summary>
	protected override void ReadLanralinValue(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank((UInt16)MemoryBank.MEMBANK_CUSTOM_DEVICE, (byte)CustomMemoryDefinitionsInCustomDataBank.START_BRIRETEC_ULTRA_LOW_POWER_FEATURE_ENABLED, 2, ds, node);
	}
	protected override void OnReadLanralinValueComplete(CommunicationMessage message)
	{
		byte[] data = message.Data;

		// data is the same array as message.Data, so this reverses the reply in place; afterwards
		// the big-endian bytes {0x01, 0x02} read as 258.
		if (BitConverter.IsLittleEndian == true)
			Array.Reverse(data);

		int y = BitConverter.ToUInt16(data, 0);
					
		FeatureData[FeatureSet.Briretec.LanralinValue].Rows.Add(y);
	}
	/// <summary>
	/// sends briretec pwm pulse width and enabled flag
	/// </summary>
	protected override void WritePwmConfig(bool featureEnabled, int pwmWidthValue, NetworkLayout.NetworkNode node)
	{
		// Command and width are both laid out low byte first on any host, since reversing happens
		// only on big-endian machines.
		byte[] PulseWidthCommand_DataToBeSent = BitConverter.GetBytes(Convert.ToUInt16(LanralinConstants.PULSE_WIDTH_COMMAND));
		if (BitConverter.IsLittleEndian == false)
		{
			Array.Reverse(PulseWidthCommand_DataToBeSent);
		}

		byte[] y = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));
		if (BitConverter.IsLittleEndian == false)
		{
			Array.Reverse(y);
		}

		// Bytes 4 and 5 are never assigned and stay zero.
		byte[] valueToWriteToMemoryBank = new byte[6];
		valueToWriteToMemoryBank[0] = PulseWidthCommand_DataToBeSent[0];
		valueToWriteToMemoryBank[1] = PulseWidthCommand_DataToBeSent[1];
		valueToWriteToMemoryBank[2] = y[0];
		// The high width byte also carries the enabled flag: for width 0x0123 the bytes are {0x23,
		// 0x01}, and enabling stores 0x0F while disabling stores 0x00.
		valueToWriteToMemoryBank[3] = !featureEnabled ? (byte)(y[1] & 0xF2) : (byte)(y[1] | 0x0E);
		// The write must sit between unlock and lock of the same bank.
		UnlockMemoryBank((UInt16)MemoryBank.MEMBANK_PROFILE_SUPPLEMENTAL, node);
		WriteMemoryBank((UInt16)MemoryBank.MEMBANK_PROFILE_SUPPLEMENTAL, (byte)LanralinConstants.LANRALIN_READ_WRITE_ADDRESS, valueToWriteToMemoryBank, node);
		LockMemoryBank((UInt16)MemoryBank.MEMBANK_PROFILE_SUPPLEMENTAL, node);
	}
	/// <summary>
	/// reads briretec pwm period, pulse width and enabled flag
	/// </summary>
	protected override void ReadPwmBank(NetworkLayout.NetworkNode node)
	{
		// Four bytes: the first two are decoded as the period and the last two as pulse width plus
		// flag.
		base.ReadMemoryBank((UInt16)MemoryBank.MEMBANK_PROFILE_SUPPLEMENTAL, (byte)LanralinConstants.LANRALIN_READ_WRITE_ADDRESS, 4, OnReadLanralinPulseWidthCompleteAndToggleAcidTimeComplete, node);
	}
	protected override void OnReadLanralinPulseWidthCompleteAndToggleAcidTimeComplete(CommunicationMessage message)
	{
		bool enabled;

		byte[] data = message.Data;

		byte[] pwmPeriod = new byte[2];
		pwmPeriod[0] = data[0];
		pwmPeriod[1] = data[1];
		byte[] pwmValue = new byte[2];
		pwmValue[0] = data[2];
		pwmValue[1] = data[3];

		// The buffers are little-endian; reversing on big-endian hosts lets ToInt16 read them in
		// that order.
		if (BitConverter.IsLittleEndian == false)
		{
			Array.Reverse(pwmPeriod);
			Array.Reverse(pwmValue);
		}

		BitArray bitArray = new BitArray(pwmValue);

		// The enabled flag is bits 1-3 of the high pulse-width byte, as set by the write; a
		// disabled write clears bits 2-3.
		enabled = (data[3] & 0x0E) == 0x0E;
		// Applies the same 0xF2 mask the write uses to the high byte before the pulse width is
		// decoded.
		pwmValue[BitConverter.IsLittleEndian ? 1 : 0] = (byte)(pwmValue[BitConverter.IsLittleEndian ? 1 : 0] & 0xF2);
		// Decoded as signed 16-bit, so values above 0x7FFF come out negative.
		FeatureData[FeatureSet.Briretec.PwmPeriod].Rows.Add(BitConverter.ToInt16(pwmPeriod, 0));
		FeatureData[FeatureSet.Briretec.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(pwmValue, 0));
		FeatureData[FeatureSet.Briretec.PwmEnabled].Rows.Add(enabled);
	}
	/// <summary>
	/// sends lanralin value
	/// </summary>
	protected override void WriteEnabledValue(bool enabled, int value, NetworkLayout.NetworkNode node)
	{
		byte[] valueToWriteToMemoryBank = new byte[2];

		// true becomes 1 and false 0, matching the == 1 test in OnReadEnabledComplete.
		valueToWriteToMemoryBank[0] = Convert.ToByte(enabled);
		// Only the low 8 bits are kept, so 300 is stored as 44.
		valueToWriteToMemoryBank[1] = (byte)value;
		byte[] valueToSend = valueToWriteToMemoryBank;

		UnlockMemoryBank((UInt16)MemoryBank.MEMBANK_RESERVED, node);
		WriteMemoryBank((UInt16)MemoryBank.MEMBANK_RESERVED, (byte)CustomMemoryDefinitionsInMfgDataBank.START_BRIRETEC_LANRALIN_FEATURE_ENABLED, valueToSend, node);
		LockMemoryBank((UInt16)MemoryBank.MEMBANK_RESERVED, node);
	}
	/// <summary>
	/// reads briretec value
	/// </summary>
	protected override void ReadValueBank(NetworkLayout.NetworkNode node)
	{
		// The value byte sits one past the enabled byte written by WriteEnabledValue.
		base.ReadMemoryBank((UInt16)MemoryBank.MEMBANK_RESERVED, (byte)(CustomMemoryDefinitionsInMfgDataBank.START_BRIRETEC_LANRALIN_FEATURE_ENABLED + 1), 1, OnReadLanralinEnabledComplete, node);
	}
	protected override void OnReadLanralinEnabledComplete(CommunicationMessage message)
	{
		byte messageReceived = message.Data[0];
		FeatureData[FeatureSet.Briretec.Value].Rows.Add(messageReceived);
	}
	/// <summary>
	/// reads briretec enabled
	/// </summary>
	protected override void ReadEnabledBank(NetworkLayout.NetworkNode node)
	{
		base.ReadMemoryBank((UInt16)MemoryBank.MEMBANK_RESERVED, (byte)CustomMemoryDefinitionsInMfgDataBank.START_BRIRETEC_LANRALIN_FEATURE_ENABLED, 1, OnReadEnabledComplete, node);
	}
	protected override void OnReadEnabledComplete(CommunicationMessage message)
	{
		byte messageReceived = message.Data[0];
		// Any byte other than 1 reads as disabled.
		FeatureData[FeatureSet.Briretec.Enabled].Rows.Add(messageReceived == 1);
	}
}
