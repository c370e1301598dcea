/*
 * Reads and writes coded-light PWM settings in three memory banks of a network node. It builds on
 * MemoryBankReader and overrides its bank-level hooks. Each write unlocks the target bank, writes,
 * then locks it again. Bytes written to a bank are also appended to one of three running lists,
 * and a CRC over that list is later written to the same bank. The lists only restart when the
 * matching Reset method runs, so callers should reset, write the data, then write the CRC. Each
 * read passes a handler that decodes message.Data and hands the result to en, eo or ep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using FeatureGenerics;
using NetworkLayout;

internal class CodedLightConfigReader : MemoryBankReader
{
	/// <summary>
	/// The three CRC lists start empty, so a CRC written before any data write is computed over
	/// zero bytes.
	/// </summary>
	public CodedLightConfigReader(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
		_calculateConfigurationCrc = new List<byte>();
		_calculateOffset10To50Crc = new List<byte>();
		_calculateOffset60To100Crc = new List<byte>();
	}

	/// <summary>
	/// These are the only three banks that the methods below address.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>
		{
			(ushort)DeviceConfig.sb(24),
			(ushort)DeviceConfig.sb(25),
			(ushort)DeviceConfig.sb(26)
		};
	}

	/// <summary>
	/// The whole list is written inside one unlock/lock pair on bank DeviceConfig.sb(24). Its bytes
	/// are appended to the configuration CRC list in list order, so the same values in a different
	/// order give a different CRC.
	/// </summary>
	protected override void WriteDutyCycles(List<DutyCycle> dutyCycles, NetworkNode node)
	{
		UnlockMemoryBank((ushort)DeviceConfig.sb(24), node);

		foreach (var dutyCycle in dutyCycles)
		{
			var value = ToBytes(dutyCycle.vi);
			// Each duty cycle's register comes from its vh: vh divided by DeviceConfig.sb(4),
			// minus DeviceConfig.sb(1), times a stride of DeviceConfig.sb(12) bytes, from base
			// DeviceConfig.sb(15). The cast to byte keeps only the low 8 bits of the result.
			var registerAddress = (byte)(DeviceConfig.sb(15) + (dutyCycle.vh / DeviceConfig.sb(4) - DeviceConfig.sb(1)) * DeviceConfig.sb(12));

			_calculateConfigurationCrc.AddRange(value);

			base.WriteMemoryBank((ushort)DeviceConfig.sb(24), registerAddress, value, node);
		}

		LockMemoryBank((ushort)DeviceConfig.sb(24), node);
	}

	protected override void ReadDutyCycleBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(15), (byte)DeviceConfig.sb(3), OnDutyCyclesRead, node);
	}

	/// <summary>
	/// One bank is chosen for the whole list by looking only at the last entry's vj, so every set
	/// in the list goes to that bank. An empty list makes Last() throw InvalidOperationException
	/// before any bank is unlocked.
	/// </summary>
	protected override void WriteOffsetsToBanks(List<PwmOffsetSet> offsets, NetworkNode node)
	{
		var lastPercentOfFirstBank = (byte)DeviceConfig.sb(2);

		if (offsets.Last().vj > lastPercentOfFirstBank)
		{
			// last percent setting exceeds bounds of memory bank, second are required
			UnlockMemoryBank((ushort)DeviceConfig.sb(26), node);

			foreach (var offset in offsets)
			{
				// Bank DeviceConfig.sb(26) subtracts DeviceConfig.sb(17) instead of
				// DeviceConfig.sb(1). Its blocks therefore start again at the base address rather
				// than continuing where bank DeviceConfig.sb(25) ends.
				var address = (byte)(DeviceConfig.sb(15) + (offset.vj / DeviceConfig.sb(4) - DeviceConfig.sb(17)) * DeviceConfig.sb(2));

				// Each set is five arrays written at fixed offsets inside one block of
				// DeviceConfig.sb(2) bytes, in the same order that ParsePwmOffsets reads them
				// back. An out-of-range value throws from WriteOffsetValues and skips the
				// LockMemoryBank call below.
				WriteOffsetValues(offset.vk, address, (ushort)DeviceConfig.sb(26), node);
				WriteOffsetValues(offset.vl, (byte)(address + DeviceConfig.sb(4)), (ushort)DeviceConfig.sb(26), node);
				WriteOffsetValues(offset.vm, (byte)(address + DeviceConfig.sb(3)), (ushort)DeviceConfig.sb(26), node);
				WriteOffsetValues(offset.vn, (byte)(address + DeviceConfig.sb(5)), (ushort)DeviceConfig.sb(26), node);
				WriteOffsetValues(offset.vo, (byte)(address + DeviceConfig.sb(6)), (ushort)DeviceConfig.sb(26), node);
			}

			LockMemoryBank((ushort)DeviceConfig.sb(26), node);
		}
		else
		{
			UnlockMemoryBank((ushort)DeviceConfig.sb(25), node);

			foreach (var offset in offsets)
			{
				var address = (byte)(DeviceConfig.sb(15) + (offset.vj / DeviceConfig.sb(4) - DeviceConfig.sb(1)) * DeviceConfig.sb(2));

				WriteOffsetValues(offset.vk, address, (ushort)DeviceConfig.sb(25), node);
				WriteOffsetValues(offset.vl, (byte)(address + DeviceConfig.sb(4)), (ushort)DeviceConfig.sb(25), node);
				WriteOffsetValues(offset.vm, (byte)(address + DeviceConfig.sb(3)), (ushort)DeviceConfig.sb(25), node);
				WriteOffsetValues(offset.vn, (byte)(address + DeviceConfig.sb(5)), (ushort)DeviceConfig.sb(25), node);
				WriteOffsetValues(offset.vo, (byte)(address + DeviceConfig.sb(6)), (ushort)DeviceConfig.sb(25), node);
			}

			LockMemoryBank((ushort)DeviceConfig.sb(25), node);
		}
	}

	/// <summary>
	/// The block address is computed the same way as in the bank DeviceConfig.sb(25) branch of
	/// WriteOffsetsToBanks. The percent only picks which handler receives the block, and a percent
	/// that matches no branch issues no read at all.
	/// </summary>
	protected override void ReadPwmOffsetBank(NetworkNode node, int percent)
	{
		var blockLength = (byte)DeviceConfig.sb(2);
		var memoryBank = (ushort)DeviceConfig.sb(25);
		var address = (byte)(DeviceConfig.sb(15) + (percent / DeviceConfig.sb(4) - DeviceConfig.sb(1)) * blockLength);

		// If a percent is at most DeviceConfig.sb(3) but equals neither inner value, it falls
		// through here without reading.
		if (percent <= DeviceConfig.sb(3))
		{
			if (percent == DeviceConfig.sb(4))
			{
				base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets10PercentRead, node);
			}
			else if (percent == DeviceConfig.sb(3))
			{
				base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets20PercentRead, node);
			}
		}
		else if (percent == DeviceConfig.sb(5))
		{
			base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets30PercentRead, node);
		}
		else if (percent == DeviceConfig.sb(6))
		{
			base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets40PercentRead, node);
		}
		else if (percent == DeviceConfig.sb(2))
		{
			base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets50PercentRead, node);
		}
	}

	/// <summary>
	/// This mirrors ReadPwmOffsetBank for bank DeviceConfig.sb(26), using the same address rule as
	/// the matching write branch.
	/// </summary>
	protected override void ReadPwmOffsetBankAlternate(NetworkNode node, int percent)
	{
		var blockLength = (byte)DeviceConfig.sb(2);
		var memoryBank = (ushort)DeviceConfig.sb(26);
		var address = (byte)(DeviceConfig.sb(15) + (percent / DeviceConfig.sb(4) - DeviceConfig.sb(17)) * blockLength);

		if (percent <= DeviceConfig.sb(7))
		{
			if (percent == DeviceConfig.sb(8))
			{
				base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets60PercentRead, node);
			}
			else if (percent == DeviceConfig.sb(7))
			{
				base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets70PercentRead, node);
			}
		}
		else if (percent == DeviceConfig.sb(9))
		{
			base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets80PercentRead, node);
		}
		else if (percent == DeviceConfig.sb(10))
		{
			base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets90PercentRead, node);
		}
		else if (percent == DeviceConfig.sb(11))
		{
			base.ReadMemoryBank(memoryBank, address, blockLength, OnPwmOffsets100PercentRead, node);
		}
	}

	/// <summary>
	/// Writes at DeviceConfig.sb(27), which is where ReadBank24Config reads from. The bytes count
	/// toward the configuration CRC.
	/// </summary>
	protected override void ApplyConfigRecord(ushort data, NetworkNode node)
	{
		var value = ToBytes(data);

		_calculateConfigurationCrc.AddRange(value);
		base.UnlockMemoryBank((ushort)DeviceConfig.sb(24), node);
		base.WriteMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(27), value, node);
		base.LockMemoryBank((ushort)DeviceConfig.sb(24), node);
	}

	protected override void ReadBank24Config(NetworkNode node)
	{
		ReadMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(27), (byte)DeviceConfig.sb(12), OnBank24ConfigRead, node);
	}

	/// <summary>
	/// Writes at DeviceConfig.sb(28), which is where ReadBank24Value reads from. The bytes also go
	/// into the configuration CRC list.
	/// </summary>
	protected override void ParseConfigRecord(ushort data, NetworkNode node)
	{
		var value = ToBytes(data);

		_calculateConfigurationCrc.AddRange(value);
		base.UnlockMemoryBank((ushort)DeviceConfig.sb(24), node);
		base.WriteMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(28), value, node);
		base.LockMemoryBank((ushort)DeviceConfig.sb(24), node);
	}

	protected override void ReadBank24Value(NetworkNode node)
	{
		ReadMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(28), (byte)DeviceConfig.sb(12), OnBank24ValueRead, node);
	}

	/// <summary>
	/// Reads the single byte at the address WriteConfigurationCrc writes to.
	/// </summary>
	protected override void ReadBank24Byte(NetworkNode node)
	{
		ReadMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(29), (byte)DeviceConfig.sb(1), OnBank24ByteRead, node);
	}

	/// <summary>
	/// Replacing the list rather than keeping it drops every byte gathered since the last reset.
	/// </summary>
	protected override void ResetConfigurationCrc()
	{
		_calculateConfigurationCrc = new List<byte>();
	}

	protected override void WriteConfigurationCrc(NetworkNode node)
	{
		// The CRC covers exactly the bytes gathered since the last reset, in the order they were
		// appended.
		var crc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
		var crcData = new byte[DeviceConfig.sb(1)];
		crcData[DeviceConfig.sb(0)] = crc;

		base.UnlockMemoryBank((ushort)DeviceConfig.sb(24), node);
		base.WriteMemoryBank((ushort)DeviceConfig.sb(24), (byte)DeviceConfig.sb(29), crcData, node);
		base.LockMemoryBank((ushort)DeviceConfig.sb(24), node);
	}

	/// <summary>
	/// Reads the byte at the address WriteOffset10To50Crc writes to.
	/// </summary>
	protected override void ReadBank25Byte(NetworkNode node)
	{
		ReadMemoryBank((ushort)DeviceConfig.sb(25), (byte)DeviceConfig.sb(30), (byte)DeviceConfig.sb(1), OnBank25ByteRead, node);
	}

	protected override void ResetOffset10To50Crc()
	{
		_calculateOffset10To50Crc = new List<byte>();
	}

	protected override void WriteOffset10To50Crc(NetworkNode node)
	{
		var crc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
		var crcData = new byte[DeviceConfig.sb(1)];
		crcData[DeviceConfig.sb(0)] = crc;

		base.UnlockMemoryBank((ushort)DeviceConfig.sb(25), node);
		base.WriteMemoryBank((ushort)DeviceConfig.sb(25), (byte)DeviceConfig.sb(30), crcData, node);
		base.LockMemoryBank((ushort)DeviceConfig.sb(25), node);
	}

	/// <summary>
	/// Reads the byte at the address WriteOffset60To100Crc writes to.
	/// </summary>
	protected override void ReadBank26Byte(NetworkNode node)
	{
		ReadMemoryBank((ushort)DeviceConfig.sb(26), (byte)DeviceConfig.sb(30), (byte)DeviceConfig.sb(1), OnBank26ByteRead, node);
	}

	protected override void ResetOffset60To100Crc()
	{
		_calculateOffset60To100Crc = new List<byte>();
	}

	protected override void WriteOffset60To100Crc(NetworkNode node)
	{
		var crc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
		var crcData = new byte[DeviceConfig.sb(1)];
		crcData[DeviceConfig.sb(0)] = crc;

		base.UnlockMemoryBank((ushort)DeviceConfig.sb(26), node);
		base.WriteMemoryBank((ushort)DeviceConfig.sb(26), (byte)DeviceConfig.sb(30), crcData, node);
		base.LockMemoryBank((ushort)DeviceConfig.sb(26), node);
	}

	/// <summary>
	/// Splits a value into a high part (shifted right by DeviceConfig.sb(19), masked with
	/// DeviceConfig.sb(31)) at index DeviceConfig.sb(0) and a masked low part at index
	/// DeviceConfig.sb(1). This is the inverse of how the read handlers recombine two bytes.
	/// </summary>
	private static byte[] ToBytes(ushort data)
	{
		var value = new byte[DeviceConfig.sb(12)];

		value[DeviceConfig.sb(0)] = (byte)(data >> DeviceConfig.sb(19) & DeviceConfig.sb(31));
		value[DeviceConfig.sb(1)] = (byte)(data & DeviceConfig.sb(31));

		return value;
	}

	/// <summary>
	/// The range check runs over every element before anything is packed, appended to a CRC list or
	/// written. A rejected array therefore leaves both the bank and the CRC lists untouched.
	/// </summary>
	private void WriteOffsetValues(short[] data, byte address, ushort memoryBank, NetworkNode node)
	{
		if (data.Any(value => value > DeviceConfig.sb(32) || value < DeviceConfig.sb(33)))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange,
				ResourceText.ry(23615),
				ResourceText.ry(23606)));
		}

		var value = new byte[DeviceConfig.sb(4)];

		// Five elements of data are packed as high/low byte pairs. An array shorter than the
		// highest index used throws IndexOutOfRangeException.
		value[DeviceConfig.sb(0)] = (byte)(data[DeviceConfig.sb(0)] >> DeviceConfig.sb(19) & DeviceConfig.sb(31));
		value[DeviceConfig.sb(1)] = (byte)(data[DeviceConfig.sb(0)] & DeviceConfig.sb(31));
		value[DeviceConfig.sb(12)] = (byte)(data[DeviceConfig.sb(1)] >> DeviceConfig.sb(19) & DeviceConfig.sb(31));
		value[DeviceConfig.sb(14)] = (byte)(data[DeviceConfig.sb(1)] & DeviceConfig.sb(31));
		value[DeviceConfig.sb(15)] = (byte)(data[DeviceConfig.sb(12)] >> DeviceConfig.sb(19) & DeviceConfig.sb(31));
		value[DeviceConfig.sb(13)] = (byte)(data[DeviceConfig.sb(12)] & DeviceConfig.sb(31));
		value[DeviceConfig.sb(17)] = (byte)(data[DeviceConfig.sb(14)] >> DeviceConfig.sb(19) & DeviceConfig.sb(31));
		value[DeviceConfig.sb(18)] = (byte)(data[DeviceConfig.sb(14)] & DeviceConfig.sb(31));
		value[DeviceConfig.sb(19)] = (byte)(data[DeviceConfig.sb(15)] >> DeviceConfig.sb(19) & DeviceConfig.sb(31));
		value[DeviceConfig.sb(20)] = (byte)(data[DeviceConfig.sb(15)] & DeviceConfig.sb(31));

		// The bank number decides which offset CRC list grows. A bank matching neither value is
		// still written but feeds no CRC.
		if (memoryBank == DeviceConfig.sb(25))
		{
			_calculateOffset10To50Crc.AddRange(value);
		}

		if (memoryBank == DeviceConfig.sb(26))
		{
			_calculateOffset60To100Crc.AddRange(value);
		}

		base.WriteMemoryBank(memoryBank, address, value, node);
	}

	/// <summary>
	/// Each pair of bytes is recombined as high shifted left by DeviceConfig.sb(19) plus low. The
	/// key for entry k is k*DeviceConfig.sb(4)+DeviceConfig.sb(4), matching the vh that
	/// WriteDutyCycles divides back down.
	/// </summary>
	private void OnDutyCyclesRead(CommunicationMessage message)
	{
		var position = DeviceConfig.sb(0);
		var count = DeviceConfig.sb(4);
		var values = new List<DutyCycle>();

		for (var offset = DeviceConfig.sb(0); offset < count; offset += DeviceConfig.sb(1))
		{
			var dutyCycle = (ushort)((message.Data[position] << DeviceConfig.sb(19)) + message.Data[DeviceConfig.sb(1) + position]);
			values.Add(new DutyCycle((byte)(offset * DeviceConfig.sb(4) + DeviceConfig.sb(4)))
			{
				vi = dutyCycle
			});
			position += DeviceConfig.sb(12);
		}

		this.en(values);
	}

	private void OnPwmOffsets10PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(4));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets10Percent, values);
	}

	private void OnPwmOffsets20PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(3));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets20Percent, values);
	}

	private void OnPwmOffsets30PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(5));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets30Percent, values);
	}

	private void OnPwmOffsets40PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(6));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets40Percent, values);
	}

	private void OnPwmOffsets50PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(2));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets50Percent, values);
	}

	private void OnPwmOffsets60PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(8));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets60Percent, values);
	}

	private void OnPwmOffsets70PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(7));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets70Percent, values);
	}

	private void OnPwmOffsets80PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(9));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets80Percent, values);
	}

	private void OnPwmOffsets90PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(10));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets90Percent, values);
	}

	private void OnPwmOffsets100PercentRead(CommunicationMessage message)
	{
		PwmOffsetSet values = ParsePwmOffsets(message, DeviceConfig.sb(11));
		this.en(Utility.FeatureSet.CodedLightPwm.PwmOffsets100Percent, values);
	}

	/// <summary>
	/// The percent passed in is only stored on the result; the block layout is the same for every
	/// percent. The five start offsets mirror those used in WriteOffsetsToBanks.
	/// </summary>
	private PwmOffsetSet ParsePwmOffsets(CommunicationMessage message, int percent)
	{
		int offset = DeviceConfig.sb(0);

		short[] values1 = ReadOffsetValues(message, offset);
		short[] values2 = ReadOffsetValues(message, offset + DeviceConfig.sb(4));
		short[] values3 = ReadOffsetValues(message, offset + DeviceConfig.sb(3));
		short[] values4 = ReadOffsetValues(message, offset + DeviceConfig.sb(5));
		short[] values5 = ReadOffsetValues(message, offset + DeviceConfig.sb(6));

		return new PwmOffsetSet((byte)percent)
		{
			vk = values1,
			vl = values2,
			vm = values3,
			vn = values4,
			vo = values5
		};
	}

	/// <summary>
	/// Reads DeviceConfig.sb(13) consecutive two-byte values starting at index. Casting the
	/// combined int to short keeps its low 16 bits.
	/// </summary>
	private short[] ReadOffsetValues(CommunicationMessage message, int index)
	{
		var values = new short[DeviceConfig.sb(13)];
		var offset = index;

		for (var valueIndex = DeviceConfig.sb(0); valueIndex < DeviceConfig.sb(13); valueIndex += DeviceConfig.sb(1))
		{
			values[valueIndex] = (short)((message.Data[offset] << DeviceConfig.sb(19)) + message.Data[offset + DeviceConfig.sb(1)]);
			offset += DeviceConfig.sb(12);
		}

		return values;
	}

	/// <summary>
	/// Rebuilds the value written by ParseConfigRecord from its two bytes.
	/// </summary>
	private void OnBank24ValueRead(CommunicationMessage message)
	{
		var value = (ushort)((message.Data[DeviceConfig.sb(0)] << DeviceConfig.sb(19)) + message.Data[DeviceConfig.sb(1)]);
		this.en(value);
	}

	/// <summary>
	/// Rebuilds the value written by ApplyConfigRecord and passes it to eo.
	/// </summary>
	private void OnBank24ConfigRead(CommunicationMessage message)
	{
		var value = (ushort)((message.Data[DeviceConfig.sb(0)] << DeviceConfig.sb(19)) + message.Data[DeviceConfig.sb(1)]);
		eo(value);
	}

	private void OnBank24ByteRead(CommunicationMessage message)
	{
		this.en(message.Data[DeviceConfig.sb(0)]);
	}

	private void OnBank25ByteRead(CommunicationMessage message)
	{
		// Passes the stored offset CRC byte of bank DeviceConfig.sb(25) on unchanged.
		eo(message.Data[DeviceConfig.sb(0)]);
	}

	private void OnBank26ByteRead(CommunicationMessage message)
	{
		ep(message.Data[DeviceConfig.sb(0)]);
	}
}
