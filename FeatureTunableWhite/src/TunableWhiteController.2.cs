using System.Collections.Generic;
using Utility;

internal partial class TunableWhiteController : TunableWhiteFeatures
{
    /// <summary>
    /// Adds no state of its own. The communication manager goes to the base TunableWhiteFeatures,
    /// and every method below uses that base class's queue and memory-bank helpers.
    /// </summary>
    public TunableWhiteController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists banks qu(110) and qu(111), which are also the two banks written below. Bank qu(112),
    /// which the FlexTune paths read, is left out of the list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        // A new list is built on each call, so a caller that changes it does not affect later
        // calls.
        return new List<ushort>() { (ushort)ProtocolCodes.qu(110), (ushort)ProtocolCodes.qu(111) };
    }

    /// <summary>
    /// Clears every table that ParseFeatureMessage fills, then hands over the single bank qu(110)
    /// read whose reply refills them. The clearing matters because the parser only appends rows.
    /// Without it, a second refresh would leave old and new rows side by side, and DutyCycles would
    /// gain another twenty rows each time. TcOffset is not cleared here, since ParseTcOffset fills
    /// it from bank qu(111).
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        // The read is passed to QueueAction as a lambda, tagged with the Values feature and status
        // qu(3), rather than called directly. The cleared tables stay empty until its reply has
        // gone through ParseFeatureMessage.
        QueueAction(() => ReadBank110Values(node), FeatureSet.TunableWhite.Values, (CommLayerInterface.ReadWriteStatus)ProtocolCodes.qu(3), node);
    }

    /// <summary>
    /// Starts a two-step FlexTune read. First the header of bank qu(112) is read, and its parser
    /// decides whether the FlexTune byte itself is then fetched.
    /// </summary>
    internal override void RefreshFlexTune(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // ReadBank112Header routes its reply to __nbc07fdc0d074166add6118ab. That parser either
        // issues the second read or records a default row.
        QueueAction(() => ReadBank112Header(node), FeatureSet.TunableWhite.FlexTuneProperties, (CommLayerInterface.ReadWriteStatus)ProtocolCodes.qu(3), node);
    }

    internal override void ReloadFlexTune(NetworkLayout.NetworkNode node)
    {
        // Like RefreshFlexTune, this clears FlexTuneProperties first, so each reload leaves one row.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Unlike RefreshFlexTune, this skips the header check and reads the FlexTune byte directly
        // through ReadBank112Flex.
        QueueAction(() => ReadBank112Flex(node), FeatureSet.TunableWhite.FlexTuneProperties, (CommLayerInterface.ReadWriteStatus)ProtocolCodes.qu(3), node);
    }

    protected override void ReadBank112Header(NetworkLayout.NetworkNode node)
    {
        // The reply goes to __nbc07fdc0d074166add6118ab, not to ParseFlexTuneMessage. This lets
        // the header byte be tested before any FlexTune value is stored.
        ReadMemoryBank((ushort)ProtocolCodes.qu(112), (byte)ProtocolCodes.qu(0), (byte)ProtocolCodes.qu(4), __nbc07fdc0d074166add6118ab, node);
    }

    protected override void ReadBank112Flex(NetworkLayout.NetworkNode node)
    {
        // Uses the same bank and the same final qu(4) argument as the header read, but starts from
        // qu(17), the same code the header parser tests for. The reply goes straight to
        // ParseFlexTuneMessage.
        ReadMemoryBank((ushort)ProtocolCodes.qu(112), (byte)ProtocolCodes.qu(17), (byte)ProtocolCodes.qu(4), ParseFlexTuneMessage, node);
    }

    protected override void ReadBank110Values(NetworkLayout.NetworkNode node)
    {
        // ParseFeatureMessage indexes message.Data up to qu(102). Any change to these arguments
        // must keep the reply long enough to reach that index, or the parser will index past the
        // data.
        ReadMemoryBank((ushort)ProtocolCodes.qu(110), (byte)ProtocolCodes.qu(12), (byte)ProtocolCodes.qu(103), ParseFeatureMessage, node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkLayout.NetworkNode node)
    {
        // The reply goes to ParseTcOffset, which reads Data at qu(0) and qu(4). The reply must
        // therefore reach index qu(4).
        ReadMemoryBank((ushort)ProtocolCodes.qu(111), (byte)ProtocolCodes.qu(12), (byte)ProtocolCodes.qu(3), ParseTcOffset, node);
    }

    /// <summary>
    /// Writes values to bank qu(110) at qu(12), between an unlock and a lock of that same bank.
    /// Keeping the three calls in this order leaves the bank locked again after the write.
    /// </summary>
    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolCodes.qu(110), node);
        WriteMemoryBank((ushort)ProtocolCodes.qu(110), (byte)ProtocolCodes.qu(12), values, node);
        LockMemoryBank((ushort)ProtocolCodes.qu(110), node);
    }

    /// <summary>
    /// Follows the same unlock, write and lock sequence for bank qu(111). The caller's byte array
    /// is handed to WriteMemoryBank as given.
    /// </summary>
    protected override void WriteBank111(byte[] values, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)ProtocolCodes.qu(111), node);
        WriteMemoryBank((ushort)ProtocolCodes.qu(111), (byte)ProtocolCodes.qu(12), values, node);
        LockMemoryBank((ushort)ProtocolCodes.qu(111), node);
    }

    /// <summary>
    /// Decodes one bank qu(110) reply into the feature tables: one row per scalar field, plus
    /// twenty DutyCycles rows. It only appends, so it relies on __n5af0acca57065538ce20fc86 having
    /// cleared the tables first. Nothing checks the length of message.Data, so a short reply fails
    /// at the first out-of-range index. In that case the tables filled before that point keep their
    /// new rows and the later ones stay empty.
    /// </summary>
    protected override void ParseFeatureMessage(CommLayerInterface.CommunicationMessage message)
    {
        // ConfigurationMethod and LightOutputOverTc are stored as single raw bytes. Every other
        // scalar field is a pair of bytes joined by Conversion.ToUShort.
        byte value = message.Data[ProtocolCodes.qu(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(new object[] { value });

        // Each pair goes to Conversion.ToUShort in the order written, so that helper decides which
        // byte becomes the high part. Keep each entry's byte order as it is when editing.
        ushort x = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(4)], message.Data[ProtocolCodes.qu(3)] });
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(new object[] { x });
        ushort y = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(11)], message.Data[ProtocolCodes.qu(12)] });
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(new object[] { y });
        ushort tpc = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(13)], message.Data[ProtocolCodes.qu(14)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(new object[] { tpc });
        ushort lmc = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(15)], message.Data[ProtocolCodes.qu(16)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(new object[] { lmc });
        ushort rc = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(17)], message.Data[ProtocolCodes.qu(18)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(new object[] { rc });

        ushort x1 = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(19)], message.Data[ProtocolCodes.qu(20)] });
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(new object[] { x1 });
        ushort y1 = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(21)], message.Data[ProtocolCodes.qu(22)] });
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(new object[] { y1 });
        ushort tpw = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(23)], message.Data[ProtocolCodes.qu(24)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(new object[] { tpw });
        ushort lmw = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(25)], message.Data[ProtocolCodes.qu(26)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(new object[] { lmw });
        ushort wr = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(27)], message.Data[ProtocolCodes.qu(28)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(new object[] { wr });

        // The byte is stored as-is, so this table holds a byte while the neighbouring tables hold
        // ushort values.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(29)] });

        ushort aocc = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(30)], message.Data[ProtocolCodes.qu(31)] });
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(new object[] { aocc });
        // The bytes between the two LANRALIN fields are skipped, so WarmLANRALIN starts further along the
        // message rather than right after CoolLANRALIN.
        ushort aocw = Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(38)], message.Data[ProtocolCodes.qu(39)] });
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(new object[] { aocw });

        // Each DutyCycles row holds one byte followed by a two-byte value. Entries are taken at
        // three-byte steps from qu(40) through qu(102), which gives twenty rows added in message
        // order, so a row's index matches its position in the reply.
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(40)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(41)], message.Data[ProtocolCodes.qu(42)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(43)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(44)], message.Data[ProtocolCodes.qu(45)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(46)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(47)], message.Data[ProtocolCodes.qu(48)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(49)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(50)], message.Data[ProtocolCodes.qu(51)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(52)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(53)], message.Data[ProtocolCodes.qu(54)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(55)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(56)], message.Data[ProtocolCodes.qu(57)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(58)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(59)], message.Data[ProtocolCodes.qu(60)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(61)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(62)], message.Data[ProtocolCodes.qu(63)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(64)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(65)], message.Data[ProtocolCodes.qu(66)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(67)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(68)], message.Data[ProtocolCodes.qu(69)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(70)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(71)], message.Data[ProtocolCodes.qu(72)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(73)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(74)], message.Data[ProtocolCodes.qu(75)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(76)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(77)], message.Data[ProtocolCodes.qu(78)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(79)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(80)], message.Data[ProtocolCodes.qu(81)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(82)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(83)], message.Data[ProtocolCodes.qu(84)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(85)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(86)], message.Data[ProtocolCodes.qu(87)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(88)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(89)], message.Data[ProtocolCodes.qu(90)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(91)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(92)], message.Data[ProtocolCodes.qu(93)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(94)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(95)], message.Data[ProtocolCodes.qu(96)] }) });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(97)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(98)], message.Data[ProtocolCodes.qu(99)] }) });
        // This last entry ends at qu(102), the highest index read anywhere in this parser.
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(100)], Conversion.ToUShort(new byte[] { message.Data[ProtocolCodes.qu(101)], message.Data[ProtocolCodes.qu(102)] }) });
    }

    /// <summary>
    /// Builds a signed value with Conversion.ToShort from the bytes at qu(0) and qu(4), then
    /// appends it as one TcOffset row.
    /// </summary>
    protected override void ParseTcOffset(CommLayerInterface.CommunicationMessage message)
    {
        short offset = Conversion.ToShort(new byte[] { message.Data[ProtocolCodes.qu(0)], message.Data[ProtocolCodes.qu(4)] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(new object[] { offset });
    }

    /// <summary>
    /// Parses the bank qu(112) header reply by checking only its first byte. Every outcome ends
    /// with exactly one FlexTuneProperties row, provided the follow-up read completes.
    /// </summary>
    protected override void __nbc07fdc0d074166add6118ab(CommLayerInterface.CommunicationMessage message)
    {
        byte value = message.Data[ProtocolCodes.qu(0)];
        // When the first byte equals qu(17), a second read of bank qu(112) is issued from inside
        // the parser, with the same arguments as ReadBank112Flex. This read is called directly
        // rather than through QueueAction.
        if (value == ProtocolCodes.qu(17))
        {
            ReadMemoryBank((ushort)ProtocolCodes.qu(112), (byte)ProtocolCodes.qu(17), (byte)ProtocolCodes.qu(4), ParseFlexTuneMessage, message.Node);
        }
        else
        {
            // Any other header value records qu(0) as the FlexTune row. Readers of the table then
            // still find a row, even though no FlexTune byte was fetched.
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new object[] { ProtocolCodes.qu(0) });
        }
    }

    /// <summary>
    /// Stores the first reply byte as the single FlexTune value. Both the header check and
    /// ReloadFlexTune lead here, and in both paths the table was cleared before the read.
    /// </summary>
    protected override void ParseFlexTuneMessage(CommLayerInterface.CommunicationMessage message)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new object[] { message.Data[ProtocolCodes.qu(0)] });
    }
}
