/*
 * Stores PWM calibration data in three memory banks of a network node: duty-cycle values, two
 * ushort words and a CRC byte in bank ci.sb(24), and per-percent offset tables split between banks
 * ci.sb(25) and ci.sb(26), each with its own CRC byte at ci.sb(30). Every bank write is wrapped in
 * UnlockMemoryBank and LockMemoryBank, and the written bytes are appended to a CRC list for that
 * bank. The matching reset must therefore run before a batch of writes and the matching Finalize
 * method after it, because the CRC covers exactly the bytes appended in between. Reads request a
 * byte range at the same addresses the writers use, with a callback that decodes the reply and
 * passes the result on through en, eo or ep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using FeatureGenerics;
using Utility.FeatureSet;

/// <summary>
/// This feature is for the CodedLight module.
/// It enables to configure the CodedLight pwm offsets for modulation in 10%, 20%, 30%, 40%, 50%, 60%, 70%, 80%, 90% and 100%
/// </summary>
internal class CodedLightPwmStorage : d
{
	/// <summary>
	/// Lists the three banks the methods below unlock, write and read; no other bank number appears
	/// in this class.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)ci.sb(24), (ushort)ci.sb(25), (ushort)ci.sb(26) };
	}

	/// <summary>
	/// Writes each entry's vi as two bytes into bank ci.sb(24) at ci.sb(15) + (vh / ci.sb(4) -
	/// ci.sb(1)) * ci.sb(12), so each step of ci.sb(4) in vh moves the address by ci.sb(12) bytes,
	/// the length of the array ToByteArray returns. Integer division drops any remainder of vh, and
	/// the byte cast truncates larger addresses. Bytes enter the configuration CRC in list order,
	/// so reordering the list changes the CRC.
	/// </summary>
	protected override void __n5af0acca57065538ce20fc86(List<ad> dutyCycles, NetworkLayout.NetworkNode node)
	{
		byte[] availableBrightness = null;
		byte startMemory = default(byte);
		// The bank is unlocked once for the loop and locked after it; an empty list unlocks and
		// relocks without writing.
		UnlockMemoryBank((ushort)ci.sb(24), node);
		foreach (var brightness in dutyCycles)
		{
			availableBrightness = ToByteArray(brightness.vi);
			startMemory = (byte)(ci.sb(15) + (brightness.vh / ci.sb(4) - ci.sb(1)) * ci.sb(12));
			_calculateConfigurationCrc.AddRange(availableBrightness);
			WriteMemoryBank((ushort)ci.sb(24), startMemory, availableBrightness, node);
		}

		LockMemoryBank((ushort)ci.sb(24), node);
	}

	protected override void ReadConfigurationBank(NetworkLayout.NetworkNode node)
	{
		// Reads ci.sb(3) bytes from ci.sb(15), where the entry with vh / ci.sb(4) equal to
		// ci.sb(1) was written; OnDutyCyclesRead decodes them.
		ReadMemoryBank((ushort)ci.sb(24), (byte)ci.sb(15), (byte)ci.sb(3), OnDutyCyclesRead, node);
	}

	/// <summary>
	/// Only the last element picks the bank: if its vj is at most ci.sb(2), every entry goes to
	/// bank ci.sb(25), otherwise every entry goes to ci.sb(26), so a mixed list lands wholly in one
	/// bank. An empty list makes Last() throw InvalidOperationException before any bank is
	/// unlocked.
	/// </summary>
	protected override void WriteOffsetTables(List<ae> offsets, NetworkLayout.NetworkNode node)
	{
		byte startMemory = default(byte);
		byte memoryAdr = default(byte);
		byte memorySize = (byte)ci.sb(2);

		if (offsets.Last().vj <= memorySize)
		{
			UnlockMemoryBank((ushort)ci.sb(25), node);
			foreach (var micont in offsets)
			{
				// Entries are ci.sb(2) bytes apart, the same memorySize the read methods request;
				// the five arrays sit at relative offsets 0, ci.sb(4), ci.sb(3), ci.sb(5) and
				// ci.sb(6), the positions ParseOffsets reads back.
				startMemory = (byte)(ci.sb(15) + (micont.vj / ci.sb(4) - ci.sb(1)) * ci.sb(2));
				WriteOffsetArray(micont.vk, startMemory, (ushort)ci.sb(25), node);
				WriteOffsetArray(micont.vl, (byte)(startMemory + ci.sb(4)), (ushort)ci.sb(25), node);
				WriteOffsetArray(micont.vm, (byte)(startMemory + ci.sb(3)), (ushort)ci.sb(25), node);
				WriteOffsetArray(micont.vn, (byte)(startMemory + ci.sb(5)), (ushort)ci.sb(25), node);
				WriteOffsetArray(micont.vo, (byte)(startMemory + ci.sb(6)), (ushort)ci.sb(25), node);
			}

			LockMemoryBank((ushort)ci.sb(25), node);
			return;
		}

		UnlockMemoryBank((ushort)ci.sb(26), node);
		foreach (var micont in offsets)
		{
			// Same layout as the first branch, but subtracting ci.sb(17) rebases the index so the
			// entry with vj / ci.sb(4) equal to ci.sb(17) starts at ci.sb(15) in this bank,
			// matching ReadPwmBank26ByPercent.
			memoryAdr = (byte)(ci.sb(15) + (micont.vj / ci.sb(4) - ci.sb(17)) * ci.sb(2));
			WriteOffsetArray(micont.vk, memoryAdr, (ushort)ci.sb(26), node);
			WriteOffsetArray(micont.vl, (byte)(memoryAdr + ci.sb(4)), (ushort)ci.sb(26), node);
			WriteOffsetArray(micont.vm, (byte)(memoryAdr + ci.sb(3)), (ushort)ci.sb(26), node);
			WriteOffsetArray(micont.vn, (byte)(memoryAdr + ci.sb(5)), (ushort)ci.sb(26), node);
			WriteOffsetArray(micont.vo, (byte)(memoryAdr + ci.sb(6)), (ushort)ci.sb(26), node);
		}

		LockMemoryBank((ushort)ci.sb(26), node);
	}

	/// <summary>
	/// Uses the write address formula, so percent must be a vj value that WriteOffsetTables placed
	/// in bank ci.sb(25). Only ci.sb(4), ci.sb(3), ci.sb(5), ci.sb(6) and ci.sb(2) issue a read,
	/// each with its own callback; any other percent does nothing.
	/// </summary>
	protected override void ReadPwmOffsetsByPercent(NetworkLayout.NetworkNode node, int percent)
	{
		byte memorySize = (byte)ci.sb(2);
		byte startMemory = (byte)(ci.sb(15) + (percent / ci.sb(4) - ci.sb(1)) * memorySize);

		if (percent <= ci.sb(3))
		{
			if (percent == ci.sb(4))
			{
				ReadMemoryBank((ushort)ci.sb(25), startMemory, memorySize, OnPwmOffsets10PercentRead, node);
			}
			else if (percent == ci.sb(3))
			{
				ReadMemoryBank((ushort)ci.sb(25), startMemory, memorySize, OnPwmOffsets20PercentRead, node);
			}
		}
		else if (percent == ci.sb(5))
		{
			ReadMemoryBank((ushort)ci.sb(25), startMemory, memorySize, OnPwmOffsets30PercentRead, node);
		}
		else if (percent == ci.sb(6))
		{
			ReadMemoryBank((ushort)ci.sb(25), startMemory, memorySize, OnPwmOffsets40PercentRead, node);
		}
		else if (percent == ci.sb(2))
		{
			ReadMemoryBank((ushort)ci.sb(25), startMemory, memorySize, OnPwmOffsets50PercentRead, node);
		}
	}

	/// <summary>
	/// Counterpart for bank ci.sb(26) with the ci.sb(17) rebase; only ci.sb(8), ci.sb(7), ci.sb(9),
	/// ci.sb(10) and ci.sb(11) trigger a read.
	/// </summary>
	protected override void ReadPwmBank26ByPercent(NetworkLayout.NetworkNode node, int percent)
	{
		byte memorySize = (byte)ci.sb(2);
		byte startMemory = (byte)(ci.sb(15) + (percent / ci.sb(4) - ci.sb(17)) * memorySize);

		if (percent <= ci.sb(7))
		{
			if (percent == ci.sb(8))
			{
				ReadMemoryBank((ushort)ci.sb(26), startMemory, memorySize, OnPwmOffsets60PercentRead, node);
			}
			else if (percent == ci.sb(7))
			{
				ReadMemoryBank((ushort)ci.sb(26), startMemory, memorySize, OnPwmOffsets70PercentRead, node);
			}
		}
		else if (percent == ci.sb(9))
		{
			ReadMemoryBank((ushort)ci.sb(26), startMemory, memorySize, OnPwmOffsets80PercentRead, node);
		}
		else if (percent == ci.sb(10))
		{
			ReadMemoryBank((ushort)ci.sb(26), startMemory, memorySize, OnPwmOffsets90PercentRead, node);
		}
		else if (percent == ci.sb(11))
		{
			ReadMemoryBank((ushort)ci.sb(26), startMemory, memorySize, OnPwmOffsets100PercentRead, node);
		}
	}

	/// <summary>
	/// Writes the two bytes of data at ci.sb(27) of bank ci.sb(24) and adds them to the
	/// configuration CRC; ReadBank24Offset27 reads the same two bytes back.
	/// </summary>
	protected override void ProcessConfigurationCommand(ushort data, NetworkLayout.NetworkNode node)
	{
		var all_pwm_modules = ToByteArray(data);
		_calculateConfigurationCrc.AddRange(all_pwm_modules);
		UnlockMemoryBank((ushort)ci.sb(24), node);
		WriteMemoryBank((ushort)ci.sb(24), (byte)ci.sb(27), all_pwm_modules, node);
		LockMemoryBank((ushort)ci.sb(24), node);
	}

	protected override void ReadBank24Offset27(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ci.sb(24), (byte)ci.sb(27), (byte)ci.sb(12), OnBank24Offset27Read, node);
	}

	/// <summary>
	/// Same as ProcessConfigurationCommand but at ci.sb(28), read back by ReadBank24Offset28.
	/// </summary>
	protected override void ProcessBankCommand(ushort data, NetworkLayout.NetworkNode node)
	{
		var all_pwm_modules = ToByteArray(data);
		_calculateConfigurationCrc.AddRange(all_pwm_modules);
		UnlockMemoryBank((ushort)ci.sb(24), node);
		WriteMemoryBank((ushort)ci.sb(24), (byte)ci.sb(28), all_pwm_modules, node);
		LockMemoryBank((ushort)ci.sb(24), node);
	}

	protected override void ReadBank24Offset28(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ci.sb(24), (byte)ci.sb(28), (byte)ci.sb(12), OnBank24Offset28Read, node);
	}

	/// <summary>
	/// Reads the single CRC byte that FinalizeConfigurationCrc stores at ci.sb(29).
	/// </summary>
	protected override void ReadBank24Offset29(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ci.sb(24), (byte)ci.sb(29), (byte)ci.sb(1), OnBank24Offset29Read, node);
	}

	/// <summary>
	/// Must run before the writes the CRC should cover, or bytes from an earlier batch stay in the
	/// list.
	/// </summary>
	protected override void ResetConfigurationCrc()
	{
		_calculateConfigurationCrc = new List<byte>();
	}

	/// <summary>
	/// Computes the CRC over every byte added since the last reset, in the order added, and stores
	/// it as one byte at ci.sb(29). The list is not cleared here, so a second call without a reset
	/// covers the old bytes again.
	/// </summary>
	protected override void FinalizeConfigurationCrc(NetworkLayout.NetworkNode node)
	{
		byte crc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateConfigurationCrc.ToArray());
		UnlockMemoryBank((ushort)ci.sb(24), node);
		byte[] crcData = new byte[ci.sb(1)];
		crcData[ci.sb(0)] = crc;
		WriteMemoryBank((ushort)ci.sb(24), (byte)ci.sb(29), crcData, node);
		LockMemoryBank((ushort)ci.sb(24), node);
	}

	/// <summary>
	/// Reads the CRC byte that FinalizeOffset10To50Crc stores at ci.sb(30) of bank ci.sb(25).
	/// </summary>
	protected override void ReadBank25Offset30(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ci.sb(25), (byte)ci.sb(30), (byte)ci.sb(1), OnBank25Offset30Read, node);
	}

	/// <summary>
	/// Clears the CRC list that WriteOffsetArray fills for bank ci.sb(25).
	/// </summary>
	protected override void __n8b9794607bbcacfe485db95b()
	{
		_calculateOffset10To50Crc = new List<byte>();
	}

	/// <summary>
	/// Same steps as FinalizeConfigurationCrc, over the bytes written to bank ci.sb(25), stored at
	/// ci.sb(30).
	/// </summary>
	protected override void FinalizeOffset10To50Crc(NetworkLayout.NetworkNode node)
	{
		byte crc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset10To50Crc.ToArray());
		UnlockMemoryBank((ushort)ci.sb(25), node);
		byte[] crcData = new byte[ci.sb(1)];
		crcData[ci.sb(0)] = crc;
		WriteMemoryBank((ushort)ci.sb(25), (byte)ci.sb(30), crcData, node);
		LockMemoryBank((ushort)ci.sb(25), node);
	}

	/// <summary>
	/// Reads the CRC byte that FinalizeOffset60To100Crc stores at ci.sb(30) of bank ci.sb(26).
	/// </summary>
	protected override void ReadBank26Offset30(NetworkLayout.NetworkNode node)
	{
		ReadMemoryBank((ushort)ci.sb(26), (byte)ci.sb(30), (byte)ci.sb(1), OnBank26Offset30Read, node);
	}

	/// <summary>
	/// Clears the CRC list that WriteOffsetArray fills for bank ci.sb(26).
	/// </summary>
	protected override void __n54f6c2c8befae0d0c8ac7725()
	{
		_calculateOffset60To100Crc = new List<byte>();
	}

	/// <summary>
	/// Same steps for bank ci.sb(26), using its own CRC list.
	/// </summary>
	protected override void FinalizeOffset60To100Crc(NetworkLayout.NetworkNode node)
	{
		byte crc = Utility.Calculation.Calculate8BitPolynomialCrcWithInversedOutput(_calculateOffset60To100Crc.ToArray());
		UnlockMemoryBank((ushort)ci.sb(26), node);
		byte[] crcData = new byte[ci.sb(1)];
		crcData[ci.sb(0)] = crc;
		WriteMemoryBank((ushort)ci.sb(26), (byte)ci.sb(30), crcData, node);
		LockMemoryBank((ushort)ci.sb(26), node);
	}

	/// <summary>
	/// Element ci.sb(0) gets the value shifted right by ci.sb(19) and element ci.sb(1) the
	/// unshifted value, both masked with ci.sb(31); the read callbacks reverse this by shifting the
	/// first reply byte left by ci.sb(19) and adding the second.
	/// </summary>
	private static byte[] ToByteArray(ushort data)
	{
		byte[] bytes = new byte[ci.sb(12)];
		bytes[ci.sb(0)] = (byte)(data >> ci.sb(19) & ci.sb(31));
		bytes[ci.sb(1)] = (byte)(data & ci.sb(31));
		return bytes;
	}

	/// <summary>
	/// Validation runs before anything is added to a CRC list or written, so a rejected array
	/// changes neither. The elements at indices ci.sb(0), ci.sb(1), ci.sb(12), ci.sb(14) and
	/// ci.sb(15) are each split into two bytes the way ToByteArray does it, filling a ci.sb(4)-byte
	/// buffer; data must be long enough for these indices or indexing throws.
	/// </summary>
	private void WriteOffsetArray(short[] data, byte address, ushort memoryBank, NetworkLayout.NetworkNode node)
	{
		// A value fails when it is at most ci.sb(32) but below ci.sb(33), or when it is above
		// ci.sb(32) and ci.sb(1) is nonzero; one failing value rejects the whole array with
		// ArgumentException.
		if (data.Any(value => value <= ci.sb(32) ? value < ci.sb(33) : ci.sb(1) != 0))
		{
			throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, cf.ry(20294), cf.ry(20289)));
		}

		byte[] offsetBytes = new byte[ci.sb(4)];
		offsetBytes[ci.sb(0)] = (byte)(data[ci.sb(0)] >> ci.sb(19) & ci.sb(31));
		offsetBytes[ci.sb(1)] = (byte)(data[ci.sb(0)] & ci.sb(31));
		offsetBytes[ci.sb(12)] = (byte)(data[ci.sb(1)] >> ci.sb(19) & ci.sb(31));
		offsetBytes[ci.sb(14)] = (byte)(data[ci.sb(1)] & ci.sb(31));
		offsetBytes[ci.sb(15)] = (byte)(data[ci.sb(12)] >> ci.sb(19) & ci.sb(31));
		offsetBytes[ci.sb(13)] = (byte)(data[ci.sb(12)] & ci.sb(31));
		offsetBytes[ci.sb(17)] = (byte)(data[ci.sb(14)] >> ci.sb(19) & ci.sb(31));
		offsetBytes[ci.sb(18)] = (byte)(data[ci.sb(14)] & ci.sb(31));
		offsetBytes[ci.sb(19)] = (byte)(data[ci.sb(15)] >> ci.sb(19) & ci.sb(31));
		offsetBytes[ci.sb(20)] = (byte)(data[ci.sb(15)] & ci.sb(31));

		// The buffer goes to the CRC list of its bank; a bank other than ci.sb(25) or ci.sb(26) is
		// written without CRC tracking.
		if (memoryBank == ci.sb(25))
		{
			_calculateOffset10To50Crc.AddRange(offsetBytes);
		}

		if (memoryBank == ci.sb(26))
		{
			_calculateOffset60To100Crc.AddRange(offsetBytes);
		}

		WriteMemoryBank(memoryBank, address, offsetBytes, node);
	}

	/// <summary>
	/// Decodes ci.sb(4) values from byte pairs, stepping ci.sb(12) bytes per value, builds an ad
	/// per slot i from i * ci.sb(4) + ci.sb(4) with vi set to the decoded value, and passes the
	/// list to en.
	/// </summary>
	private void OnDutyCyclesRead(CommLayerInterface.CommunicationMessage message)
	{
		int index = ci.sb(0);
		int count = ci.sb(4);
		var dutyCycles = new List<ad>();
		for (int i = ci.sb(0); i < count; i += ci.sb(1))
		{
			ushort value = (ushort)((message.Data[index] << ci.sb(19)) + message.Data[ci.sb(1) + index]);
			dutyCycles.Add(new ad((byte)(i * ci.sb(4) + ci.sb(4))) { vi = value });
			index += ci.sb(12);
		}

		en(dutyCycles);
	}

	/// <summary>
	/// Each percent callback parses the reply with the percent its read was issued for and hands
	/// the result to en under the matching CodedLightPwm key.
	/// </summary>
	private void OnPwmOffsets10PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_10 = ParseOffsets(message, ci.sb(4));
		en(CodedLightPwm.PwmOffsets10Percent, calibration_data_10);
	}

	private void OnPwmOffsets20PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_20 = ParseOffsets(message, ci.sb(3));
		en(CodedLightPwm.PwmOffsets20Percent, calibration_data_20);
	}

	private void OnPwmOffsets30PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_30 = ParseOffsets(message, ci.sb(5));
		en(CodedLightPwm.PwmOffsets30Percent, calibration_data_30);
	}

	private void OnPwmOffsets40PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_40 = ParseOffsets(message, ci.sb(6));
		en(CodedLightPwm.PwmOffsets40Percent, calibration_data_40);
	}

	private void OnPwmOffsets50PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_50 = ParseOffsets(message, ci.sb(2));
		en(CodedLightPwm.PwmOffsets50Percent, calibration_data_50);
	}

	private void OnPwmOffsets60PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_60 = ParseOffsets(message, ci.sb(8));
		en(CodedLightPwm.PwmOffsets60Percent, calibration_data_60);
	}

	private void OnPwmOffsets70PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_70 = ParseOffsets(message, ci.sb(7));
		en(CodedLightPwm.PwmOffsets70Percent, calibration_data_70);
	}

	private void OnPwmOffsets80PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_80 = ParseOffsets(message, ci.sb(9));
		en(CodedLightPwm.PwmOffsets80Percent, calibration_data_80);
	}

	private void OnPwmOffsets90PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_90 = ParseOffsets(message, ci.sb(10));
		en(CodedLightPwm.PwmOffsets90Percent, calibration_data_90);
	}

	private void OnPwmOffsets100PercentRead(CommLayerInterface.CommunicationMessage message)
	{
		var calibration_data_100 = ParseOffsets(message, ci.sb(11));
		en(CodedLightPwm.PwmOffsets100Percent, calibration_data_100);
	}

	/// <summary>
	/// The read starts at the entry's address, so the arrays lie at offsets 0, ci.sb(4), ci.sb(3),
	/// ci.sb(5) and ci.sb(6) of the reply, the positions WriteOffsetTables writes them to; they
	/// become vk to vo of a new ae carrying percent.
	/// </summary>
	private ae ParseOffsets(CommLayerInterface.CommunicationMessage message, int percent)
	{
		int offset = ci.sb(0);
		short[] firstOffsets = ReadShortArray(message, offset);
		short[] secondOffsets = ReadShortArray(message, offset + ci.sb(4));
		short[] thirdOffsets = ReadShortArray(message, offset + ci.sb(3));
		short[] fourthOffsets = ReadShortArray(message, offset + ci.sb(5));
		short[] fifthOffsets = ReadShortArray(message, offset + ci.sb(6));
		return new ae((byte)percent) { vk = firstOffsets, vl = secondOffsets, vm = thirdOffsets, vn = fourthOffsets, vo = fifthOffsets };
	}

	/// <summary>
	/// Combines ci.sb(13) byte pairs starting at index; the short cast turns combined values above
	/// short.MaxValue negative. The reply must hold enough bytes past index or indexing fails.
	/// </summary>
	private short[] ReadShortArray(CommLayerInterface.CommunicationMessage message, int index)
	{
		short[] brightness_pwm = new short[ci.sb(13)];
		int i = index;
		for (int offset = ci.sb(0); offset < ci.sb(13); offset += ci.sb(1))
		{
			brightness_pwm[offset] = (short)((message.Data[i] << ci.sb(19)) + message.Data[i + ci.sb(1)]);
			i += ci.sb(12);
		}

		return brightness_pwm;
	}

	/// <summary>
	/// Combines the two-byte reply as the inverse of ToByteArray and passes it to en;
	/// OnBank24Offset27Read does the same but passes to eo.
	/// </summary>
	private void OnBank24Offset28Read(CommLayerInterface.CommunicationMessage message)
	{
		ushort reg_01 = (ushort)((message.Data[ci.sb(0)] << ci.sb(19)) + message.Data[ci.sb(1)]);
		en(reg_01);
	}

	private void OnBank24Offset27Read(CommLayerInterface.CommunicationMessage message)
	{
		ushort calibration_data_10 = (ushort)((message.Data[ci.sb(0)] << ci.sb(19)) + message.Data[ci.sb(1)]);
		eo(calibration_data_10);
	}

	/// <summary>
	/// The single-byte CRC replies go to en, eo and ep for banks ci.sb(24), ci.sb(25) and ci.sb(26)
	/// in that order.
	/// </summary>
	private void OnBank24Offset29Read(CommLayerInterface.CommunicationMessage message)
	{
		en(message.Data[ci.sb(0)]);
	}

	private void OnBank25Offset30Read(CommLayerInterface.CommunicationMessage message)
	{
		eo(message.Data[ci.sb(0)]);
	}

	private void OnBank26Offset30Read(CommLayerInterface.CommunicationMessage message)
	{
		ep(message.Data[ci.sb(0)]);
	}
}
