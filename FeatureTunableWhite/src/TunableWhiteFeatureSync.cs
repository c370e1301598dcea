/*
 * Reads and writes a driver's tunable white settings through memory banks and keeps the decoded
 * values in per-setting FeatureData tables. The queue methods empty the tables they are about to
 * refill, then hand a read to QueueAction. When the driver answers, the callback given to
 * ReadMemoryBank decodes message.Data and appends rows. The FlexTune read takes two steps: it
 * fetches a configuration byte first, and fetches the properties only if that byte matches. Writes
 * place WriteMemoryBank between an unlock and a lock of the same bank. ReadPair, ValueRow and
 * DutyCycleRow are the shared helpers that turn response bytes into table rows.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// The parse methods only ever append to the inherited FeatureData tables, so a table keeps its old
/// rows unless a caller clears it before the next read.
/// </summary>
internal class TunableWhiteFeatureSync : NetworkFeatureBase {
    public TunableWhiteFeatureSync(ICommunicationManager commManager)
        : base(commManager) {

    }

    /// <summary>
    /// Lists the two banks that the Bank110 and Bank111 read and write methods address.
    /// </summary>
    public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
        return new System.Collections.Generic.List<ushort>() { (ushort)CommCodeTable.qu(110), (ushort)CommCodeTable.qu(111) };
    }
    /// <summary>
    /// Queue up read requests for settings and features
    /// </summary>
    internal override void QueueTunableWhiteRead(NetworkLayout.NetworkNode node) {
        // Each table that ParseBank111Response appends to is emptied first. After one response,
        // each value table then holds exactly one row, and DutyCycles holds only the rows from
        // that response.
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        // The lambda captures node, so the read runs against that node whenever QueueAction
        // invokes it. The response reaches ParseBank111Response through the callback named in
        // ReadBank110Config.
        QueueAction(() => ReadBank110Config(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)CommCodeTable.qu(3), node);
    }
    internal override void ResetFlexTuneProperties(NetworkLayout.NetworkNode node) {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // The queued read fetches only the configuration byte. ParseFlexTuneConfig then decides
        // whether a second read for the properties follows.
        QueueAction(() => ReadBank112Config(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CommCodeTable.qu(3), node);
    }
    internal override void QueueFlexTuneRead(NetworkLayout.NetworkNode node) {
        // Like ResetFlexTuneProperties, this clears the table first, so each call leaves one row.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // This skips the configuration check that ResetFlexTuneProperties goes through and reads
        // the properties directly, with AddFlexTuneRow storing the result.
        QueueAction(() => ReadBank112FlexProperties(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CommCodeTable.qu(3), node);
    }

    /// <summary>
    /// Reads the flexible tuning configuration from the driver
    /// </summary>
    /// <param name="node">The node that should recieve the message and set the value</param>
    protected override void ReadBank112Config(NetworkLayout.NetworkNode node) {
        // The response goes to ParseFlexTuneConfig, which inspects only the byte at index
        // CommCodeTable.qu(0) of message.Data.
        ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(0), (byte)CommCodeTable.qu(4), ParseFlexTuneConfig, node);
    }

    /// <summary>
    /// Reads the flexible tuning properties from the driver
    /// </summary>
    /// <param name="node">The node that should recieve the message and set the value</param>
    protected override void ReadBank112FlexProperties(NetworkLayout.NetworkNode node) {
        // This uses the same CommCodeTable.qu(17) value that ParseFlexTuneConfig compares its byte
        // against. AddFlexTuneRow keeps only the first byte of the reply.
        ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), (byte)CommCodeTable.qu(4), AddFlexTuneRow, node);
    }

    /// <summary>
    /// Reads the tunable white settings from the driver
    /// </summary>
    /// <param name="node">The node that should recieve the message and set the value</param>
    protected override void ReadBank110Config(NetworkLayout.NetworkNode node) {
        // Responses go to ParseBank111Response, which indexes message.Data up to
        // CommCodeTable.qu(104). A shorter reply fails on an out-of-range index partway through,
        // after some tables have already received their rows.
        ReadMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(10), ParseBank111Response, node);
    }

    /// <summary>
    /// Performs the Read of Offset that we do to the driver
    /// </summary>
    /// <param name="node">The node that should recieve the message and set the value</param>
    protected override void ReadBank111Offset(NetworkLayout.NetworkNode node) {
        // ParseTcOffset uses only two bytes of this reply and reads them as a signed value.
        ReadMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(3), ParseTcOffset, node);
    }

    /// <summary>
    /// Writes the configuration values to the driver, unlocking the memory bank before and locking it after
    /// </summary>
    /// <param name="values">The array of values to write out</param>
    /// <param name="node">The node that should recieve the message and set the value</param>
    protected override void WriteBank110Config(byte[] values, NetworkLayout.NetworkNode node) {
        // Keep these three calls in this order, so that the write happens while the bank is
        // unlocked and the bank is relocked afterwards. There is no try/finally, so if
        // WriteMemoryBank throws, LockMemoryBank is never called.
        UnlockMemoryBank((ushort)CommCodeTable.qu(110), node);
        WriteMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CommCodeTable.qu(110), node);
    }

    /// <summary>
    /// Writes the offset to the driver, unlocking the memory bank before and locking it after
    /// </summary>
    /// <param name="values">The array of values to write out</param>
    /// <param name="node">The node that should recieve the message and set the value</param>
    protected override void WriteBank111Config(byte[] values, NetworkLayout.NetworkNode node) {

        // This is the same unlock, write, lock sequence as WriteBank110Config, aimed at the offset
        // bank. The values start at the same CommCodeTable.qu(12) position that ReadBank111Offset
        // reads from.
        UnlockMemoryBank((ushort)CommCodeTable.qu(111), node);
        WriteMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CommCodeTable.qu(111), node);
    }

    /// <summary>
    /// Stores the tunable white settings read from the driver in the feature data
    /// </summary>
    /// <param name="message">The message</param>
    protected override void ParseBank111Response(CommunicationMessage message) {
        // The configuration choice is a single raw byte, stored without conversion.
        byte configChoice = message.Data[CommCodeTable.qu(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(ValueRow(configChoice));

        // The bytes are passed as CommCodeTable.qu(4) then CommCodeTable.qu(3). The byte at qu(4)
        // therefore fills the first slot of the pair handed to Conversion.ToUShort.
        ushort coolX = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(4), CommCodeTable.qu(3)));
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(ValueRow(coolX));

        ushort coolY = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(11), CommCodeTable.qu(12)));
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(ValueRow(coolY));

        ushort tcPhysicalCoolest = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(13), CommCodeTable.qu(14)));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(ValueRow(tcPhysicalCoolest));

        ushort coolRatedLm = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(15), CommCodeTable.qu(16)));
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(ValueRow(coolRatedLm));

        ushort coolRatedCurrent = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(17), CommCodeTable.qu(18)));
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(ValueRow(coolRatedCurrent));

        ushort warmX = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(19), CommCodeTable.qu(20)));
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(ValueRow(warmX));

        ushort warmY = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(21), CommCodeTable.qu(22)));
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(ValueRow(warmY));

        ushort tcPhysicalWarmest = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(23), CommCodeTable.qu(24)));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(ValueRow(tcPhysicalWarmest));

        ushort warmRatedLm = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(25), CommCodeTable.qu(26)));
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(ValueRow(warmRatedLm));

        ushort warmRatedCurrent = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(27), CommCodeTable.qu(28)));
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(ValueRow(warmRatedCurrent));

        // LightOutputOverTc is stored as one raw byte, unlike the neighbouring settings, which are
        // each built from a pair.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(ValueRow(message.Data[CommCodeTable.qu(29)]));

        ushort powerOnTc = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(30), CommCodeTable.qu(31)));
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(ValueRow(powerOnTc));

        // Indexes CommCodeTable.qu(32) through qu(37) are skipped here and read at the end, after
        // the duty cycles. Each value goes to its own table, so the order in which tables are
        // filled does not affect their contents.
        ushort coolLanralin = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(38), CommCodeTable.qu(39)));
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(ValueRow(coolLanralin));

        ushort warmLanralin = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(40), CommCodeTable.qu(41)));
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(ValueRow(warmLanralin));

        // Twenty-one duty-cycle rows are appended in ascending index order. Each row takes a level
        // byte followed by a two-byte value, so a row's position in DutyCycles matches its
        // position in the response.
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(42), CommCodeTable.qu(43), CommCodeTable.qu(44)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(45), CommCodeTable.qu(46), CommCodeTable.qu(47)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(48), CommCodeTable.qu(49), CommCodeTable.qu(50)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(51), CommCodeTable.qu(52), CommCodeTable.qu(53)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(54), CommCodeTable.qu(55), CommCodeTable.qu(56)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(57), CommCodeTable.qu(58), CommCodeTable.qu(59)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(60), CommCodeTable.qu(61), CommCodeTable.qu(62)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(63), CommCodeTable.qu(64), CommCodeTable.qu(65)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(66), CommCodeTable.qu(67), CommCodeTable.qu(68)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(69), CommCodeTable.qu(70), CommCodeTable.qu(71)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(72), CommCodeTable.qu(73), CommCodeTable.qu(74)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(75), CommCodeTable.qu(76), CommCodeTable.qu(77)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(78), CommCodeTable.qu(79), CommCodeTable.qu(80)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(81), CommCodeTable.qu(82), CommCodeTable.qu(83)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(84), CommCodeTable.qu(85), CommCodeTable.qu(86)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(87), CommCodeTable.qu(88), CommCodeTable.qu(89)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(90), CommCodeTable.qu(91), CommCodeTable.qu(92)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(93), CommCodeTable.qu(94), CommCodeTable.qu(95)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(96), CommCodeTable.qu(97), CommCodeTable.qu(98)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(99), CommCodeTable.qu(100), CommCodeTable.qu(101)));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(DutyCycleRow(message, CommCodeTable.qu(102), CommCodeTable.qu(103), CommCodeTable.qu(104)));

        // These three pairs lie between the power-on and LANRALIN pairs in message.Data, although
        // they are read last.
        ushort tcCoolest = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(32), CommCodeTable.qu(33)));
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(ValueRow(tcCoolest));

        ushort tcWarmest = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(34), CommCodeTable.qu(35)));
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(ValueRow(tcWarmest));

        ushort systemFailureTc = Conversion.ToUShort(ReadPair(message, CommCodeTable.qu(36), CommCodeTable.qu(37)));
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(ValueRow(systemFailureTc));
    }

    protected override void ParseTcOffset(CommunicationMessage message) {
        // This is converted as a short rather than a ushort, so unlike the other pairs in this
        // class the stored offset can be negative.
        short tcOffset = Conversion.ToShort(ReadPair(message, CommCodeTable.qu(0), CommCodeTable.qu(4)));
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(ValueRow(tcOffset));

    }

    /// <summary>
    /// Reads the flexible tuning properties when the configuration asks for them, otherwise stores a default value
    /// </summary>
    /// <param name="message"></param>
    protected override void ParseFlexTuneConfig(CommunicationMessage message) {
        // Only this first byte of the reply decides which path follows.
        byte index = message.Data[CommCodeTable.qu(0)];

        // On a match, ReadBank112FlexProperties is issued straight away rather than through
        // QueueAction, and its reply adds the row through AddFlexTuneRow. Any other byte adds a
        // row holding CommCodeTable.qu(0) instead. Either way, FlexTuneProperties ends up with one
        // row per configuration read.
        if (index == CommCodeTable.qu(17)) {
            ReadBank112FlexProperties(message.Node);
        } else
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(ValueRow(CommCodeTable.qu(0)));
    }

    /// <summary>
    /// Stores the flexible tuning property read from the driver
    /// </summary>
    /// <param name="message"></param>
    protected override void AddFlexTuneRow(CommunicationMessage message) {
        // Only the byte at index CommCodeTable.qu(0) is kept; any further bytes in the reply are
        // ignored.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(ValueRow(message.Data[CommCodeTable.qu(0)]));
    }

    /// <summary>
    /// Copies two bytes of message.Data into a new array in argument order, putting first at slot
    /// qu(0) and second at slot qu(4). Conversion.ToUShort or ToShort decides how the two bytes
    /// combine, and both indexes must lie inside message.Data.
    /// </summary>
    private static byte[] ReadPair(CommunicationMessage message, int first, int second) {
        byte[] bytes = new byte[CommCodeTable.qu(3)];
        bytes[CommCodeTable.qu(0)] = message.Data[first];
        bytes[CommCodeTable.qu(4)] = message.Data[second];
        return bytes;
    }

    /// <summary>
    /// Only the cell at CommCodeTable.qu(0) is set, and any other cells stay null. Every
    /// single-value table therefore reads its value from that same index.
    /// </summary>
    private static object[] ValueRow(object value) {
        object[] row = new object[CommCodeTable.qu(4)];
        row[CommCodeTable.qu(0)] = value;
        return row;
    }

    /// <summary>
    /// The level byte goes into the first cell unchanged, and the converted pair goes into the
    /// second, so each duty-cycle row holds both parts of one step.
    /// </summary>
    private static object[] DutyCycleRow(CommunicationMessage message, int levelIndex, int first, int second) {
        object[] row = new object[CommCodeTable.qu(3)];
        row[CommCodeTable.qu(0)] = message.Data[levelIndex];
        row[CommCodeTable.qu(4)] = Conversion.ToUShort(ReadPair(message, first, second));
        return row;
    }
}
