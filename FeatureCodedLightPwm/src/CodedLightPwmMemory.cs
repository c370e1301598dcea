/*
 * Reads and writes a coded-light PWM configuration on a network node through three memory banks.
 * Bank sb(24) holds duty-cycle levels, calibrated LED current, reference voltage and a
 * configuration CRC, and banks sb(25) and sb(26) each hold a range of offset tables plus their own
 * CRC. Every write unlocks its bank, writes, then locks it again, and also appends the bytes it
 * sends to that bank's running list. Each Write...Crc method computes an 8-bit CRC over that list
 * and stores it, so the matching reset must run before the data writes and the CRC write after
 * them. Each read passes a handler to ReadMemoryBank that splits the reply into values and passes
 * them on through the base Add...Row methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;
using Utility;

internal class CodedLightPwmMemory : CodedLightPwmScript
{
	// One running byte list per bank checksum, filled in write order.
	private List<byte> _calculateConfigurationCrc;
	/// <summary>
	/// Cleared by ResetOffsetTables and fed only by the short[] WriteMemoryBank overload for bank
	/// sb(25).
	/// </summary>
	private List<byte> _calculateOffset10To50Crc;
	/// <summary>
	/// Cleared by ResetFeatureValues and fed only by the short[] WriteMemoryBank overload for bank
	/// sb(26).
	/// </summary>
	private List<byte> _calculateOffset60To100Crc;

	public CodedLightPwmMemory(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		_calculateConfigurationCrc = new List<byte>();
		_calculateOffset10To50Crc = new List<byte>();
		_calculateOffset60To100Crc = new List<byte>();
	}

	/// <summary>
	/// Builds a new list on each call, naming the three banks this class unlocks, writes and reads.
	/// </summary>
	public override List<ushort> UsedMemoryBanks() => new List<ushort>
	{
		(ushort)ConstantTable.sb(24),
		(ushort)ConstantTable.sb(25),
		(ushort)ConstantTable.sb(26)
	};

	/// <summary>
	/// Writes every duty cycle's level into bank sb(24) under a single unlock/lock pair, and adds
	/// each two-byte mask to the configuration CRC list in the order written.
	/// </summary>
	protected override void QueueOffsetValuesSync(List<DutyCycle> dutyCycles, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);

		foreach (var dutyCycle in dutyCycles)
		{
			// Slot from the percent: the base is sb(15), and each sb(4) step of DutyPercent moves
			// sb(12) bytes on. Integer division truncates a percent between steps down to the
			// lower slot.
			byte address = (byte)(ConstantTable.sb(15) + (dutyCycle.DutyPercent / ConstantTable.sb(4) - ConstantTable.sb(1)) * ConstantTable.sb(12));

			var utcsMask = UtcsMask(dutyCycle.Level);

			WriteMemoryBank((ushort)ConstantTable.sb(24), address, utcsMask, node);

			_calculateConfigurationCrc.AddRange(utcsMask);
		}

		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// PrepareFetchingDataForDutyCycles parses the reply as sb(4) entries laid out the same way
	/// QueueOffsetValuesSync writes them.
	/// </summary>
	protected override void ReadDutyCycles(NetworkNode node)
		=> ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(15), (byte)ConstantTable.sb(3), PrepareFetchingDataForDutyCycles, node);

	/// <summary>
	/// Only the last table's percent picks the bank, and every table in the list is then written to
	/// that bank. An empty list passes the range check, and Last() then throws
	/// InvalidOperationException.
	/// </summary>
	protected override void WriteOffsetValues(List<CodedLightTables> offsets, NetworkNode node)
	{
		byte address;
		byte threshold = (byte)ConstantTable.sb(2);

		// Every table is range-checked before a bank is unlocked, so a value out of range sends
		// nothing and leaves no bank unlocked.
		if (offsets.Any(offset => new[] { offset.Levels, offset.RampUp, offset.RampDown, offset.HoldLevels, offset.FadeLevels }.Any(data => data.Any(value => value > ConstantTable.sb(32) || value < ConstantTable.sb(33)))))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, ResourceLookup.ry(35951), ResourceLookup.ry(35942)));
		}

		if (offsets.Last().Percent > threshold)
		{
			UnlockMemoryBank((ushort)ConstantTable.sb(26), node);

			foreach (var offset in offsets)
			{
				// The upper bank subtracts sb(17) instead of sb(1) from the step count, so its
				// first percent starts at the same base sb(15) as the lower bank's.
				// ApplyPercentOffsets uses this same formula for reads.
				address = (byte)(ConstantTable.sb(15) + (offset.Percent / ConstantTable.sb(4) - ConstantTable.sb(17)) * ConstantTable.sb(2));

				// Each of the five fields lands at a fixed offset from the table's address, and
				// each call also adds its packed bytes to the sb(26) CRC list.
				WriteMemoryBank(offset.Levels, address, (ushort)ConstantTable.sb(26), node);
				WriteMemoryBank(offset.RampUp, (byte)(address + ConstantTable.sb(4)), (ushort)ConstantTable.sb(26), node);
				WriteMemoryBank(offset.RampDown, (byte)(address + ConstantTable.sb(3)), (ushort)ConstantTable.sb(26), node);
				WriteMemoryBank(offset.HoldLevels, (byte)(address + ConstantTable.sb(5)), (ushort)ConstantTable.sb(26), node);
				WriteMemoryBank(offset.FadeLevels, (byte)(address + ConstantTable.sb(6)), (ushort)ConstantTable.sb(26), node);
			}

			LockMemoryBank((ushort)ConstantTable.sb(26), node);
		}
		else
		{
			UnlockMemoryBank((ushort)ConstantTable.sb(25), node);

			foreach (var offset in offsets)
			{
				address = (byte)(ConstantTable.sb(15) + (offset.Percent / ConstantTable.sb(4) - ConstantTable.sb(1)) * ConstantTable.sb(2));

				WriteMemoryBank(offset.Levels, address, (ushort)ConstantTable.sb(25), node);
				WriteMemoryBank(offset.RampUp, (byte)(address + ConstantTable.sb(4)), (ushort)ConstantTable.sb(25), node);
				WriteMemoryBank(offset.RampDown, (byte)(address + ConstantTable.sb(3)), (ushort)ConstantTable.sb(25), node);
				WriteMemoryBank(offset.HoldLevels, (byte)(address + ConstantTable.sb(5)), (ushort)ConstantTable.sb(25), node);
				WriteMemoryBank(offset.FadeLevels, (byte)(address + ConstantTable.sb(6)), (ushort)ConstantTable.sb(25), node);
			}

			LockMemoryBank((ushort)ConstantTable.sb(25), node);
		}
	}

	/// <summary>
	/// Reads one offset table from bank sb(25). A percent that matches none of the five constants
	/// sends no read at all.
	/// </summary>
	protected override void ApplyOffsetPercent(NetworkNode node, int percent)
	{
		var messageLength = (byte)ConstantTable.sb(2);
		// Same address formula as the lower-bank branch of WriteOffsetValues, so a table is read
		// back from where it was written.
		var address = (byte)(ConstantTable.sb(15) + (percent / ConstantTable.sb(4) - ConstantTable.sb(1)) * messageLength);

		// The split on sb(3) only narrows the exact-match checks and has no effect on the address.
		if (percent > ConstantTable.sb(3))
		{
			if (percent == ConstantTable.sb(5))
			{
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, messageLength, PrepareFetchingDataForOffsets30Percent, node);
			}
			else if (percent == ConstantTable.sb(6))
			{
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, messageLength, PrepareFetchingDataForOffsets40Percent, node);
			}
			else if (percent == ConstantTable.sb(2))
			{
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, messageLength, PrepareFetchingDataForOffsets50Percent, node);
			}
		}
		else if (percent == ConstantTable.sb(4))
		{
			ReadMemoryBank((ushort)ConstantTable.sb(25), address, messageLength, PrepareFetchingDataForOffsets10Percent, node);
		}
		else if (percent == ConstantTable.sb(3))
		{
			ReadMemoryBank((ushort)ConstantTable.sb(25), address, messageLength, PrepareFetchingDataForOffsets20Percent, node);
		}
	}

	/// <summary>
	/// Same as ApplyOffsetPercent, but for the upper offset bank with its own address base.
	/// </summary>
	protected override void ApplyPercentOffsets(NetworkNode node, int percent)
	{
		var messageLength = (byte)ConstantTable.sb(2);
		// Base sb(15) with sb(17) steps subtracted, the same formula the upper-bank branch of
		// WriteOffsetValues uses.
		var address = (byte)(ConstantTable.sb(15) + (percent / ConstantTable.sb(4) - ConstantTable.sb(17)) * messageLength);

		// As in ApplyOffsetPercent, any percent outside the five matched constants reads nothing.
		if (percent > ConstantTable.sb(7))
		{
			if (percent == ConstantTable.sb(9))
			{
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, messageLength, PrepareFetchingDataForOffsets80Percent, node);
			}
			else if (percent == ConstantTable.sb(10))
			{
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, messageLength, PrepareFetchingDataForOffsets90Percent, node);
			}
			else if (percent == ConstantTable.sb(11))
			{
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, messageLength, PrepareFetchingDataForOffsets100Percent, node);
			}
		}
		else if (percent == ConstantTable.sb(8))
		{
			ReadMemoryBank((ushort)ConstantTable.sb(26), address, messageLength, PrepareFetchingDataForOffsets60Percent, node);
		}
		else if (percent == ConstantTable.sb(7))
		{
			ReadMemoryBank((ushort)ConstantTable.sb(26), address, messageLength, PrepareFetchingDataForOffsets70Percent, node);
		}
	}

	protected override void WriteCalibratedLedCurrent(ushort data, NetworkNode node)
	{
		// The bytes are added to the configuration CRC list before the bank is unlocked, so the
		// CRC covers them even if a later step throws.
		var configurationArray = UtcsMask(data);

		_calculateConfigurationCrc.AddRange(configurationArray);
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		WriteMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(27), configurationArray, node);
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Reads sb(12) bytes, the length UtcsMask produces, from the address WriteCalibratedLedCurrent
	/// writes to.
	/// </summary>
	protected override void ReadCalibratedLedCurrent(NetworkNode node)
		=> ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(27), (byte)ConstantTable.sb(12), PrepareFetchingDataForCalibratedCurrent, node);

	protected override void WriteReferenceVoltage(ushort data, NetworkNode node)
	{
		var configurationArray = UtcsMask(data);

		_calculateConfigurationCrc.AddRange(configurationArray);
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		WriteMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(28), configurationArray, node);
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Mirrors WriteReferenceVoltage: the same address sb(28) and the mask length sb(12).
	/// </summary>
	protected override void ReadReferenceVoltage(NetworkNode node)
		=> ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(28), (byte)ConstantTable.sb(12), PrepareFetchingDataForReferenceVoltage, node);

	/// <summary>
	/// Reads back the CRC byte that WriteConfigurationCrc stores at sb(29).
	/// </summary>
	protected override void ReadConfigurationCrc(NetworkNode node)
		=> ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(29), (byte)ConstantTable.sb(1), PrepareFetchingDataForConfigurationCrc, node);

	/// <summary>
	/// Assigns a new list rather than clearing the old one. Without this call, the next
	/// configuration CRC also covers bytes from earlier writes.
	/// </summary>
	protected override void ResetDutyCycleTables()
		=> _calculateConfigurationCrc = new List<byte>();

	protected override void WriteConfigurationCrc(NetworkNode node)
	{
		// The CRC depends on byte order, so it matches only if the values are written in the same
		// order each time since the last reset.
		var configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
		// Wraps the CRC in a buffer, at index sb(0), because the base write takes a byte array.
		var crcData = new byte[ConstantTable.sb(1)];
		crcData[ConstantTable.sb(0)] = configurationCrc;

		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		WriteMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(29), crcData, node);
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Bank sb(25) keeps its CRC at sb(30), the same offset bank sb(26) uses.
	/// </summary>
	protected override void ReadOffset10To50Crc(NetworkNode node)
		=> ReadMemoryBank((ushort)ConstantTable.sb(25), (byte)ConstantTable.sb(30), (byte)ConstantTable.sb(1), PrepareFetchingDataForOffsets10To50Crc, node);

	protected override void ResetOffsetTables()
		=> _calculateOffset10To50Crc = new List<byte>();

	/// <summary>
	/// Same steps as WriteConfigurationCrc, over the bytes the sb(25) offset tables have added
	/// since ResetOffsetTables.
	/// </summary>
	protected override void WriteOffset10To50Crc(NetworkNode node)
	{
		var configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
		var crcData = new byte[ConstantTable.sb(1)];
		crcData[ConstantTable.sb(0)] = configurationCrc;

		UnlockMemoryBank((ushort)ConstantTable.sb(25), node);
		WriteMemoryBank((ushort)ConstantTable.sb(25), (byte)ConstantTable.sb(30), crcData, node);
		LockMemoryBank((ushort)ConstantTable.sb(25), node);
	}

	protected override void ReadOffset60To100Crc(NetworkNode node)
		=> ReadMemoryBank((ushort)ConstantTable.sb(26), (byte)ConstantTable.sb(30), (byte)ConstantTable.sb(1), PrepareFetchingDataForOffsets60To100Crc, node);

	/// <summary>
	/// Resets only the sb(26) offset CRC list and leaves the other two lists unchanged.
	/// </summary>
	protected override void ResetFeatureValues()
		=> _calculateOffset60To100Crc = new List<byte>();

	/// <summary>
	/// Call this after every upper-bank WriteOffsetValues has finished, or the stored CRC leaves
	/// out later tables.
	/// </summary>
	protected override void WriteOffset60To100Crc(NetworkNode node)
	{
		var configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
		var crcData = new byte[ConstantTable.sb(1)];
		crcData[ConstantTable.sb(0)] = configurationCrc;

		UnlockMemoryBank((ushort)ConstantTable.sb(26), node);
		WriteMemoryBank((ushort)ConstantTable.sb(26), (byte)ConstantTable.sb(30), crcData, node);
		LockMemoryBank((ushort)ConstantTable.sb(26), node);
	}

	#region Message Creation
	/// <summary>
	/// Splits a 16-bit value into a sb(12)-byte array: the part shifted right by sb(19) and masked
	/// goes first, then the masked low part. The read handlers undo this with a shift left by
	/// sb(19) plus an add.
	/// </summary>
	static private byte[] UtcsMask(ushort data)
	{
		var mask = new byte[ConstantTable.sb(12)];

		mask[ConstantTable.sb(0)] = (byte)(data >> ConstantTable.sb(19) & ConstantTable.sb(31));
		mask[ConstantTable.sb(1)] = (byte)(data & ConstantTable.sb(31));

		return mask;
	}

	/// <summary>
	/// Packs one offset table's values high byte first, in the layout that
	/// PrepareFetchingDataForOffsets unpacks on read. WriteOffsetValues has range-checked every
	/// table before it unlocked the bank.
	/// </summary>
	private void WriteMemoryBank(short[] data, byte address, ushort memoryBank, NetworkNode node)
	{
		byte[] tempData = new byte[ConstantTable.sb(4)];

		// Each of five source elements becomes a shifted-then-masked byte followed by a masked
		// byte, at the fixed buffer positions that PrepareFetchingDataForOffsets steps through.
		tempData[ConstantTable.sb(0)] = (byte)(data[ConstantTable.sb(0)] >> ConstantTable.sb(19) & ConstantTable.sb(31));
		tempData[ConstantTable.sb(1)] = (byte)(data[ConstantTable.sb(0)] & ConstantTable.sb(31));
		tempData[ConstantTable.sb(12)] = (byte)(data[ConstantTable.sb(1)] >> ConstantTable.sb(19) & ConstantTable.sb(31));
		tempData[ConstantTable.sb(14)] = (byte)(data[ConstantTable.sb(1)] & ConstantTable.sb(31));
		tempData[ConstantTable.sb(15)] = (byte)(data[ConstantTable.sb(12)] >> ConstantTable.sb(19) & ConstantTable.sb(31));
		tempData[ConstantTable.sb(13)] = (byte)(data[ConstantTable.sb(12)] & ConstantTable.sb(31));
		tempData[ConstantTable.sb(17)] = (byte)(data[ConstantTable.sb(14)] >> ConstantTable.sb(19) & ConstantTable.sb(31));
		tempData[ConstantTable.sb(18)] = (byte)(data[ConstantTable.sb(14)] & ConstantTable.sb(31));
		tempData[ConstantTable.sb(19)] = (byte)(data[ConstantTable.sb(15)] >> ConstantTable.sb(19) & ConstantTable.sb(31));
		tempData[ConstantTable.sb(20)] = (byte)(data[ConstantTable.sb(15)] & ConstantTable.sb(31));

		// Only the two offset banks feed a CRC list, and any other bank number is written without
		// being recorded.
		if (memoryBank == ConstantTable.sb(25))
		{
			_calculateOffset10To50Crc.AddRange(tempData);
		}

		if (memoryBank == ConstantTable.sb(26))
		{
			_calculateOffset60To100Crc.AddRange(tempData);
		}

		// Calls the base byte[] overload, which takes the bank first and the address second, the
		// reverse of this overload.
		WriteMemoryBank(memoryBank, address, tempData, node);
	}

	#endregion
	#region  Message Handling

	/// <summary>
	/// Rebuilds sb(4) duty cycles, moving sb(12) bytes along the reply for each one.
	/// </summary>
	private void PrepareFetchingDataForDutyCycles(CommunicationMessage message)
	{
		int i = ConstantTable.sb(0);
		int length = ConstantTable.sb(4);
		List<DutyCycle> utcsData = new List<DutyCycle>();
		int count = ConstantTable.sb(0);

		while (count < length)
		{
			ushort data = (ushort)((message.Data[i] << ConstantTable.sb(19)) + message.Data[ConstantTable.sb(1) + i]);

			// Percent labels start at sb(4) and rise by sb(4) per entry, the reverse of the
			// address formula in QueueOffsetValuesSync.
			utcsData.Add(new DutyCycle((byte)(count * ConstantTable.sb(4) + ConstantTable.sb(4))) { Level = data });

			i += ConstantTable.sb(12);

			count += ConstantTable.sb(1);
		}

		AddDutyCycleRows(utcsData);
	}

	/// <summary>
	/// The ten handlers differ only in the percent label and the feature key passed to
	/// AddOffsetRow. ApplyOffsetPercent and ApplyPercentOffsets pick one by exact percent.
	/// </summary>
	private void PrepareFetchingDataForOffsets10Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(4));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, newData);
	}

	private void PrepareFetchingDataForOffsets20Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(3));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, newData);
	}

	private void PrepareFetchingDataForOffsets30Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(5));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, newData);
	}

	private void PrepareFetchingDataForOffsets40Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(6));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, newData);
	}

	private void PrepareFetchingDataForOffsets50Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(2));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, newData);
	}

	private void PrepareFetchingDataForOffsets60Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(8));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, newData);
	}

	private void PrepareFetchingDataForOffsets70Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(7));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, newData);
	}

	private void PrepareFetchingDataForOffsets80Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(9));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, newData);
	}

	private void PrepareFetchingDataForOffsets90Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(10));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, newData);
	}

	private void PrepareFetchingDataForOffsets100Percent(CommunicationMessage message)
	{
		CodedLightTables newData = Offsets(message, ConstantTable.sb(11));

		AddOffsetRow(Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, newData);
	}

	/// <summary>
	/// Each field is read from the same relative start that WriteOffsetValues uses when writing it.
	/// The percent is only a label here.
	/// </summary>
	private CodedLightTables Offsets(CommunicationMessage message, int percent)
	{
		int start = ConstantTable.sb(0);

		short[] levels = PrepareFetchingDataForOffsets(message, start);
		short[] rampUp = PrepareFetchingDataForOffsets(message, start + ConstantTable.sb(4));
		short[] rampDown = PrepareFetchingDataForOffsets(message, start + ConstantTable.sb(3));
		short[] holdLevels = PrepareFetchingDataForOffsets(message, start + ConstantTable.sb(5));
		short[] fadeLevels = PrepareFetchingDataForOffsets(message, start + ConstantTable.sb(6));

		return new CodedLightTables((byte)percent) { Levels = levels, RampUp = rampUp, RampDown = rampDown, HoldLevels = holdLevels, FadeLevels = fadeLevels };
	}

	/// <summary>
	/// Collects sb(13) values starting at index, joining each byte pair the same way UtcsMask split
	/// it. The cast to short lets a joined value wrap to a negative number.
	/// </summary>
	private short[] PrepareFetchingDataForOffsets(CommunicationMessage message, int index)
	{
		short[] values = new short[ConstantTable.sb(13)];

		int i = index;
		var count = ConstantTable.sb(0);

		while (count < ConstantTable.sb(13))
		{
			values[count] = (short)((message.Data[i] << ConstantTable.sb(19)) + message.Data[i + ConstantTable.sb(1)]);

			i += ConstantTable.sb(12);

			count += ConstantTable.sb(1);
		}

		return values;
	}

	/// <summary>
	/// Joins the two bytes written by WriteReferenceVoltage back into one unsigned value.
	/// </summary>
	private void PrepareFetchingDataForReferenceVoltage(CommunicationMessage message)
	{
		ushort data = (ushort)((message.Data[ConstantTable.sb(0)] << ConstantTable.sb(19)) + message.Data[ConstantTable.sb(1)]);

		AddReferenceVoltageRow(data);
	}

	/// <summary>
	/// Same join as for the reference voltage, applied to the calibrated-current reply.
	/// </summary>
	private void PrepareFetchingDataForCalibratedCurrent(CommunicationMessage message)
	{
		ushort data = (ushort)((message.Data[ConstantTable.sb(0)] << ConstantTable.sb(19)) + message.Data[ConstantTable.sb(1)]);

		AddCalibratedCurrentRow(data);
	}

	/// <summary>
	/// The CRC replies are a single byte, which is passed on without being checked against the
	/// locally computed CRC.
	/// </summary>
	private void PrepareFetchingDataForConfigurationCrc(CommunicationMessage message)
	{
		AddConfigurationCrcRow(message.Data[ConstantTable.sb(0)]);
	}

	private void PrepareFetchingDataForOffsets10To50Crc(CommunicationMessage message)
	{
		AddOffset10To50CrcRow(message.Data[ConstantTable.sb(0)]);
	}

	private void PrepareFetchingDataForOffsets60To100Crc(CommunicationMessage message)
	{
		AddOffset60To100CrcRow(message.Data[ConstantTable.sb(0)]);
	}

	#endregion
}
