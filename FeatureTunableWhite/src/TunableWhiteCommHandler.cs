/*
 * Reads and writes tunable-white settings for a network node through two memory banks, and turns
 * the bytes read back into rows of feature tables. __n5af0acca57065538ce20fc86 clears the tables
 * and queues ReadPrimaryBank, which passes ParseTunableWhiteMessage to ReadMemoryBank as the
 * handler for that read; ReadSecondaryBank does the same with ParseTcOffsetMessage. Both parsers
 * only append rows, so values build up unless the tables were cleared first. Writes unlock a bank,
 * write the bytes and lock it again. BuildBytes, SingleValue and ValuePair are helpers shared by
 * both parsers.
 */
using System.Collections.Generic;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class TunableWhiteCommHandler : TunableWhiteDriver
{
	public TunableWhiteCommHandler(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	/// Reports both bank ids this handler touches, primary first and secondary second; they must
	/// match the ids used by the read and write methods below.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>()
		{
			(ushort)FieldCodes.qh(106),
			(ushort)FieldCodes.qh(107)
		};
	}

	/// <summary>
	/// Empties fifteen tunable-white tables before queuing the primary read, because
	/// ParseTunableWhiteMessage only appends rows and would otherwise add to rows from an earlier
	/// read. The read runs later through QueueAction, and the lambda captures node so the queued
	/// read targets the same node.
	/// </summary>
	internal override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
	{
		FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
		FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
		FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
		FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
		FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();

		QueueAction(() => ReadPrimaryBank(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)FieldCodes.qh(3), node);
	}

	protected override void ReadPrimaryBank(NetworkLayout.NetworkNode node)
	{
		// Uses the same bank id as WritePrimaryBankValues and the first entry of UsedMemoryBanks.
		ReadMemoryBank((ushort)FieldCodes.qh(106), (byte)FieldCodes.qh(11), (byte)FieldCodes.qh(102), ParseTunableWhiteMessage, node);
	}

	protected override void ReadSecondaryBank(NetworkLayout.NetworkNode node)
	{
		// Uses the same bank id as WriteSecondaryBankValues and the second entry of
		// UsedMemoryBanks.
		ReadMemoryBank((ushort)FieldCodes.qh(107), (byte)FieldCodes.qh(11), (byte)FieldCodes.qh(3), ParseTcOffsetMessage, node);
	}

	/// <summary>
	/// The write sits between unlock and lock so the bank is locked again once the new bytes are
	/// in; all three calls must use the same bank id.
	/// </summary>
	protected override void WritePrimaryBankValues(byte[] values, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)FieldCodes.qh(106), node);  // unlock original data
		WriteMemoryBank((ushort)FieldCodes.qh(106), (byte)FieldCodes.qh(11), values, node);

		LockMemoryBank((ushort)FieldCodes.qh(106), node);  // lock new
	}

	/// <summary>
	/// Follows the same unlock, write, lock order as the primary write, on the secondary bank id.
	/// </summary>
	protected override void WriteSecondaryBankValues(byte[] values, NetworkLayout.NetworkNode node)
	{
		UnlockMemoryBank((ushort)FieldCodes.qh(107), node);  // unlock original data
		WriteMemoryBank((ushort)FieldCodes.qh(107), (byte)FieldCodes.qh(11), values, node);

		LockMemoryBank((ushort)FieldCodes.qh(107), node);  // lock new
	}

	/// <summary>
	/// Unpacks one primary-bank response, appending one row per field to that field's table.
	/// Configuration method and light output over Tc are taken as single raw bytes; the other
	/// fields are byte pairs joined by BuildBytes and converted with Conversion.ToUShort.
	/// </summary>
	protected override void ParseTunableWhiteMessage(CommLayerInterface.CommunicationMessage message)
	{
		var configurationMethod = message.Data[FieldCodes.qh(0)];
		FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(SingleValue(configurationMethod));

		var coolX = Conversion.ToUShort(BuildBytes(message.Data, 4, 3));
		FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(SingleValue(coolX));

		var coolY = Conversion.ToUShort(BuildBytes(message.Data, 10, 11));
		FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(SingleValue(coolY));

		var tcCoolest = Conversion.ToUShort(BuildBytes(message.Data, 12, 13));
		FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(SingleValue(tcCoolest));

		var coolLm = Conversion.ToUShort(BuildBytes(message.Data, 14, 15));
		FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(SingleValue(coolLm));

		var coolCurrent = Conversion.ToUShort(BuildBytes(message.Data, 16, 17));
		FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(SingleValue(coolCurrent));

		var warmX = Conversion.ToUShort(BuildBytes(message.Data, 18, 19));
		FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(SingleValue(warmX));

		var warmY = Conversion.ToUShort(BuildBytes(message.Data, 20, 21));
		FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(SingleValue(warmY));

		var tcWarmest = Conversion.ToUShort(BuildBytes(message.Data, 22, 23));
		FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(SingleValue(tcWarmest));

		var warmLm = Conversion.ToUShort(BuildBytes(message.Data, 24, 25));
		FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(SingleValue(warmLm));

		var warmCurrent = Conversion.ToUShort(BuildBytes(message.Data, 26, 27));
		FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(SingleValue(warmCurrent));

		FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(SingleValue(message.Data[FieldCodes.qh(28)]));

		var coolLanralin = Conversion.ToUShort(BuildBytes(message.Data, 29, 30));
		FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(SingleValue(coolLanralin));

		var warmLanralin = Conversion.ToUShort(BuildBytes(message.Data, 37, 38));
		FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(SingleValue(warmLanralin));

		// Duty cycles: one step byte followed by a two byte value
		for (int code = 39; code <= 99; code += 3)
		{
			// The loop visits codes 39, 42, and so on up to 99, which makes 21 passes. For code 39
			// the step byte comes from code 39 and the value from codes 40 and 41; the last pass
			// reads codes 99, 100 and 101. Each pass adds one ValuePair row to DutyCycles.
			var dutyCycle = Conversion.ToUShort(BuildBytes(message.Data, code + 1, code + 2));
			FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(ValuePair(message.Data[FieldCodes.qh(code)], dutyCycle));
		}
	}

	/// <summary>
	/// Turns the secondary-bank response into one TcOffset row, converting with Conversion.ToShort
	/// rather than the ToUShort used for the primary-bank fields.
	/// </summary>
	protected override void ParseTcOffsetMessage(CommLayerInterface.CommunicationMessage message)
	{
		var tcOffset = Conversion.ToShort(BuildBytes(message.Data, 0, 4));
		FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(SingleValue(tcOffset));
	}

	/// <summary>
	/// Copies two bytes of data, chosen by firstCode and secondCode after each goes through
	/// FieldCodes.qh, into a new array for the Conversion helpers. The argument order decides which
	/// byte lands in which slot, so swapping the two codes can change the decoded number.
	/// </summary>
	private static byte[] BuildBytes(byte[] data, int firstCode, int secondCode)
	{
		var bytes = new byte[FieldCodes.qh(3)];
		bytes[FieldCodes.qh(0)] = data[FieldCodes.qh(firstCode)];
		bytes[FieldCodes.qh(4)] = data[FieldCodes.qh(secondCode)];
		return bytes;
	}

	/// <summary>
	/// Wraps one value as a row array; any slot other than the first stays null.
	/// </summary>
	private static object[] SingleValue(object value)
	{
		var values = new object[FieldCodes.qh(4)];
		values[FieldCodes.qh(0)] = value;
		return values;
	}

	/// <summary>
	/// Builds a two-value row, which ParseTunableWhiteMessage fills with the step byte first and
	/// the duty cycle second; any other slots stay null.
	/// </summary>
	private static object[] ValuePair(object first, object second)
	{
		var values = new object[FieldCodes.qh(3)];
		values[FieldCodes.qh(0)] = first;
		values[FieldCodes.qh(4)] = second;
		return values;
	}
}
