/*
 * Maps feature reads and writes onto memory-bank accesses provided by FeatureDeviceBase. Each read
 * passes a bank, start address, length and callback to ReadMemoryBank, and the callback decodes
 * the reply bytes into a row of the matching FeatureData table. Each write unlocks its bank,
 * writes, then locks it again. HandleEnabledMessage combines _enabledValue, stored from the reply
 * at one address, with the width from the reply at the other. The BRIRETEC methods clear a table
 * and then queue its read through QueueAction; a nonzero PWM enable byte queues fresh enable and
 * value reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class LanralinFeatureDevice : FeatureDeviceBase {
	public LanralinFeatureDevice(ICommunicationManager commManager) : base(commManager)
	{}

	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)ConstantSource.ol(6), (ushort)ConstantSource.ol(7) };
	}

	protected override void ReadStatusBanks(NetworkNode node)
	{
		// This read is issued before the two-byte read below, whose handler combines the width it
		// receives with the _enabledValue set by this one.
		ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), 1,
		               message => HandleEnabledMessage(message), node);

		ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), 2, 
		               message => HandleEnabledMessage(message), node);
	}

	protected override void ReadFeature(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), 2, 
		               message => HandleValueMessage(message), node);
	}

	protected override void ReadAnalog(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), (byte)ConstantSource.ol(5), 
		               message => HandlePwmMessage(message), node);
	}

	protected override void ForceFeatureOutput(bool enabled, NetworkNode node)
	{
		// The flag is written as one of two configured byte values, and HandleEnabledMessage
		// compares against the same ConstantSource.ol(3) value when reading it back.
		byte value = (byte)((enabled) ? ConstantSource.ol(3) : ConstantSource.ol(1));

		UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
		WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(8), new byte[] { value }, node);
		LockMemoryBank((ushort)ConstantSource.ol(7), node);
	}

	protected override void WriteUInt16Value(int value, NetworkNode node)
	{
		// Convert.ToUInt16 throws OverflowException for values outside 0 to 65535.
		byte[] val_bytes = BitConverter.GetBytes(Convert.ToUInt16(value));

		// Reversing on little-endian hosts puts the most significant byte first, so 0x1234 becomes
		// {0x12, 0x34}.
		if(BitConverter.IsLittleEndian)
			Array.Reverse(val_bytes);

		byte[] data = new byte[2];

		data[0] = val_bytes[0];
		data[1] = val_bytes[1];

		UnlockMemoryBank((ushort)ConstantSource.ol(7), node);
		WriteMemoryBank((ushort)ConstantSource.ol(7), (byte)ConstantSource.ol(9), data, node);
		LockMemoryBank((ushort)ConstantSource.ol(7), node);
	}

	protected override void WritePwmSettings(bool featureEnabled, int pwmWidthValue, NetworkNode node)
	{
		// Unlike WriteUInt16Value, these values are laid out least significant byte first, so only
		// big-endian hosts reverse them.
		byte[] val_pwmPeriodValue = BitConverter.GetBytes(Convert.ToUInt16(ConstantSource.ol(4)));

		if (!BitConverter.IsLittleEndian)
			Array.Reverse(val_pwmPeriodValue);

		byte[] val_pwmWidthValue = BitConverter.GetBytes(Convert.ToUInt16(pwmWidthValue));

		if (!BitConverter.IsLittleEndian)
			Array.Reverse(val_pwmWidthValue);

		byte[] valuesToWrite = new byte[ConstantSource.ol(5)];

		// LSB
		valuesToWrite[0] = val_pwmPeriodValue[0];
		// MSB
		valuesToWrite[1] = val_pwmPeriodValue[1];

		valuesToWrite[2] = val_pwmWidthValue[0];

		// MSB
		valuesToWrite[ConstantSource.ol(10)] = (featureEnabled) ? (byte)(val_pwmWidthValue[1] | ConstantSource.ol(12)) : (byte)(val_pwmWidthValue[1] & ConstantSource.ol(11));

		UnlockMemoryBank((ushort)ConstantSource.ol(6), node);
		WriteMemoryBank((ushort)ConstantSource.ol(6), (byte)ConstantSource.ol(5), valuesToWrite, node);
		LockMemoryBank((ushort)ConstantSource.ol(6), node);
	}

	protected override void HandleEnabledMessage(CommunicationMessage message)
	{
		if (message.DC == ConstantSource.ol(7))
		{
			if (message.Addr == ConstantSource.ol(8))
				_enabledValue = message.Data[0] == ConstantSource.ol(3);
			else if (message.Addr == ConstantSource.ol(9))
			{
				// The width arrives most significant byte first, so {0x01, 0x2C} gives 300.
				int pwmWidthValue = (message.Data[0] << 8) | message.Data[1];

				// The feature counts as enabled only if the earlier enable byte matched and the
				// width differs from the configured value ConstantSource.ol(2).
				bool isEnabled = _enabledValue && pwmWidthValue != ConstantSource.ol(2);

				FeatureData[FeatureSet.Lanralin.Enabled].Rows.Add(isEnabled);
			}
		}
	}

	protected override void HandleValueMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;

		// The reverse happens in place on the message's own Data array, so its byte order changes
		// for any later reader. For example, {0x01, 0x2C} becomes {0x2C, 0x01}, which ToUInt16
		// reads as 300.
		if (BitConverter.IsLittleEndian)
			Array.Reverse(data);

		int val = BitConverter.ToUInt16(data, 0);

		FeatureData[FeatureSet.Lanralin.Value].Rows.Add(val);
	}

	protected override void HandlePwmMessage(CommunicationMessage message)
	{
		byte[] data = message.Data;

		byte[] periodValues = new byte[2];
		periodValues[0] = data[0];
		periodValues[1] = data[1];

		byte[] values = new byte[2];
		values[0] = data[2];
		values[1] = data[ConstantSource.ol(10)];

		// Bytes arrive least significant first, as WritePwmSettings writes them, so only
		// big-endian hosts need the reverse.
		if (!BitConverter.IsLittleEndian)
		{
			Array.Reverse(periodValues);
			Array.Reverse(values);
		}

		// BitArray numbers bits from the low bit of the first byte, so the last index is the top
		// bit of values[1], the bit where WritePwmSettings stores the enable flag.
		BitArray bitArray = new BitArray(values);

		bool bit = bitArray[bitArray.Length - 1];
		// The flag bit is masked off so that it does not enter the pulse width value.
		values[1] = (byte)(values[1] & ConstantSource.ol(11));

		// ToInt16 is signed, so a period whose top bit is set is stored as a negative number.
		FeatureData[FeatureSet.Lanralin.PwmPeriod].Rows.Add(BitConverter.ToInt16(periodValues, 0));
		FeatureData[FeatureSet.Lanralin.PwmPulseWidth].Rows.Add(BitConverter.ToInt16(values, 0));
		FeatureData[FeatureSet.Lanralin.PwmEnabled].Rows.Add(bit);
	}

	#region BRIRETEC

	/// <summary>
	/// Queue reading of the BRIRETEC enable and BRIRETEC value
	/// </summary>
	internal void ReadBriretecFeatures(NetworkNode node)
	{
		// Each table is cleared before its read is queued so that rows from an earlier read are
		// not left alongside the new one.
		FeatureData[FeatureSet.Lanralin.BriretecEnabled].Clear();
		QueueAction(() => ReadBriretecEnabledBank(node), FeatureSet.Lanralin.BriretecEnabled, ReadWriteStatus.OK, node);
		FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
		QueueAction(() => ReadBriretecValueBank(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.OK, node);
	}

	/// <summary>
	/// Retrieve BRIRETEC Enable
	/// </summary>
	internal void ReadBriretecEnabledBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(13), (byte)ConstantSource.ol(5), 1, 
		               (message) => StoreBriretecEnabled(message), node);
	}

	/// <summary>
	/// Callback for retrieving BRIRETEC Enable
	/// </summary>
	internal void StoreBriretecEnabled(CommunicationMessage message)
	{
		byte enableValue = message.Data[0];
		// Only a byte equal to 1 counts as enabled; any other value is stored as false.
		FeatureData[FeatureSet.Lanralin.BriretecEnabled].Rows.Add(enableValue == 1);
	}

	/// <summary>
	/// Queue reading of the BRIRETEC value
	/// </summary>
	internal void QueueBriretecValueRead(NetworkNode node)
	{
		// Only the value table is cleared here, so the enable table keeps its rows.
		FeatureData[FeatureSet.Lanralin.BriretecValue].Clear();
		QueueAction(() => ReadBriretecValueBank(node), FeatureSet.Lanralin.BriretecValue, ReadWriteStatus.OK, node);
	}

	/// <summary>
	/// Retrieve BRIRETEC Value
	/// </summary>
	internal void ReadBriretecValueBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(13), (byte)ConstantSource.ol(8), 1, 
		               (message) => StoreBriretecValue(message), node);
	}

	/// <summary>
	/// Callback for retrieving BRIRETEC Value
	/// </summary>
	internal void StoreBriretecValue(CommunicationMessage message)
	{
		byte value = message.Data[0];
		FeatureData[FeatureSet.Lanralin.BriretecValue].Rows.Add(value);
	}

	/// <summary>
	/// Queue reading of the BRIRETEC PWM Enable
	/// </summary>
	internal void QueueBriretecPwmEnabledRead(NetworkNode node)
	{
		FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Clear();
		QueueAction(() => ReadBriretecPwmEnabledBank(node), FeatureSet.Lanralin.BriretecPwmEnabled, ReadWriteStatus.OK, node);
	}

	/// <summary>
	/// Retrieve BRIRETEC PWM Enable
	/// </summary>
	internal void ReadBriretecPwmEnabledBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantSource.ol(14), (byte)ConstantSource.ol(15), 1, 
		               (message) => StoreBriretecPwmEnabled(message), node);
	}

	/// <summary>
	/// Callback for retrieving BRIRETEC PWM Enable
	/// </summary>
	internal void StoreBriretecPwmEnabled(CommunicationMessage message)
	{
		byte enableValue = message.Data[0];
		// The stored flag is true only for the ConstantSource.ol(3) byte, while the check below
		// reacts to any nonzero byte. Other nonzero values therefore store false and still queue
		// the reads.
		bool value = message.Data[0] == ConstantSource.ol(3);
		FeatureData[FeatureSet.Lanralin.BriretecPwmEnabled].Rows.Add(value);

		if (enableValue != 0)
		{
			// A nonzero byte queues fresh BRIRETEC reads, which clear the enable and value tables
			// first.
			ReadBriretecFeatures(message.Node);
		}
	}

	#endregion BRIRETEC
}
