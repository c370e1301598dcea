using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Drives three memory banks: one for configuration and duty cycles, and two for the low-percent
/// and high-percent colour offsets. Each write is wrapped in an unlock and lock of its bank.
/// </summary>
internal class CodedLightPwmConfigurator : MemoryBankDevice
{
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)ConfigValues.Get(24), (ushort)ConfigValues.Get(25), (ushort)ConfigValues.Get(26) };
	}

	/// <summary>
	/// Write all the duty cycles to the configuration bank, every written value is added to the configuration crc.
	/// The last step after writing to the bank is to lock the bank again.
	/// </summary>
	/// <param name="dutyCycles"></param>
	/// <param name="node"></param>
	protected override void WriteDutyCycles(List<DutyCycleEntry> dutyCycles, NetworkNode node)
	{
		byte bankAddress;
		byte[] arrayData;

		// The bank stays unlocked for the whole loop. An exception thrown inside the loop skips
		// the lock below.
		UnlockMemoryBank((ushort)ConfigValues.Get(24), node);

		foreach (DutyCycleEntry dutyCycleProperties in dutyCycles)
		{
			arrayData = SwapTwelveBitToEightBitArray(dutyCycleProperties.Array);
			// The slot index is the percent divided by the step constant, minus the first-slot
			// index, times the slot width; an integer division drops any remainder, so a percent
			// between two steps shares the lower step's slot.
			bankAddress = (byte)(ConfigValues.Get(15) + (dutyCycleProperties.Percent / ConfigValues.Get(4) - ConfigValues.Get(1)) * ConfigValues.Get(12));

			// Bytes join the configuration checksum in the order they are written, so reordering
			// the entries changes the checksum stored later by WriteConfigurationCrc even when the
			// bank contents end up the same.
			_calculateConfigurationCrc.AddRange(arrayData);
			WriteMemoryBank((ushort)ConfigValues.Get(24), bankAddress, arrayData, node);
		}

		LockMemoryBank((ushort)ConfigValues.Get(24), node);
	}

	protected override void ReadDutyCycles(NetworkNode node)
	{
		// Reads all duty-cycle slots in one request; the callback splits the block into entries.
		ReadMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(15), (byte)ConfigValues.Get(3), ReadDutyCycles_CallBack, node);
	}

	/// <summary>
	/// Two different banks are used, they are used depending on % number.
	/// If the percent of the last offset is at most 50% we write to the bank 10-50%,
	/// otherwise we write to the bank 60-100%.
	/// </summary>
	/// <param name="offsets">Offsets is a information package containing the color offsets</param>
	/// <param name="node">Node is the network node</param>
	protected override void WritePwmOffsets(List<PwmOffsetSet> offsets, NetworkNode node)
	{
		byte bankAddress;
		byte lastPercentOfLowBank = (byte)ConfigValues.Get(2);

		// Every value is range-checked before a bank is unlocked, so an out-of-range entry throws
		// before any register is written or added to the checksum.
		if (offsets.Any(o => new[] { o.Red, o.Green, o.Blue, o.Brightness, o.Array }.Any(data => data.Any(value => value > ConfigValues.Get(32) || value < ConfigValues.Get(33)))))
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorCodes.Get(4104), ErrorCodes.Get(4097)));
		}

		// Only the last entry's percent picks the bank, so the whole list must fall on one side of
		// the split. A mixed list writes every entry into the bank chosen by its last entry.
		if (offsets.Last().Percent <= lastPercentOfLowBank)
		{
			UnlockMemoryBank((ushort)ConfigValues.Get(25), node);

			foreach (PwmOffsetSet offsetProperties in offsets)
			{
				bankAddress = (byte)(ConfigValues.Get(15) + (offsetProperties.Percent / ConfigValues.Get(4) - ConfigValues.Get(1)) * ConfigValues.Get(2));

				WritePwmOffsetRegister(offsetProperties.Red, bankAddress, (ushort)ConfigValues.Get(25), node);
				WritePwmOffsetRegister(offsetProperties.Green, (byte)(bankAddress + ConfigValues.Get(4)), (ushort)ConfigValues.Get(25), node);
				WritePwmOffsetRegister(offsetProperties.Blue, (byte)(bankAddress + ConfigValues.Get(3)), (ushort)ConfigValues.Get(25), node);
				WritePwmOffsetRegister(offsetProperties.Brightness, (byte)(bankAddress + ConfigValues.Get(5)), (ushort)ConfigValues.Get(25), node);
				WritePwmOffsetRegister(offsetProperties.Array, (byte)(bankAddress + ConfigValues.Get(6)), (ushort)ConfigValues.Get(25), node);
			}

			LockMemoryBank((ushort)ConfigValues.Get(25), node);
		}
		else
		{
			UnlockMemoryBank((ushort)ConfigValues.Get(26), node);

			foreach (PwmOffsetSet offsetProperties in offsets)
			{
				// The high bank subtracts a different base index than the low bank, so each bank's
				// first percent maps to the bank's start address.
				bankAddress = (byte)(ConfigValues.Get(15) + (offsetProperties.Percent / ConfigValues.Get(4) - ConfigValues.Get(17)) * ConfigValues.Get(2));

				WritePwmOffsetRegister(offsetProperties.Red, bankAddress, (ushort)ConfigValues.Get(26), node);
				WritePwmOffsetRegister(offsetProperties.Green, (byte)(bankAddress + ConfigValues.Get(4)), (ushort)ConfigValues.Get(26), node);
				WritePwmOffsetRegister(offsetProperties.Blue, (byte)(bankAddress + ConfigValues.Get(3)), (ushort)ConfigValues.Get(26), node);
				WritePwmOffsetRegister(offsetProperties.Brightness, (byte)(bankAddress + ConfigValues.Get(5)), (ushort)ConfigValues.Get(26), node);
				WritePwmOffsetRegister(offsetProperties.Array, (byte)(bankAddress + ConfigValues.Get(6)), (ushort)ConfigValues.Get(26), node);
			}

			LockMemoryBank((ushort)ConfigValues.Get(26), node);
		}
	}

	/// <summary>
	/// Each read request for 10, 20, ..., 50 % is read from the bank 10-50%.
	/// The bank address is calculated by using the start address and its corresponding % number to get its offset.
	/// </summary>
	/// <param name="node">Node is the network node</param>
	/// <param name="percent">Percent designates which percent the memory bank will be read from</param>
	protected override void DispatchPwmOffsetsLow(NetworkNode node, int percent)
	{
		// One percent's block is read in a single request of this length, starting at the same
		// address the write path computes.
		byte buffer = (byte)ConfigValues.Get(2);
		byte bankAddress = (byte)(ConfigValues.Get(15) + (percent / ConfigValues.Get(4) - ConfigValues.Get(1)) * buffer);

		// Only the listed percent values start a read. Any other percent, such as one that is not
		// a multiple of the step, silently reads nothing and sends no response.
		if (percent <= ConfigValues.Get(3))
		{
			if (percent == ConfigValues.Get(4))
			{
				ReadMemoryBank((ushort)ConfigValues.Get(25), bankAddress, buffer, Read10PercentPwmOffset_CallBack, node);
			}
			else if (percent == ConfigValues.Get(3))
			{
				ReadMemoryBank((ushort)ConfigValues.Get(25), bankAddress, buffer, Read20PercentPwmOffset_CallBack, node);
			}
		}
		else if (percent == ConfigValues.Get(5))
		{
			ReadMemoryBank((ushort)ConfigValues.Get(25), bankAddress, buffer, Read30PercentPwmOffset_CallBack, node);
		}
		else if (percent == ConfigValues.Get(6))
		{
			ReadMemoryBank((ushort)ConfigValues.Get(25), bankAddress, buffer, Read40PercentPwmOffset_CallBack, node);
		}
		else if (percent == ConfigValues.Get(2))
		{
			ReadMemoryBank((ushort)ConfigValues.Get(25), bankAddress, buffer, Read50PercentPwmOffset_CallBack, node);
		}
	}

	/// <summary>
	/// Each read request for 60, 70, ..., 100 % is read from the bank 60-100%.
	/// </summary>
	/// <param name="node">Node is the network node</param>
	/// <param name="percent">Percent designates which percent the memory bank will be read from</param>
	protected override void DispatchPwmOffsetsHigh(NetworkNode node, int percent)
	{
		byte buffer = (byte)ConfigValues.Get(2);
		byte bankAddress = (byte)(ConfigValues.Get(15) + (percent / ConfigValues.Get(4) - ConfigValues.Get(17)) * buffer);

		// As in the low bank, a percent that matches none of the branches issues no read and no
		// callback.
		if (percent > ConfigValues.Get(7))
		{
			if (percent == ConfigValues.Get(9))
			{
				ReadMemoryBank((ushort)ConfigValues.Get(26), bankAddress, buffer, Read80PercentPwmOffset_CallBack, node);
			}
			else if (percent == ConfigValues.Get(10))
			{
				ReadMemoryBank((ushort)ConfigValues.Get(26), bankAddress, buffer, Read90PercentPwmOffset_CallBack, node);
			}
			else if (percent == ConfigValues.Get(11))
			{
				ReadMemoryBank((ushort)ConfigValues.Get(26), bankAddress, buffer, Read100PercentPwmOffset_CallBack, node);
			}
		}
		else if (percent == ConfigValues.Get(8))
		{
			ReadMemoryBank((ushort)ConfigValues.Get(26), bankAddress, buffer, Read60PercentPwmOffset_CallBack, node);
		}
		else if (percent == ConfigValues.Get(7))
		{
			ReadMemoryBank((ushort)ConfigValues.Get(26), bankAddress, buffer, Read70PercentPwmOffset_CallBack, node);
		}
	}

	/// <summary>
	/// The value is swapped from 12 bits to 8 bit, added to the configuration crc and written to the configuration bank.
	/// </summary>
	protected override void ApplyConfigurationPageA(ushort data, NetworkNode node)
	{
		byte[] returnMemoryBankArray = SwapTwelveBitToEightBitArray(data);

		_calculateConfigurationCrc.AddRange(returnMemoryBankArray);
		// The bytes join the checksum before the bank is unlocked, so they are counted even if the
		// write later fails.
		UnlockMemoryBank((ushort)ConfigValues.Get(24), node);
		WriteMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(27), returnMemoryBankArray, node);
		LockMemoryBank((ushort)ConfigValues.Get(24), node);
	}

	protected override void ReadConfigurationSegment(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(27), (byte)ConfigValues.Get(12), ReadConfigurationSegment_CallBack, node);
	}

	/// <summary>
	/// The value is swapped from 12 bits to 8 bit, added to the configuration crc and written to the configuration bank.
	/// </summary>
	protected override void ApplyConfigurationPageB(ushort data, NetworkNode node)
	{
		byte[] returnMemoryBankArray = SwapTwelveBitToEightBitArray(data);

		_calculateConfigurationCrc.AddRange(returnMemoryBankArray);
		UnlockMemoryBank((ushort)ConfigValues.Get(24), node);
		WriteMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(28), returnMemoryBankArray, node);
		LockMemoryBank((ushort)ConfigValues.Get(24), node);
	}

	protected override void ReadSecondaryConfiguration(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(28), (byte)ConfigValues.Get(12), ReadSecondaryConfiguration_CallBack, node);
	}

	protected override void ReadTertiaryConfiguration(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(29), (byte)ConfigValues.Get(1), ReadTertiaryConfiguration_CallBack, node);
	}

	protected override void ResetDutyCycleCrc()
	{
		// A new list is created instead of clearing the old one. Call this before a write
		// sequence, or bytes from earlier writes stay in the checksum.
		_calculateConfigurationCrc = new List<byte>();
	}

	/// <summary>
	/// The configuration crc is written to the client.
	/// </summary>
	protected override void WriteConfigurationCrc(NetworkNode node)
	{
		// The checksum covers every byte added since the last reset, including the configuration
		// pages, not only the duty cycles.
		byte configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
		// The checksum is written as a one-byte array into its own slot of the configuration bank.
		byte[] crcValue = new byte[ConfigValues.Get(1)];
		crcValue[ConfigValues.Get(0)] = configurationCrc;

		UnlockMemoryBank((ushort)ConfigValues.Get(24), node);
		WriteMemoryBank((ushort)ConfigValues.Get(24), (byte)ConfigValues.Get(29), crcValue, node);
		LockMemoryBank((ushort)ConfigValues.Get(24), node);
	}

	/// <summary>
	/// The pwm offset 10-50% crc is read from the client and sent back to the user.
	/// </summary>
	protected override void ReadOffset10To50Bank(NetworkNode node)
	{
		// Reads the stored one-byte checksum of the low offset bank and passes it to the secondary
		// response.
		ReadMemoryBank((ushort)ConfigValues.Get(25), (byte)ConfigValues.Get(30), (byte)ConfigValues.Get(1), ReadOffset10To50Bank_CallBack, node);
	}

	protected override void ResetOffset10To50Crc()
	{
		_calculateOffset10To50Crc = new List<byte>();
	}

	/// <summary>
	/// The pwm offsets 10-50% crc is written to the client.
	/// </summary>
	protected override void WriteOffset10To50Crc(NetworkNode node)
	{
		// This checksum covers only the bytes written to the low offset bank since
		// ResetOffset10To50Crc.
		byte configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
		byte[] crcValue = new byte[ConfigValues.Get(1)];
		crcValue[ConfigValues.Get(0)] = configurationCrc;

		UnlockMemoryBank((ushort)ConfigValues.Get(25), node);
		WriteMemoryBank((ushort)ConfigValues.Get(25), (byte)ConfigValues.Get(30), crcValue, node);
		LockMemoryBank((ushort)ConfigValues.Get(25), node);
	}

	/// <summary>
	/// The pwm offset 60-100% crc is read from the client and sent back to the user.
	/// </summary>
	protected override void ReadOffset60To100Bank(NetworkNode node)
	{
		// Reads the stored one-byte checksum of the high offset bank and passes it to the tertiary
		// response.
		ReadMemoryBank((ushort)ConfigValues.Get(26), (byte)ConfigValues.Get(30), (byte)ConfigValues.Get(1), ReadOffset60To100Bank_CallBack, node);
	}

	protected override void ResetOffset60To100Crc()
	{
		_calculateOffset60To100Crc = new List<byte>();
	}

	/// <summary>
	/// The pwm offsets 60-100% crc is written to the client.
	/// </summary>
	protected override void WriteOffset60To100Crc(NetworkNode node)
	{
		byte configurationCrc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
		byte[] crcValue = new byte[ConfigValues.Get(1)];
		crcValue[ConfigValues.Get(0)] = configurationCrc;

		UnlockMemoryBank((ushort)ConfigValues.Get(26), node);
		WriteMemoryBank((ushort)ConfigValues.Get(26), (byte)ConfigValues.Get(30), crcValue, node);
		LockMemoryBank((ushort)ConfigValues.Get(26), node);
	}

	/// <summary>
	/// SwapTwelveBitToEightBitArray splits the ushort into its high and low byte, the bytes are returned as an array.
	/// </summary>
	/// <param name="data"> The value to split</param>
	private static byte[] SwapTwelveBitToEightBitArray(ushort data)
	{
		byte[] returnMemoryBankArray = new byte[ConfigValues.Get(12)];

		// The value is stored high byte first, then low byte; the read callbacks rebuild it in the
		// same order.
		returnMemoryBankArray[ConfigValues.Get(0)] = (byte)(data >> ConfigValues.Get(19) & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(1)] = (byte)(data & ConfigValues.Get(31));

		return returnMemoryBankArray;
	}

	/// <summary>
	/// Each value is split into its high and low byte and written to the bank at the given address.
	/// The bytes are added to the crc calculation of the bank that is written.
	/// </summary>
	/// <param name="data"> The values to write, every value has to be within the allowed range</param>
	/// <param name="address"> Address is a byte that hold a mem address of 8 bits</param>
	/// <param name="memoryBank"> MemoryBank holds the bank that is written</param>
	/// <param name="node"> NetworkNode node is a data packet of the node that is being communicated with</param>
	private void WritePwmOffsetRegister(short[] data, byte address, ushort memoryBank, NetworkNode node)
	{
		// Every value is checked before any byte is built or written. A single out-of-range value
		// throws, and nothing from this register reaches the checksum or the device.
		bool notAllowed = data.Any(value => value > ConfigValues.Get(32) || value < ConfigValues.Get(33));

		if (notAllowed == true)
		{
			throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, ErrorCodes.Get(4104), ErrorCodes.Get(4097)));
		}

		byte[] returnMemoryBankArray = new byte[ConfigValues.Get(4)];

		// Each of the five values becomes a high/low byte pair at consecutive positions. The read
		// side walks the same layout two bytes at a time.
		returnMemoryBankArray[ConfigValues.Get(0)] = (byte)(data[ConfigValues.Get(0)] >> ConfigValues.Get(19) & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(1)] = (byte)(data[ConfigValues.Get(0)] & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(12)] = (byte)(data[ConfigValues.Get(1)] >> ConfigValues.Get(19) & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(14)] = (byte)(data[ConfigValues.Get(1)] & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(15)] = (byte)(data[ConfigValues.Get(12)] >> ConfigValues.Get(19) & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(13)] = (byte)(data[ConfigValues.Get(12)] & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(17)] = (byte)(data[ConfigValues.Get(14)] >> ConfigValues.Get(19) & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(18)] = (byte)(data[ConfigValues.Get(14)] & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(19)] = (byte)(data[ConfigValues.Get(15)] >> ConfigValues.Get(19) & ConfigValues.Get(31));
		returnMemoryBankArray[ConfigValues.Get(20)] = (byte)(data[ConfigValues.Get(15)] & ConfigValues.Get(31));

		// The checksum list is chosen by bank number. Writing to any other bank adds nothing to
		// either offset checksum.
		if (memoryBank == ConfigValues.Get(25))
		{
			_calculateOffset10To50Crc.AddRange(returnMemoryBankArray);
		}

		if (memoryBank == ConfigValues.Get(26))
		{
			_calculateOffset60To100Crc.AddRange(returnMemoryBankArray);
		}

		// The caller has already unlocked the bank; this method writes without unlocking or
		// locking.
		WriteMemoryBank(memoryBank, address, returnMemoryBankArray, node);
	}

	private void ReadDutyCycles_CallBack(CommunicationMessage message)
	{
		List<DutyCycleEntry> dutyCycles = new List<DutyCycleEntry>();
		int index = ConfigValues.Get(0);
		int count = ConfigValues.Get(4);

		for (int position = ConfigValues.Get(0); position < count; position += ConfigValues.Get(1))
		{
			// This rebuilds a duty cycle from a high byte and the low byte that follows it,
			// matching the order written by SwapTwelveBitToEightBitArray.
			ushort dutyCycle = (ushort)((message.Data[index] << ConfigValues.Get(19)) + message.Data[ConfigValues.Get(1) + index]);

			// The percent label comes from the loop position, not from the data, so the entries
			// are assumed to be stored in ascending percent order starting at the bank start
			// address.
			dutyCycles.Add(new DutyCycleEntry((byte)(position * ConfigValues.Get(4) + ConfigValues.Get(4))) { Array = dutyCycle });
			index += ConfigValues.Get(12);
		}

		SendResponse(dutyCycles);
	}

	private void Read10PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(4));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, pwmOffset);
	}

	private void Read20PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(3));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, pwmOffset);
	}

	private void Read30PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(5));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, pwmOffset);
	}

	private void Read40PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(6));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, pwmOffset);
	}

	private void Read50PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(2));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, pwmOffset);
	}

	private void Read60PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(8));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, pwmOffset);
	}

	private void Read70PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(7));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, pwmOffset);
	}

	private void Read80PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(9));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, pwmOffset);
	}

	private void Read90PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(10));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, pwmOffset);
	}

	private void Read100PercentPwmOffset_CallBack(CommunicationMessage message)
	{
		PwmOffsetSet pwmOffset = Read3ColourPwmOffset(message, ConfigValues.Get(11));
		SendResponse(Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, pwmOffset);
	}

	/// <summary>
	/// Read3ColourPwmOffset is used to read all pwm value blocks of one percent i.e 10% contains a red, green, blue,
	/// brightness and an additional block.
	/// </summary>
	/// <param name="message"> CommunicationMessage contains the data package for incomming data</param>
	/// <param name="percent"> Int specifies the 10%, 20%, 30%, ..., 100% so that the right object can be stored </param>
	private PwmOffsetSet Read3ColourPwmOffset(CommunicationMessage message, int percent)
	{
		// The five blocks sit at fixed offsets from the start of the returned data, in the same
		// order as the writes: red, green, blue, brightness, then the extra array.
		int index = ConfigValues.Get(0);

		short[] pwmOffsetArray_One = ReadPwmOffsetArrayItems(message, index);
		short[] pwmOffsetArray_Two = ReadPwmOffsetArrayItems(message, index + ConfigValues.Get(4));
		short[] pwmOffsetArray_Three = ReadPwmOffsetArrayItems(message, index + ConfigValues.Get(3));
		short[] pwmOffsetArray_Four = ReadPwmOffsetArrayItems(message, index + ConfigValues.Get(5));
		short[] pwmOffsetArray_Five = ReadPwmOffsetArrayItems(message, index + ConfigValues.Get(6));

		return new PwmOffsetSet((byte)percent)
		{
			Red = pwmOffsetArray_One,
			Green = pwmOffsetArray_Two,
			Blue = pwmOffsetArray_Three,
			Brightness = pwmOffsetArray_Four,
			Array = pwmOffsetArray_Five
		};
	}

	/// <summary>
	/// ReadPwmOffsetArrayItems reads the pwm values from the data package, each value is built from a high and a low byte.
	/// </summary>
	/// <param name="message"> Message contains the data package received</param>
	/// <param name="index"> Index designates the starting position in the data package</param>
	private short[] ReadPwmOffsetArrayItems(CommunicationMessage message, int index)
	{
		short[] pwmOffsetArray = new short[ConfigValues.Get(13)];
		int buffer = ConfigValues.Get(0);

		while (buffer < ConfigValues.Get(13))
		{
			// Each value is rebuilt from a high byte and a low byte. Casting to short lets a high
			// bit in the first byte come back as a negative offset.
			pwmOffsetArray[buffer] = (short)((message.Data[index] << ConfigValues.Get(19)) + message.Data[index + ConfigValues.Get(1)]);
			index = index + ConfigValues.Get(12);
			buffer = buffer + ConfigValues.Get(1);
		}

		return pwmOffsetArray;
	}

	private void ReadSecondaryConfiguration_CallBack(CommunicationMessage message)
	{
		// The value is rebuilt high byte first, mirroring ApplyConfigurationPageB.
		ushort value = (ushort)((message.Data[ConfigValues.Get(0)] << ConfigValues.Get(19)) + message.Data[ConfigValues.Get(1)]);
		SendResponse(value);
	}

	private void ReadConfigurationSegment_CallBack(CommunicationMessage message)
	{
		ushort value = (ushort)((message.Data[ConfigValues.Get(0)] << ConfigValues.Get(19)) + message.Data[ConfigValues.Get(1)]);
		SendSecondaryResponse(value);
	}

	private void ReadTertiaryConfiguration_CallBack(CommunicationMessage message)
	{
		SendResponse(message.Data[ConfigValues.Get(0)]);
	}

	private void ReadOffset10To50Bank_CallBack(CommunicationMessage message)
	{
		SendSecondaryResponse(message.Data[ConfigValues.Get(0)]);
	}

	private void ReadOffset60To100Bank_CallBack(CommunicationMessage message)
	{
		SendTertiaryResponse(message.Data[ConfigValues.Get(0)]);
	}
}
