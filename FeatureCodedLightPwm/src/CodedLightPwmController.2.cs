using System;
using System.Collections.Generic;
using System.Linq;
using Utility;
using NetworkLayout;
using CommLayerInterface;

/// <summary>
/// Implements the CodedLightPwm feature module.
/// </summary>
internal class CodedLightPwmController : MemoryBankDevice
{
	/// <summary>
	/// Returns the used memory banks.
	/// </summary>
	///
	/// <returns>
	/// The used memory banks.
	/// </returns>
	public override List<ushort> UsedMemoryBanks()
	{
		List<ushort> usedMemoryBanks = new List<ushort>() {
				(ushort)ConstantTable.sb(24),
				(ushort)ConstantTable.sb(25),
				(ushort)ConstantTable.sb(26)
			};
		return usedMemoryBanks;
	}

	#region Feature specific functions

	/// <summary>
	/// Configures the PWM duty cycles of a gateway.
	/// </summary>
	///
	/// <param name="dutyCycles">The Pwm duty cycles.</param>
	/// <param name="node">The node to configure.</param>
	protected override void ConfigurePwmDutyCycle(List<DutyCycle> dutyCycles, NetworkNode node)
	{
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		foreach (var dutyCycle in dutyCycles)
		{
			// Each duty cycle takes two bytes, starting at byte 4 for 10 percent. For example, 10
			// percent goes to 4, 50 percent to 12 and 100 percent to 22. Percent must be a
			// multiple of 10 from 10 to 100, or the address falls outside the 20 bytes that
			// ReadDutyCycles reads back.
			byte address = (byte)(4 + (dutyCycle.Percent / 10 - 1) * 2);
			byte[] data = CalculationForConfiguration(dutyCycle.Value);
			// The bytes are added to the running configuration checksum in write order.
			// WriteConfigurationCrc hashes them in that order, so the device checksum only matches
			// if the same sequence is written since ResetConfigurationCrc.
			_calculateConfigurationCrc.AddRange(data);
			WriteMemoryBank((ushort)ConstantTable.sb(24), address, data, node);
		}
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Read out the duty cycles for all percentages.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	protected override void ReadDutyCycles(NetworkNode node)
	{
		// This reads 20 bytes from byte 4, which is ten big-endian words for 10 to 100 percent.
		// This is the same layout that ConfigurePwmDutyCycle writes.
		ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)4, (byte)20, ParsePwmOffsetData, node);
	}

	/// <summary>
	/// Splits a configuration value into its high and low byte.
	/// </summary>
	///
	/// <param name="data">The value to split.</param>
	///
	/// <returns>
	/// The bytes to write into the bank.
	/// </returns>
	private static byte[] CalculationForConfiguration(ushort data)
	{
		byte[] writeData = new byte[2];
		// The high byte goes first, so the device stores the value big-endian. For example, 0x1234
		// is written as 0x12, 0x34. The parsers rebuild values in the same order.
		writeData[0] = (byte)(data >> 8 & ConstantTable.sb(31));
		writeData[1] = (byte)(data & ConstantTable.sb(31));
		return writeData;
	}

	/// <summary>
	/// Configures the offsets of a gateway.
	/// </summary>
	///
	/// <param name="offsets">The Pwm offsets.</param>
	/// <param name="node">The node to configure.</param>
	protected override void WritePwmOffsets(List<PwmOffsetSet> offsets, NetworkNode node)
	{
		byte address;
		// Only the last entry picks the bank, so every entry in the list must lie on the same side
		// of 50 percent. A mixed list would give negative or out-of-range addresses that wrap when
		// cast to byte. An empty list makes Last() throw before any bank is unlocked.
		if (offsets.Last().Percent <= 50)
		{
			UnlockMemoryBank((ushort)ConstantTable.sb(25), node);
			foreach (var offset in offsets)
			{
				// Each percentage owns a 50-byte block of five 10-byte groups, starting at byte 4.
				// For example, 30 percent starts at 4 + (3 - 1) * 50 = 104, and its groups sit at
				// 104, 114, 124, 134 and 144.
				address = (byte)(4 + (offset.Percent / 10 - 1) * 50);
				WritePwmOffsetData(offset.Data1, address, (ushort)ConstantTable.sb(25), node);
				WritePwmOffsetData(offset.Data2, (byte)(address + 10), (ushort)ConstantTable.sb(25), node);
				WritePwmOffsetData(offset.Data3, (byte)(address + 20), (ushort)ConstantTable.sb(25), node);
				WritePwmOffsetData(offset.Data4, (byte)(address + 30), (ushort)ConstantTable.sb(25), node);
				WritePwmOffsetData(offset.Data5, (byte)(address + 40), (ushort)ConstantTable.sb(25), node);
			}
			LockMemoryBank((ushort)ConstantTable.sb(25), node);
		}
		else
		{
			UnlockMemoryBank((ushort)ConstantTable.sb(26), node);
			foreach (var offset in offsets)
			{
				// Bank 26 starts counting again at 60 percent, so 60 maps to 4 and 100 maps to 4 +
				// (10 - 6) * 50 = 204. The last block then ends at 253, which still fits the byte
				// address.
				address = (byte)(4 + (offset.Percent / 10 - 6) * 50);
				WritePwmOffsetData(offset.Data1, address, (ushort)ConstantTable.sb(26), node);
				WritePwmOffsetData(offset.Data2, (byte)(address + 10), (ushort)ConstantTable.sb(26), node);
				WritePwmOffsetData(offset.Data3, (byte)(address + 20), (ushort)ConstantTable.sb(26), node);
				WritePwmOffsetData(offset.Data4, (byte)(address + 30), (ushort)ConstantTable.sb(26), node);
				WritePwmOffsetData(offset.Data5, (byte)(address + 40), (ushort)ConstantTable.sb(26), node);
			}
			LockMemoryBank((ushort)ConstantTable.sb(26), node);
		}
	}

	/// <summary>
	/// Read out the Pwm offset configuration of a percentage from 10 to 50.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	/// <param name="percent">The percentage to read.</param>
	protected override void ReadOffsetsForPercent(NetworkNode node, int percent)
	{
		// This uses the same block layout as WritePwmOffsets for bank 25. Any percent other than
		// 10 to 50 in steps of 10 falls through to default and reads nothing.
		byte address = (byte)(4 + (percent / 10 - 1) * 50);
		switch (percent)
		{
			case 10:
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, (byte)50, ParsePwmOffset10Percent, node);
				break;
			case 20:
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, (byte)50, ParsePwmOffset20Percent, node);
				break;
			case 30:
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, (byte)50, ParsePwmOffset30Percent, node);
				break;
			case 40:
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, (byte)50, ParsePwmOffset40Percent, node);
				break;
			case 50:
				ReadMemoryBank((ushort)ConstantTable.sb(25), address, (byte)50, ParsePwmOffset50Percent, node);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Read out the Pwm offset configuration of a percentage from 60 to 100.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	/// <param name="percent">The percentage to read.</param>
	protected override void ReadOffsetsForPercentBank26(NetworkNode node, int percent)
	{
		// This uses the same block layout as WritePwmOffsets for bank 26. Any percent other than
		// 60 to 100 in steps of 10 falls through to default and reads nothing.
		byte address = (byte)(4 + (percent / 10 - 6) * 50);
		switch (percent)
		{
			case 60:
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, (byte)50, ParsePwmOffset60Percent, node);
				break;
			case 70:
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, (byte)50, ParsePwmOffset70Percent, node);
				break;
			case 80:
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, (byte)50, ParsePwmOffset80Percent, node);
				break;
			case 90:
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, (byte)50, ParsePwmOffset90Percent, node);
				break;
			case 100:
				ReadMemoryBank((ushort)ConstantTable.sb(26), address, (byte)50, ParsePwmOffset100Percent, node);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Writes a value into the duty cycle bank.
	/// </summary>
	///
	/// <param name="data">The value to write.</param>
	/// <param name="node">The node to write.</param>
	protected override void ExecuteBank24Command(ushort data, NetworkNode node)
	{
		byte[] writeData = CalculationForConfiguration(data);
		_calculateConfigurationCrc.AddRange(writeData);
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		WriteMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(27), writeData, node);
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Reads a value from the duty cycle bank.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	protected override void ReadWordFromBank24(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(27), (byte)2, ParsePwmDutyCycleData, node);
	}

	/// <summary>
	/// Writes a second value into the duty cycle bank.
	/// </summary>
	///
	/// <param name="data">The value to write.</param>
	/// <param name="node">The node to write.</param>
	protected override void ExecuteBank25Command(ushort data, NetworkNode node)
	{
		byte[] writeData = CalculationForConfiguration(data);
		_calculateConfigurationCrc.AddRange(writeData);
		// The target is bank 24 at a different address, even though the method name mentions bank
		// 25.
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		WriteMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(28), writeData, node);
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Reads the second value from the duty cycle bank.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	protected override void ReadWordFromBank24Offset28(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(28), (byte)2, ParsePwmDutyCycleDataResult, node);
	}

	/// <summary>
	/// Reads the stored configuration checksum from the duty cycle bank.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	protected override void ReadByteFromBank24(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(29), (byte)1, ParsePwmDutyCycleLockIndicatorData, node);
	}

	/// <summary>
	/// Starts a new configuration checksum.
	/// </summary>
	protected override void ResetConfigurationCrc()
	{
		_calculateConfigurationCrc = new List<byte>();
	}

	/// <summary>
	/// Writes the configuration checksum into the duty cycle bank.
	/// </summary>
	///
	/// <param name="node">The node to write.</param>
	protected override void WriteConfigurationCrc(NetworkNode node)
	{
		// The checksum covers only the bytes collected since the last ResetConfigurationCrc. A
		// reset must come before the writes, and this call must come after them, or the stored
		// checksum will not match the data.
		byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
		UnlockMemoryBank((ushort)ConstantTable.sb(24), node);
		WriteMemoryBank((ushort)ConstantTable.sb(24), (byte)ConstantTable.sb(29), new byte[] { crc }, node);
		LockMemoryBank((ushort)ConstantTable.sb(24), node);
	}

	/// <summary>
	/// Reads the stored checksum of the offsets from 10 to 50 percent.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	protected override void ReadIndexFromBank25(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.sb(25), (byte)ConstantTable.sb(30), (byte)1, ParsePwmDutyCycleLockIndexData, node);
	}

	/// <summary>
	/// Starts a new checksum of the offsets from 10 to 50 percent.
	/// </summary>
	protected override void ResetOffset10To50Crc()
	{
		_calculateOffset10To50Crc = new List<byte>();
	}

	/// <summary>
	/// Writes the checksum of the offsets from 10 to 50 percent.
	/// </summary>
	///
	/// <param name="node">The node to write.</param>
	protected override void WriteOffset10To50Crc(NetworkNode node)
	{
		// This covers only the offset bytes written to bank 25 since ResetOffset10To50Crc. Bytes
		// for bank 26 go into a separate list.
		byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
		UnlockMemoryBank((ushort)ConstantTable.sb(25), node);
		WriteMemoryBank((ushort)ConstantTable.sb(25), (byte)ConstantTable.sb(30), new byte[] { crc }, node);
		LockMemoryBank((ushort)ConstantTable.sb(25), node);
	}

	/// <summary>
	/// Reads the stored checksum of the offsets from 60 to 100 percent.
	/// </summary>
	///
	/// <param name="node">The node to read.</param>
	protected override void ReadIndexFromBank26(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantTable.sb(26), (byte)ConstantTable.sb(30), (byte)1, ParsePwmOffsetLockIndexData, node);
	}

	/// <summary>
	/// Starts a new checksum of the offsets from 60 to 100 percent.
	/// </summary>
	protected override void ResetOffset60To100Crc()
	{
		_calculateOffset60To100Crc = new List<byte>();
	}

	/// <summary>
	/// Writes the checksum of the offsets from 60 to 100 percent.
	/// </summary>
	///
	/// <param name="node">The node to write.</param>
	protected override void WriteOffset60To100Crc(NetworkNode node)
	{
		byte crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
		UnlockMemoryBank((ushort)ConstantTable.sb(26), node);
		WriteMemoryBank((ushort)ConstantTable.sb(26), (byte)ConstantTable.sb(30), new byte[] { crc }, node);
		LockMemoryBank((ushort)ConstantTable.sb(26), node);
	}

	/// <summary>
	/// Write a Pwm offset into bank.
	/// </summary>
	///
	/// <exception cref="ArgumentException">Thrown when the data is set out of allowed values.</exception>
	///
	/// <param name="data">The Pwm offset values to write.</param>
	/// <param name="address">The address in memory.</param>
	/// <param name="memoryBank">The memory bank identifier.</param>
	/// <param name="node">The node to write.</param>
	private void WritePwmOffsetData(short[] data, byte address, ushort memoryBank, NetworkNode node)
	{
		// Each of the five values is range-checked before any byte is built or added to a
		// checksum, so a bad value throws without writing this group. Groups written earlier in
		// the same call are already on the device and in the running checksum.
		if (data.Any(value => value > ConstantTable.sb(32) || value < ConstantTable.sb(33)))
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringTable.ry(29578), StringTable.ry(29587)));
		}
		// Each of the five signed values becomes two big-endian bytes. For example, -2 (0xFFFE) is
		// written as 0xFF, 0xFE.
		byte[] dataToWrite = new byte[10];
		dataToWrite[0] = (byte)(data[0] >> 8 & ConstantTable.sb(31));
		dataToWrite[1] = (byte)(data[0] & ConstantTable.sb(31));
		dataToWrite[2] = (byte)(data[1] >> 8 & ConstantTable.sb(31));
		dataToWrite[3] = (byte)(data[1] & ConstantTable.sb(31));
		dataToWrite[4] = (byte)(data[2] >> 8 & ConstantTable.sb(31));
		dataToWrite[5] = (byte)(data[2] & ConstantTable.sb(31));
		dataToWrite[6] = (byte)(data[3] >> 8 & ConstantTable.sb(31));
		dataToWrite[7] = (byte)(data[3] & ConstantTable.sb(31));
		dataToWrite[8] = (byte)(data[4] >> 8 & ConstantTable.sb(31));
		dataToWrite[9] = (byte)(data[4] & ConstantTable.sb(31));

		// The bank decides which running checksum gets these bytes. A bank other than 25 or 26 is
		// still written but counted in neither checksum.
		if (memoryBank == ConstantTable.sb(25))
		{
			_calculateOffset10To50Crc.AddRange(dataToWrite);
		}
		if (memoryBank == ConstantTable.sb(26))
		{
			_calculateOffset60To100Crc.AddRange(dataToWrite);
		}
		WriteMemoryBank(memoryBank, address, dataToWrite, node);
	}

	/// <summary>
	/// Parse the duty cycles from a message.
	/// </summary>
	///
	/// <param name="message">The message to parse.</param>
	private void ParsePwmOffsetData(CommunicationMessage message)
	{
		int index = 0;
		List<DutyCycle> dutyCycles = new List<DutyCycle>();
		for (int count = 0; count < 10; count++)
		{
			// Each duty cycle is rebuilt from its high and low bytes. Entry count maps to percent
			// count * 10 + 10, so 0 is 10 percent and 9 is 100 percent.
			ushort value = (ushort)((message.Data[index] << 8) + message.Data[1 + index]);
			var dutyCycle = new DutyCycle((byte)(count * 10 + 10)) { Value = value };
			dutyCycles.Add(dutyCycle);
			index += 2;
		}
		OnDataParsed(dutyCycles);
	}

	/// <summary>
	/// Parse the Pwm offset of 10 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset10Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 10);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets10Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 20 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset20Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 20);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets20Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 30 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset30Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 30);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets30Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 40 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset40Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 40);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets40Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 50 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset50Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 50);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets50Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 60 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset60Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 60);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets60Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 70 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset70Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 70);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets70Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 80 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset80Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 80);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets80Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 90 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset90Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 90);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets90Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset of 100 percent.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	private void ParsePwmOffset100Percent(CommunicationMessage message)
	{
		PwmOffsetSet offset = ParsePwmOffset(message, 100);
		OnDataParsed(FeatureSet.CodedLightPwm.PwmOffsets100Percent, offset);
	}

	/// <summary>
	/// Parse the Pwm offset data.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	/// <param name="percent">The percentage of a Pwm offset to parse it.</param>
	private PwmOffsetSet ParsePwmOffset(CommunicationMessage message, int percent)
	{
		int index = 0;
		// The 50-byte block holds five groups of 10 bytes each. The group offsets must match the
		// +10 to +40 steps used when writing.
		short[] offset = ParseOffset(message, index);
		short[] offset2 = ParseOffset(message, index + 10);
		short[] offset3 = ParseOffset(message, index + 20);
		short[] offset4 = ParseOffset(message, index + 30);
		short[] offset5 = ParseOffset(message, index + 40);

		return new PwmOffsetSet((byte)percent)
		{
			Data1 = offset,
			Data2 = offset2,
			Data3 = offset3,
			Data4 = offset4,
			Data5 = offset5
		};
	}

	/// <summary>
	/// Parse the five values of one Pwm offset.
	/// </summary>
	///
	/// <param name="message">The message of reading the Pwm offset.</param>
	/// <param name="index">The position of the first value in the message.</param>
	private short[] ParseOffset(CommunicationMessage message, int index)
	{
		short[] offset = new short[5];
		for (int offsetCount = 0; offsetCount < 5; offsetCount++)
		{
			// Casting to short restores negative offsets. For example, 0xFF, 0xFE gives -2.
			offset[offsetCount] = (short)((message.Data[index] << 8) + message.Data[index + 1]);
			index += 2;
		}
		return offset;
	}

	/// <summary>
	/// Parse a value of the duty cycle bank.
	/// </summary>
	///
	/// <param name="message">The message of reading the value.</param>
	private void ParsePwmDutyCycleData(CommunicationMessage message)
	{
		ushort offset = (ushort)((message.Data[0] << 8) + message.Data[1]);
		OnSecondDataParsed(offset);
	}

	/// <summary>
	/// Parse the second value of the duty cycle bank.
	/// </summary>
	///
	/// <param name="message">The message of reading the value.</param>
	private void ParsePwmDutyCycleDataResult(CommunicationMessage message)
	{
		ushort offset = (ushort)((message.Data[0] << 8) + message.Data[1]);
		OnDataParsed(offset);
	}

	/// <summary>
	/// Parse the configuration checksum from message.
	/// </summary>
	///
	/// <param name="message">The message of reading the checksum.</param>
	private void ParsePwmDutyCycleLockIndicatorData(CommunicationMessage message)
	{
		OnDataParsed(message.Data[0]);
	}

	/// <summary>
	/// Parse the checksum of the offsets from 10 to 50 percent from a message.
	/// </summary>
	///
	/// <param name="message">The message of reading the checksum.</param>
	private void ParsePwmDutyCycleLockIndexData(CommunicationMessage message)
	{
		OnSecondDataParsed(message.Data[0]);
	}

	/// <summary>
	/// Parse the checksum of the offsets from 60 to 100 percent from a message.
	/// </summary>
	///
	/// <param name="message">The message of reading the checksum.</param>
	private void ParsePwmOffsetLockIndexData(CommunicationMessage message)
	{
		OnThirdDataParsed(message.Data[0]);
	}
	#endregion Feature specific functions
}
