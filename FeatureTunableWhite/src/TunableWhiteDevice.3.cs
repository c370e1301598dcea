/*
 * Reads and writes a node's tunable-white and flex-tune settings through numbered memory banks,
 * and parses the replies into the per-feature tables of FeatureData. The reset and refresh methods
 * first clear the tables that a parse callback appends to, then hand QueueAction a delegate that
 * starts the read. The read methods pass ReadMemoryBank a bank, two byte arguments and a parse
 * callback. The callbacks pull single bytes or byte pairs out of message.Data and add them as
 * rows. Writes go through an unlock, write and lock sequence on one bank.
 */
using System.Collections.Generic;
using System.Data;
using CommLayerInterface;
using Utility;
using NetworkLayout;

internal class TunableWhiteDevice : TunableWhiteFeatureHandler
{
	public TunableWhiteDevice(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
	}

	/// <summary>
	/// Returns the same two bank numbers that ReadTunableWhiteBank and __n8b9794607bbcacfe485db95b
	/// read from. The bank read for flex-tune data is not in this list.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort>() { (ushort)CodeTable.qu(110), (ushort)CodeTable.qu(111) };
	}

	/// <summary>
	/// Clears every table that ParseWhiteFeatureMessage fills, before its read is queued. The parse
	/// only appends rows, so without this step a new read would stack its rows on top of the old
	/// ones.
	/// </summary>
	internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
	{
		FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
		FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
		FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
		FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
		FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
		FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
		FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
		FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();

		FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
		FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
		FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
		FeatureData[FeatureSet.TunableWhite.CoolX].Clear();

		// The read is wrapped in a delegate, so ReadTunableWhiteBank runs whenever QueueAction
		// invokes it, not here. The Values key, the status and the node go to QueueAction with it.
		QueueAction(delegate { ReadTunableWhiteBank(node); }, FeatureSet.TunableWhite.Values, (ReadWriteStatus)CodeTable.qu(3), node);
	}

	/// <summary>
	/// Unlike RefreshFlexTuneProperties, this goes through ReadFlexTuneStatus. That path may end in
	/// a second read, or in a fallback row without one.
	/// </summary>
	internal override void ResetFlexTuneProperties(NetworkNode node)
	{
		FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
		QueueAction(delegate { ReadFlexTuneStatus(node); }, FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CodeTable.qu(3), node);
	}

	/// <summary>
	/// Like the reset, this clears the table first, so each refresh leaves one row.
	/// </summary>
	internal override void RefreshFlexTuneProperties(NetworkNode node)
	{
		FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
		QueueAction(delegate { ReadFlexTuneValues(node); }, FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CodeTable.qu(3), node);
	}

	protected override void ReadFlexTuneStatus(NetworkNode node)
	{
		// Same bank and length as ReadFlexTuneValues, but at a different offset. The reply goes to
		// __nbc07fdc0d074166add6118ab, which decides whether to read the value.
		ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(0), (byte)CodeTable.qu(4), __nbc07fdc0d074166add6118ab, node);
	}

	protected override void ReadFlexTuneValues(NetworkNode node)
	{
		ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), (byte)CodeTable.qu(4), ParseFlexTuneValue, node);
	}

	protected override void ReadTunableWhiteBank(NetworkNode node)
	{
		ReadMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), (byte)CodeTable.qu(103), ParseWhiteFeatureMessage, node);
	}

	protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
	{
		// The reply is parsed by ParseTcOffset, which uses only two bytes of message.Data.
		ReadMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), (byte)CodeTable.qu(3), ParseTcOffset, node);
	}

	/// <summary>
	/// All three calls must name the same bank. If the bank number changes, change it in all three,
	/// or the write lands on a bank that was not unlocked.
	/// </summary>
	protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
	{
		UnlockMemoryBank((ushort)CodeTable.qu(110), node);
		WriteMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), values, node);
		LockMemoryBank((ushort)CodeTable.qu(110), node);
	}

	protected override void WriteTcOffsetBank(byte[] values, NetworkNode node)
	{
		UnlockMemoryBank((ushort)CodeTable.qu(111), node);
		WriteMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), values, node);
		LockMemoryBank((ushort)CodeTable.qu(111), node);
	}

	protected override void ParseWhiteFeatureMessage(CommunicationMessage message)
	{
		// The configuration method and the light-output byte are stored as single bytes. Every
		// other field is a byte pair combined by ReadUShort, with the pair's positions given as
		// its two index arguments.
		byte configurationMethod = message.Data[CodeTable.qu(0)];
		AddValue(FeatureData[FeatureSet.TunableWhite.ConfigurationMethod], configurationMethod);
		AddValue(FeatureData[FeatureSet.TunableWhite.CoolX], ReadUShort(message, CodeTable.qu(4), CodeTable.qu(3)));
		AddValue(FeatureData[FeatureSet.TunableWhite.CoolY], ReadUShort(message, CodeTable.qu(11), CodeTable.qu(12)));
		AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest], ReadUShort(message, CodeTable.qu(13), CodeTable.qu(14)));
		AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedLm], ReadUShort(message, CodeTable.qu(15), CodeTable.qu(16)));
		AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent], ReadUShort(message, CodeTable.qu(17), CodeTable.qu(18)));
		AddValue(FeatureData[FeatureSet.TunableWhite.WarmX], ReadUShort(message, CodeTable.qu(19), CodeTable.qu(20)));
		AddValue(FeatureData[FeatureSet.TunableWhite.WarmY], ReadUShort(message, CodeTable.qu(21), CodeTable.qu(22)));
		AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest], ReadUShort(message, CodeTable.qu(23), CodeTable.qu(24)));
		AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedLm], ReadUShort(message, CodeTable.qu(25), CodeTable.qu(26)));
		AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent], ReadUShort(message, CodeTable.qu(27), CodeTable.qu(28)));
		AddValue(FeatureData[FeatureSet.TunableWhite.LightOutputOverTc], message.Data[CodeTable.qu(29)]);
		AddValue(FeatureData[FeatureSet.TunableWhite.CoolLANRALIN], ReadUShort(message, CodeTable.qu(30), CodeTable.qu(31)));
		AddValue(FeatureData[FeatureSet.TunableWhite.WarmLANRALIN], ReadUShort(message, CodeTable.qu(38), CodeTable.qu(39)));

		// The twenty-one duty-cycle entries each take three consecutive positions: a step byte and
		// then a byte pair. They are appended to DutyCycles in this order, so row order follows
		// position in the message.
		AddDutyCycle(message, CodeTable.qu(40), CodeTable.qu(41), CodeTable.qu(42));
		AddDutyCycle(message, CodeTable.qu(43), CodeTable.qu(44), CodeTable.qu(45));
		AddDutyCycle(message, CodeTable.qu(46), CodeTable.qu(47), CodeTable.qu(48));
		AddDutyCycle(message, CodeTable.qu(49), CodeTable.qu(50), CodeTable.qu(51));
		AddDutyCycle(message, CodeTable.qu(52), CodeTable.qu(53), CodeTable.qu(54));
		AddDutyCycle(message, CodeTable.qu(55), CodeTable.qu(56), CodeTable.qu(57));
		AddDutyCycle(message, CodeTable.qu(58), CodeTable.qu(59), CodeTable.qu(60));
		AddDutyCycle(message, CodeTable.qu(61), CodeTable.qu(62), CodeTable.qu(63));
		AddDutyCycle(message, CodeTable.qu(64), CodeTable.qu(65), CodeTable.qu(66));
		AddDutyCycle(message, CodeTable.qu(67), CodeTable.qu(68), CodeTable.qu(69));
		AddDutyCycle(message, CodeTable.qu(70), CodeTable.qu(71), CodeTable.qu(72));
		AddDutyCycle(message, CodeTable.qu(73), CodeTable.qu(74), CodeTable.qu(75));
		AddDutyCycle(message, CodeTable.qu(76), CodeTable.qu(77), CodeTable.qu(78));
		AddDutyCycle(message, CodeTable.qu(79), CodeTable.qu(80), CodeTable.qu(81));
		AddDutyCycle(message, CodeTable.qu(82), CodeTable.qu(83), CodeTable.qu(84));
		AddDutyCycle(message, CodeTable.qu(85), CodeTable.qu(86), CodeTable.qu(87));
		AddDutyCycle(message, CodeTable.qu(88), CodeTable.qu(89), CodeTable.qu(90));
		AddDutyCycle(message, CodeTable.qu(91), CodeTable.qu(92), CodeTable.qu(93));
		AddDutyCycle(message, CodeTable.qu(94), CodeTable.qu(95), CodeTable.qu(96));
		AddDutyCycle(message, CodeTable.qu(97), CodeTable.qu(98), CodeTable.qu(99));
		AddDutyCycle(message, CodeTable.qu(100), CodeTable.qu(101), CodeTable.qu(102));
	}

	protected override void ParseTcOffset(CommunicationMessage message)
	{
		// Packed in the same way as ReadUShort, but Conversion.ToShort yields a signed short, so
		// the stored offset can be negative.
		byte[] shiftData = new byte[CodeTable.qu(3)];
		shiftData[CodeTable.qu(0)] = message.Data[CodeTable.qu(0)];
		shiftData[CodeTable.qu(4)] = message.Data[CodeTable.qu(4)];
		short tcOffset = Conversion.ToShort(shiftData);
		AddValue(FeatureData[FeatureSet.TunableWhite.TcOffset], tcOffset);
	}

	protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
	{
		// Only the first data byte decides the path. On a match, this issues the same read as
		// ReadFlexTuneValues against message.Node, and ParseFlexTuneValue adds the row. Otherwise
		// a constant is added directly, so FlexTuneProperties gets one row on either path.
		byte flexTuneState = message.Data[CodeTable.qu(0)];
		if (flexTuneState == CodeTable.qu(17))
		{
			ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), (byte)CodeTable.qu(4), ParseFlexTuneValue, message.Node);
		}
		else
		{
			AddValue(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties], CodeTable.qu(0));
		}
	}

	protected override void ParseFlexTuneValue(CommunicationMessage message)
	{
		// Only the first data byte is stored, as a single-column row.
		AddValue(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties], message.Data[CodeTable.qu(0)]);
	}

	/// <summary>
	/// Copies the two chosen message bytes into two fixed slots of a fresh buffer and leaves any
	/// other slots zero. Conversion.ToUShort then decides the byte order. Swapping firstIndex and
	/// secondIndex therefore changes the result.
	/// </summary>
	private static ushort ReadUShort(CommunicationMessage message, int firstIndex, int secondIndex)
	{
		byte[] shiftData = new byte[CodeTable.qu(3)];
		shiftData[CodeTable.qu(0)] = message.Data[firstIndex];
		shiftData[CodeTable.qu(4)] = message.Data[secondIndex];
		return Conversion.ToUShort(shiftData);
	}

	private static void AddValue(DataTable table, object value)
	{
		// Only the first slot of the row is set, and the rest stay null. Callers pass one value
		// per row.
		object[] row = new object[CodeTable.qu(4)];
		row[CodeTable.qu(0)] = value;
		table.Rows.Add(row);
	}

	/// <summary>
	/// Builds a two-value row. The first slot holds the raw step byte, and the second holds the
	/// unsigned value from the byte pair. The row is added straight to the DutyCycles table, which
	/// __n5af0acca57065538ce20fc86 clears before each read.
	/// </summary>
	private void AddDutyCycle(CommunicationMessage message, int stepIndex, int firstIndex, int secondIndex)
	{
		object[] row = new object[CodeTable.qu(3)];
		row[CodeTable.qu(0)] = message.Data[stepIndex];
		row[CodeTable.qu(4)] = ReadUShort(message, firstIndex, secondIndex);
		FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(row);
	}
}
