/*
 * Reads and writes tunable-white settings in device memory banks, and turns each response into
 * rows of the base class's FeatureData tables. A Queue method first clears the tables it will
 * fill. It then hands a read to QueueAction. When that read runs, ReadMemoryBank sends the
 * response to a parser callback, which appends one row per decoded value. Writes place
 * WriteMemoryBank between an unlock and a lock of the same bank. ParseBank112Config either starts
 * a second read of bank qu(112) or adds a fallback row, depending on the first byte it receives.
 */
using CommLayerInterface;

using NetworkLayout;

using System.Collections.Generic;
using System.Data;

using Utility;

partial class TunableWhiteHandler : TunableWhiteFeatureSync
{
	public TunableWhiteHandler(CommLayer.ICommunicationManager commManager)
		: base(commManager)
	{
	}

	/// <summary>
	/// Returns a new list on each call, holding the bank numbers CommCodeTable.qu yields for 110
	/// and 111, so a caller can change it without side effects.
	/// </summary>
	public override List<ushort> UsedMemoryBanks()
	{
		return new List<ushort> { (ushort)CommCodeTable.qu(110), (ushort)CommCodeTable.qu(111) };
	}

	/// <summary>
	/// Clears every table that ParseBank111Response appends to, so one read leaves a single set of
	/// rows instead of adding to the last one. The tables stay empty until the queued read runs and
	/// its response is parsed.
	/// </summary>
	internal override void QueueTunableWhiteRead(NetworkNode node)
	{
		base.FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
		base.FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
		base.FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
		base.FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
		base.FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
		base.FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
		base.FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
		base.FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
		base.FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
		base.FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
		base.FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
		base.FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
		base.FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
		base.FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
		base.FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
		base.FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
		base.FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
		base.FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
		base.FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();

		// The lambda captures node, so the read targets that node when the queue runs it. The
		// action is tagged with the Values feature and READ status.
		QueueAction(() => ReadBank110Config(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.READ, node);
	}

	/// <summary>
	/// After clearing, queues ReadBank112Config, which reads a configuration byte first and decides
	/// from it whether the flex properties are read at all.
	/// </summary>
	internal override void ResetFlexTuneProperties(NetworkNode node)
	{
		base.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

		QueueAction(() => ReadBank112Config(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.READ, node);
	}

	internal override void QueueFlexTuneRead(NetworkNode node)
	{
		// Cleared first, like ResetFlexTuneProperties, so each call leaves one row.
		base.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
		// Unlike ResetFlexTuneProperties, this skips the configuration check and reads the
		// properties directly into AddFlexTuneRow.
		QueueAction(() => ReadBank112FlexProperties(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.READ, node);
	}

	protected override void ReadBank112Config(NetworkNode node)
	{
		ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(0), (byte)CommCodeTable.qu(4), ParseBank112Config, node);
	}

	protected override void ReadBank112FlexProperties(NetworkNode node)
	{
		ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), (byte)CommCodeTable.qu(4), AddFlexTuneRow, node);
	}

	protected override void ReadBank110Config(NetworkNode node)
	{
		// ParseBank111Response indexes message.Data up to position qu(102), so the response must
		// carry data at every index that parser reads.
		ReadMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(103), ParseBank111Response, node);
	}

	protected override void ReadBank111TcOffset(NetworkNode node)
	{
		ReadMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(3), ParseTcOffset, node);
	}

	protected override void WriteBank110Config(byte[] values, NetworkNode node)
	{
		// The write is issued only between unlocking and relocking the same bank, and the bank is
		// locked again straight after.
		UnlockMemoryBank((ushort)CommCodeTable.qu(110), node);
		WriteMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), values, node);
		LockMemoryBank((ushort)CommCodeTable.qu(110), node);
	}

	protected override void WriteBank111Config(byte[] values, NetworkNode node)
	{
		// Same unlock, write, lock pattern for bank qu(111), starting at offset qu(12), the same
		// offset ReadBank111TcOffset reads from.
		UnlockMemoryBank((ushort)CommCodeTable.qu(111), node);
		WriteMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), values, node);
		LockMemoryBank((ushort)CommCodeTable.qu(111), node);
	}

	/// <summary>
	/// Each field comes from fixed positions in message.Data and goes into its own table as one
	/// row. Single-byte fields are stored as bytes, and two-byte fields are combined by ReadUShort.
	/// The 21 AddDutyCycle calls at the end each add one row to DutyCycles.
	/// </summary>
	protected override void ParseBank111Response(CommunicationMessage message)
	{
		byte configurationMethod = message.Data[CommCodeTable.qu(0)];
		AddValue(base.FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows, configurationMethod);

		// The order of the two indices sets which byte lands in which slot of the buffer given to
		// Conversion.ToUShort, so swapping them changes the value.
		ushort coolX = ReadUShort(message, CommCodeTable.qu(4), CommCodeTable.qu(3));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.CoolX].Rows, coolX);

		ushort coolY = ReadUShort(message, CommCodeTable.qu(11), CommCodeTable.qu(12));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.CoolY].Rows, coolY);

		ushort tcPhysicalCoolest = ReadUShort(message, CommCodeTable.qu(13), CommCodeTable.qu(14));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows, tcPhysicalCoolest);

		ushort coolRatedLm = ReadUShort(message, CommCodeTable.qu(15), CommCodeTable.qu(16));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows, coolRatedLm);

		ushort coolRatedCurrent = ReadUShort(message, CommCodeTable.qu(17), CommCodeTable.qu(18));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows, coolRatedCurrent);

		ushort warmX = ReadUShort(message, CommCodeTable.qu(19), CommCodeTable.qu(20));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.WarmX].Rows, warmX);

		ushort warmY = ReadUShort(message, CommCodeTable.qu(21), CommCodeTable.qu(22));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.WarmY].Rows, warmY);

		ushort tcPhysicalWarmest = ReadUShort(message, CommCodeTable.qu(23), CommCodeTable.qu(24));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows, tcPhysicalWarmest);

		ushort warmRatedLm = ReadUShort(message, CommCodeTable.qu(25), CommCodeTable.qu(26));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows, warmRatedLm);

		ushort warmRatedCurrent = ReadUShort(message, CommCodeTable.qu(27), CommCodeTable.qu(28));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows, warmRatedCurrent);

		// Stored as the raw byte, not widened to ushort like its neighbours.
		AddValue(base.FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows, message.Data[CommCodeTable.qu(29)]);

		ushort coolLANRALIN = ReadUShort(message, CommCodeTable.qu(30), CommCodeTable.qu(31));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows, coolLANRALIN);

		ushort warmLANRALIN = ReadUShort(message, CommCodeTable.qu(38), CommCodeTable.qu(39));
		AddValue(base.FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows, warmLANRALIN);

		// Each call reads three positions: an index byte, then two bytes combined into a ushort,
		// giving a two-column row.
		AddDutyCycle(message, CommCodeTable.qu(40), CommCodeTable.qu(41), CommCodeTable.qu(42));
		AddDutyCycle(message, CommCodeTable.qu(43), CommCodeTable.qu(44), CommCodeTable.qu(45));
		AddDutyCycle(message, CommCodeTable.qu(46), CommCodeTable.qu(47), CommCodeTable.qu(48));
		AddDutyCycle(message, CommCodeTable.qu(49), CommCodeTable.qu(50), CommCodeTable.qu(51));
		AddDutyCycle(message, CommCodeTable.qu(52), CommCodeTable.qu(53), CommCodeTable.qu(54));
		AddDutyCycle(message, CommCodeTable.qu(55), CommCodeTable.qu(56), CommCodeTable.qu(57));
		AddDutyCycle(message, CommCodeTable.qu(58), CommCodeTable.qu(59), CommCodeTable.qu(60));
		AddDutyCycle(message, CommCodeTable.qu(61), CommCodeTable.qu(62), CommCodeTable.qu(63));
		AddDutyCycle(message, CommCodeTable.qu(64), CommCodeTable.qu(65), CommCodeTable.qu(66));
		AddDutyCycle(message, CommCodeTable.qu(67), CommCodeTable.qu(68), CommCodeTable.qu(69));
		AddDutyCycle(message, CommCodeTable.qu(70), CommCodeTable.qu(71), CommCodeTable.qu(72));
		AddDutyCycle(message, CommCodeTable.qu(73), CommCodeTable.qu(74), CommCodeTable.qu(75));
		AddDutyCycle(message, CommCodeTable.qu(76), CommCodeTable.qu(77), CommCodeTable.qu(78));
		AddDutyCycle(message, CommCodeTable.qu(79), CommCodeTable.qu(80), CommCodeTable.qu(81));
		AddDutyCycle(message, CommCodeTable.qu(82), CommCodeTable.qu(83), CommCodeTable.qu(84));
		AddDutyCycle(message, CommCodeTable.qu(85), CommCodeTable.qu(86), CommCodeTable.qu(87));
		AddDutyCycle(message, CommCodeTable.qu(88), CommCodeTable.qu(89), CommCodeTable.qu(90));
		AddDutyCycle(message, CommCodeTable.qu(91), CommCodeTable.qu(92), CommCodeTable.qu(93));
		AddDutyCycle(message, CommCodeTable.qu(94), CommCodeTable.qu(95), CommCodeTable.qu(96));
		AddDutyCycle(message, CommCodeTable.qu(97), CommCodeTable.qu(98), CommCodeTable.qu(99));
		AddDutyCycle(message, CommCodeTable.qu(100), CommCodeTable.qu(101), CommCodeTable.qu(102));
	}

	protected override void ParseTcOffset(CommunicationMessage message)
	{
		// Built like ReadUShort, but converted with Conversion.ToShort, so the stored offset is a
		// signed short and can be below zero.
		byte[] array = new byte[CommCodeTable.qu(3)];
		array[CommCodeTable.qu(0)] = message.Data[CommCodeTable.qu(0)];
		array[CommCodeTable.qu(4)] = message.Data[CommCodeTable.qu(4)];
		short tcOffset = Conversion.ToShort(array);
		AddValue(base.FeatureData[FeatureSet.TunableWhite.TcOffset].Rows, tcOffset);
	}

	/// <summary>
	/// The first byte picks the path. If it equals qu(17), a second read of bank qu(112) is sent
	/// straight to ReadMemoryBank, not through QueueAction, for the node in message.Node, and
	/// AddFlexTuneRow adds the row. Otherwise qu(0) is stored as the single row, so the table still
	/// gets exactly one entry.
	/// </summary>
	protected override void ParseBank112Config(CommunicationMessage message)
	{
		byte configuration = message.Data[CommCodeTable.qu(0)];

		if (configuration == CommCodeTable.qu(17))
		{
			ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), (byte)CommCodeTable.qu(4), AddFlexTuneRow, message.Node);
		}
		else
		{
			AddValue(base.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows, CommCodeTable.qu(0));
		}
	}

	protected override void AddFlexTuneRow(CommunicationMessage message)
	{
		// Only the first data byte is kept, one row per response.
		AddValue(base.FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows, message.Data[CommCodeTable.qu(0)]);
	}

	/// <summary>
	/// Copies the byte at firstIndex into slot qu(0) and the byte at secondIndex into slot qu(4) of
	/// a buffer sized qu(3). How those bytes form the number is left to Conversion.ToUShort.
	/// </summary>
	static ushort ReadUShort(CommunicationMessage message, int firstIndex, int secondIndex)
	{
		byte[] array = new byte[CommCodeTable.qu(3)];
		array[CommCodeTable.qu(0)] = message.Data[firstIndex];
		array[CommCodeTable.qu(4)] = message.Data[secondIndex];
		return Conversion.ToUShort(array);
	}

	/// <summary>
	/// DataRowCollection.Add builds a new row from the array, filling only slot qu(0). It throws if
	/// the array is longer than the table's column count, or if the value can't be converted to the
	/// column's type.
	/// </summary>
	static void AddValue(DataRowCollection rows, object value)
	{
		object[] row = new object[CommCodeTable.qu(4)];
		row[CommCodeTable.qu(0)] = value;
		rows.Add(row);
	}

	/// <summary>
	/// Instance method, since it writes to base.FeatureData. It places the index byte in slot qu(0)
	/// and the combined ushort in slot qu(4) of a row sized qu(3).
	/// </summary>
	void AddDutyCycle(CommunicationMessage message, int indexOffset, int firstIndex, int secondIndex)
	{
		object[] row = new object[CommCodeTable.qu(3)];
		row[CommCodeTable.qu(0)] = message.Data[indexOffset];
		row[CommCodeTable.qu(4)] = ReadUShort(message, firstIndex, secondIndex);
		base.FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(row);
	}
}
