/*
 * Reads and writes a node's tunable-white settings through device memory banks, and turns the raw
 * bytes that come back into rows of the FeatureData tables. Each queue method first empties the
 * tables it will fill and then queues a read. That read calls ReadMemoryBank with a callback, and
 * the callback parses message.Data and adds rows. The FlexTune header read can chain a second read
 * from its own callback, so its result may arrive in two steps. Each write unlocks its bank,
 * writes the bytes and locks the bank again, in that order.
 */
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

/// <summary>
/// Builds on FeatureDeviceBase for queueing, memory-bank access and the FeatureData tables, and
/// supplies only the bank numbers, byte offsets and parse callbacks.
/// </summary>
internal class TunableWhiteLoader : FeatureDeviceBase
{
    public TunableWhiteLoader(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Returns the two banks that the batch reads and writes below use; the bank that the FlexTune
    /// reads use is not in this list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>() { (ushort)CommCodeTable.qu(110), (ushort)CommCodeTable.qu(111) };
    }

    #region Queued Reads
    /// <summary>
    /// Starts a full read of the main settings bank: it empties every table that ParseStatusMessage
    /// fills, then queues ReadTcBank.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // The parse callbacks only ever add rows. Without this clearing, a second read would leave
        // old and new values side by side, and DutyCycles would double from 21 to 42 rows.
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
        // The lambda captures node, so ReadTcBank runs against this node only when the queue
        // reaches the action, not now. The action is registered under the Values key with the
        // queued read-only status.
        QueueAction(() => ReadTcBank(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.READ_WRIT_QUEUED_READ_ONLY, node);
    }

    internal override void QueueFlexTuneHeaderRead(NetworkNode node)
    {
        // Cleared so that the header callback's single row, either 0 or the chained status byte,
        // is the only entry.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneHeader(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.READ_WRIT_QUEUED_READ_ONLY, node);
    }

    internal override void QueueFlexTuneStatusRead(NetworkNode node)
    {
        // Like the header read, this clears FlexTuneProperties first, so the status byte is the only row.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneStatus(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.READ_WRIT_QUEUED_READ_ONLY, node);
    }
    #endregion

    #region FlexTune

    protected override void ReadFlexTuneHeader(NetworkNode node)
    {
        // Reads one byte at offset 0 of the FlexTune bank. The callback decides whether a second
        // read is needed.
        ReadMemoryBank((ushort)CommCodeTable.qu(112), 0, 1, __nbc07fdc0d074166add6118ab, node);
    }

    protected override void ReadFlexTuneStatus(NetworkNode node)
    {
        // Reads the same single byte that the header callback fetches when its status matches, but
        // goes straight to AppendFlexTuneProperty without checking first.
        ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), 1, AppendFlexTuneProperty, node);
    }

    #endregion

    #region Batch Read Functions

    protected override void ReadTcBank(NetworkNode node)
    {
        // Reads from the first settings bank, starting at the offset given by
        // CommCodeTable.qu(12), for the byte count given by CommCodeTable.qu(10). The whole block
        // goes to ParseStatusMessage in one message.
        ReadMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(10), ParseStatusMessage, node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        // Reads two bytes from the second settings bank, starting at the same offset the
        // first-bank read uses, and hands them to ParseTcOffset. That callback only adds a row, so
        // TcOffset must be cleared by the caller before a repeat read.
        ReadMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), 2, ParseTcOffset, node);
    }

    #endregion

    #region Batch Write Support

    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
        // The unlock has to come before the write, and the lock after it. Changing this order
        // would leave the bank locked for the write or unlocked after it. The bytes are written
        // from the same start offset that ReadTcBank reads from.
        UnlockMemoryBank((ushort)CommCodeTable.qu(110), node);
        WriteMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CommCodeTable.qu(110), node);
    }

    protected override void WriteBank111Values(byte[] values, NetworkNode node)
    {
        // Same unlock, write and lock order as the first bank. The write starts at the offset that
        // __n8b9794607bbcacfe485db95b reads the signed offset from.
        UnlockMemoryBank((ushort)CommCodeTable.qu(111), node);
        WriteMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CommCodeTable.qu(111), node);
    }
    #endregion

    #region Read Processing

    /// <summary>
    /// This method processes the result of reading the starting register which contains the entire packets content for the Tunable White Source Nodes.
    /// </summary>
    /// <param name="message">The communication message containing the response.</param>
    protected override void ParseStatusMessage(CommunicationMessage message)
    {
        // Each two-byte field is made by passing its two bytes, in message order, to
        // Conversion.ToUShort. Configuration method and light output over TC are single bytes and
        // are stored as they are. If the message is shorter than the highest index used, the array
        // access throws IndexOutOfRangeException partway through, after earlier tables already
        // have their rows.
        UInt16 coolX, coolY, physicalCoolest, coolRatedLm, coolRatedCurrent, warmX, warmY, physicalWarmest, warmRatedLm, warmRatedCurrent, powerOnTc, coolLanralin, warmLanralin, tcCoolest, tcWarmest, systemFailureTc;

        // Configuration Method
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(message.Data[0]);

        // Cool X
        coolX = Conversion.ToUShort(new byte[] { message.Data[1], message.Data[2] });
        // Cool X is the only two-byte field here read at literal indexes, Data[1] and Data[2],
        // right after the one-byte configuration method.
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);

        // Cool Y
        coolY = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(11)], message.Data[CommCodeTable.qu(12)] });
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);

        // Coolest Physical TC
        physicalCoolest = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(13)], message.Data[CommCodeTable.qu(14)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(physicalCoolest);

        // Cool Rated Lm
        coolRatedLm = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(15)], message.Data[CommCodeTable.qu(16)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLm);

        // Cool Rated Current
        coolRatedCurrent = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(17)], message.Data[CommCodeTable.qu(18)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrent);

        // Warm X
        warmX = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(19)], message.Data[CommCodeTable.qu(20)] });
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);

        // Warm Y
        warmY = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(21)], message.Data[CommCodeTable.qu(22)] });
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);

        // Warmest Physical TC
        physicalWarmest = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(23)], message.Data[CommCodeTable.qu(24)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(physicalWarmest);

        // Warm Rated Lm
        warmRatedLm = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(25)], message.Data[CommCodeTable.qu(26)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLm);

        // Warm Rated Current
        warmRatedCurrent = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(27)], message.Data[CommCodeTable.qu(28)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrent);

        // Light Output Over TC
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[CommCodeTable.qu(29)]);

        // Power On TC
        powerOnTc = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(30)], message.Data[CommCodeTable.qu(31)] });
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(powerOnTc);

        // Cool LANRALIN
        coolLanralin = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(38)], message.Data[CommCodeTable.qu(39)] });
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLanralin);

        // Warm LANRALIN
        warmLanralin = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(40)], message.Data[CommCodeTable.qu(41)] });
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLanralin);

        // Duty Cycles
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(42)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(43)], message.Data[CommCodeTable.qu(44)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(45)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(46)], message.Data[CommCodeTable.qu(47)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(48)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(49)], message.Data[CommCodeTable.qu(50)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(51)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(52)], message.Data[CommCodeTable.qu(53)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(54)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(55)], message.Data[CommCodeTable.qu(56)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(57)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(58)], message.Data[CommCodeTable.qu(59)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(60)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(61)], message.Data[CommCodeTable.qu(62)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(63)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(64)], message.Data[CommCodeTable.qu(65)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(66)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(67)], message.Data[CommCodeTable.qu(68)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(69)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(70)], message.Data[CommCodeTable.qu(71)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(72)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(73)], message.Data[CommCodeTable.qu(74)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(75)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(76)], message.Data[CommCodeTable.qu(77)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(78)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(79)], message.Data[CommCodeTable.qu(80)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(81)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(82)], message.Data[CommCodeTable.qu(83)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(84)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(85)], message.Data[CommCodeTable.qu(86)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(87)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(88)], message.Data[CommCodeTable.qu(89)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(90)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(91)], message.Data[CommCodeTable.qu(92)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(93)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(94)], message.Data[CommCodeTable.qu(95)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(96)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(97)], message.Data[CommCodeTable.qu(98)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(99)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(100)], message.Data[CommCodeTable.qu(101)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[CommCodeTable.qu(102)], Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(103)], message.Data[CommCodeTable.qu(104)] }) });

        // Max - Min
        tcCoolest = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(32)], message.Data[CommCodeTable.qu(33)] });
        // These are parsed after the duty cycles, but each value goes into its own table, so the
        // parse order does not affect what is stored.
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(tcCoolest);

        tcWarmest = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(34)], message.Data[CommCodeTable.qu(35)] });
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(tcWarmest);

        // System Failure CCT
        systemFailureTc = Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(36)], message.Data[CommCodeTable.qu(37)] });
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(systemFailureTc);
    }

    protected override void ParseTcOffset(CommunicationMessage message)
    {
        // Uses the signed conversion so that the offset can be negative, unlike every other
        // two-byte field in this class, which is unsigned.
        Int16 offset = Conversion.ToShort(new byte[] { message.Data[0], message.Data[1] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(offset);
    }

    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        // Handles the header byte read by ReadFlexTuneHeader. Only the first byte of the response
        // is looked at.
        Byte systemStatus = message.Data[0];

        // When the header byte equals CommCodeTable.qu(17), the callback makes a follow-up
        // one-byte read of the status at that same offset, using message.Node because there is no
        // node parameter here.
        if (systemStatus == CommCodeTable.qu(17))
            ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), 1, AppendFlexTuneProperty, message.Node);
        else
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0);
    }

    protected override void AppendFlexTuneProperty(CommunicationMessage message)
    {
        // Adds only the first response byte. It is shared by the direct status read and the
        // chained read from the header callback.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[0]);
    }

    #endregion
}
