/*
 * Reads tunable-white settings from a node's device memory banks and turns each reply into rows of
 * the FeatureData tables inherited from DeviceLayerBase. Every read entry point clears the tables
 * it fills, then hands a lambda to QueueAction; that lambda calls ReadMemoryBank with a parse
 * callback, which appends rows from message.Data. The FlexTune read can take two steps, because
 * ProcessFlexTuneValues inspects one byte and may start a second bank read. Writes always run
 * unlock, write, lock on the same bank.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;
using System.Collections.Generic;

/// <summary>
/// Memory-bank layer for the tunable-white feature; all bank, byte and index arguments come from
/// DataCodes.qu, so their values live there and not here.
/// </summary>
internal class TunableWhiteMemory : DeviceLayerBase
{
    /// <summary>
    /// No state of its own: the communication manager goes straight to DeviceLayerBase, which
    /// supplies FeatureData, QueueAction and the bank read, write and lock calls.
    /// </summary>
    public TunableWhiteMemory(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Builds a fresh two-element list on each call, so callers may change the result without
    /// touching this class.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)DataCodes.qu(110), (ushort)DataCodes.qu(111) };
    }

    /// <summary>
    /// Resets the primary-value tables and queues one bank read whose reply
    /// ParseTunableWhiteMessage spreads across those same tables.
    /// </summary>
    internal override void ReadInstallationPrimaryValues(NetworkLayout.NetworkNode node)
    {
        // The clears must come before the read is queued, because the parser only appends with
        // Rows.Add; without them a second read would, for example, leave DutyCycles with 42 rows
        // instead of 21. The 19 tables cleared here are exactly the ones the parser fills, while
        // TcOffset and FlexTuneProperties are left untouched.
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();

        // The read is passed as a lambda that captures node, along with the Values feature group
        // and ReadWriteStatus.Abort, instead of being run directly.
        QueueAction(() => ReadPrimaryBank110(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.Abort, node);
    }

    /// <summary>
    /// Starts the two-step FlexTune read, in which the reply to the first bank read decides whether
    /// a second read is made; either path adds one row to FlexTuneProperties.
    /// </summary>
    internal override void ReadFlexTuneFeatures(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Only the first step is queued; ProcessFlexTuneValues issues the second read itself from
        // inside its callback.
        QueueAction(() => ReadFlexTuneBank(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.Abort, node);
    }

    /// <summary>
    /// Like ReadFlexTuneFeatures, this clears the table first, but it skips the feature-byte
    /// check, so each call leaves the one row of the direct read.
    /// </summary>
    internal override void QueueFlexTuneRead(NetworkLayout.NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneBankAlt(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.Abort, node);
    }

    /// <summary>
    /// First FlexTune step: reads bank qu(112) with byte arguments qu(0) and qu(4) and sends the
    /// reply to ProcessFlexTuneValues for the feature-byte check.
    /// </summary>
    protected override void ReadFlexTuneBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)DataCodes.qu(112), (byte)DataCodes.qu(0), (byte)DataCodes.qu(4), ProcessFlexTuneValues, node);
    }

    /// <summary>
    /// Uses the same bank, second byte argument and parser as the conditional read in
    /// ProcessFlexTuneValues, so a direct read and a read made after a passed check add the same
    /// kind of row.
    /// </summary>
    protected override void ReadFlexTuneBankAlt(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)DataCodes.qu(112), (byte)DataCodes.qu(17), (byte)DataCodes.qu(4), ParseFlexTuneValue, node);
    }

    /// <summary>
    /// Fetches the reply that ParseTunableWhiteMessage decodes; that parser indexes message.Data at
    /// many positions, so the reply must be long enough to hold every index it reads.
    /// </summary>
    protected override void ReadPrimaryBank110(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)DataCodes.qu(110), (byte)DataCodes.qu(12), (byte)DataCodes.qu(10), ParseTunableWhiteMessage, node);
    }

    /// <summary>
    /// Reads bank qu(111) and hands the reply to ParseTcOffsetMessage, which adds one signed value
    /// to TcOffset.
    /// </summary>
    protected override void ReadTcOffsetValues(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort)DataCodes.qu(111), (byte)DataCodes.qu(12), (byte)DataCodes.qu(3), ParseTcOffsetMessage, node);
    }

    /// <summary>
    /// The unlock, write, lock order means the bank is locked again as soon as the write call
    /// returns; values is passed on whole, with qu(12) as the byte argument.
    /// </summary>
    protected override void WriteFlexTuneProperties(byte[] values, NetworkLayout.NetworkNode node)
    {
        // Unlocks first, since the write below is issued only after this call.
        UnlockMemoryBank((ushort)DataCodes.qu(110), node);
        WriteMemoryBank((ushort)DataCodes.qu(110), (byte)DataCodes.qu(12), values, node);
        LockMemoryBank((ushort)DataCodes.qu(110), node);
    }

    /// <summary>
    /// Follows the same unlock, write, lock sequence, but on bank qu(111) with the same qu(12) byte
    /// argument.
    /// </summary>
    protected override void WriteTunableBank111(byte[] values, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort)DataCodes.qu(111), node);
        WriteMemoryBank((ushort)DataCodes.qu(111), (byte)DataCodes.qu(12), values, node);
        LockMemoryBank((ushort)DataCodes.qu(111), node);
    }

    /// <summary>
    /// Decodes one reply into 19 tables: most fields are a ushort built by
    /// Utility.Conversion.ToUShort from two bytes taken in the order listed, a few are single
    /// bytes, and DutyCycles gets many rows. Each call adds exactly one row to every table except
    /// DutyCycles, so the single-row tables stay at one row only while
    /// ReadInstallationPrimaryValues clears them before every read.
    /// </summary>
    protected override void ParseTunableWhiteMessage(CommunicationMessage message)
    {
        // The configuration byte is read first but added to its table last; because each table is
        // separate, the order of these Add calls does not change any table's contents.
        var configurationMethod = message.Data[DataCodes.qu(0)];

        //CoolY
        byte[] yBytes = new byte[2];
        // Each two-byte field follows the same pattern: element 0 of the buffer is the byte at the
        // first index, element 1 the byte at the second, and ToUShort combines them, so swapping
        // the two indices changes the decoded value.
        yBytes[0] = message.Data[DataCodes.qu(11)];
        yBytes[1] = message.Data[DataCodes.qu(12)];
        ushort coolY = Utility.Conversion.ToUShort(yBytes);
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);

        //CoolX
        byte[] xBytes = new byte[2];
        xBytes[0] = message.Data[DataCodes.qu(4)];
        xBytes[1] = message.Data[DataCodes.qu(3)];
        ushort coolX = Utility.Conversion.ToUShort(xBytes);
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);

        //TcCoolest
        byte[] tcCoolestBytes = new byte[2];
        tcCoolestBytes[0] = message.Data[DataCodes.qu(32)];
        tcCoolestBytes[1] = message.Data[DataCodes.qu(33)];
        ushort tcCoolest = Utility.Conversion.ToUShort(tcCoolestBytes);
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(tcCoolest);

        //TcPhysicalCoolest
        byte[] tcPhysicalCoolestBytes = new byte[2];
        tcPhysicalCoolestBytes[0] = message.Data[DataCodes.qu(13)];
        tcPhysicalCoolestBytes[1] = message.Data[DataCodes.qu(14)];
        ushort tcPhysicalCoolest = Utility.Conversion.ToUShort(tcPhysicalCoolestBytes);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolest);

        //CoolRatedLm
        byte[] coolRatedLmBytes = new byte[2];
        coolRatedLmBytes[0] = message.Data[DataCodes.qu(15)];
        coolRatedLmBytes[1] = message.Data[DataCodes.qu(16)];
        ushort coolRatedLm = Utility.Conversion.ToUShort(coolRatedLmBytes);
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLm);

        //CoolRatedCurrent
        byte[] coolRatedCurrentBytes = new byte[2];
        coolRatedCurrentBytes[0] = message.Data[DataCodes.qu(17)];
        coolRatedCurrentBytes[1] = message.Data[DataCodes.qu(18)];
        ushort coolRatedCurrent = Utility.Conversion.ToUShort(coolRatedCurrentBytes);
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrent);

        //WarmX
        byte[] warmXBytes = new byte[2];
        warmXBytes[0] = message.Data[DataCodes.qu(19)];
        warmXBytes[1] = message.Data[DataCodes.qu(20)];
        ushort warmX = Utility.Conversion.ToUShort(warmXBytes);
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);

        //WarmY
        byte[] warmYBytes = new byte[2];
        warmYBytes[0] = message.Data[DataCodes.qu(21)];
        warmYBytes[1] = message.Data[DataCodes.qu(22)];
        ushort warmY = Utility.Conversion.ToUShort(warmYBytes);
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);

        //TcWarmest
        byte[] tcWarmestBytes = new byte[2];
        tcWarmestBytes[0] = message.Data[DataCodes.qu(34)];
        tcWarmestBytes[1] = message.Data[DataCodes.qu(35)];
        ushort tcWarmest = Utility.Conversion.ToUShort(tcWarmestBytes);
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(tcWarmest);

        //TcPhysicalWarmest
        byte[] tcPhysicalWarmestBytes = new byte[2];
        tcPhysicalWarmestBytes[0] = message.Data[DataCodes.qu(23)];
        tcPhysicalWarmestBytes[1] = message.Data[DataCodes.qu(24)];
        ushort tcPhysicalWarmest = Utility.Conversion.ToUShort(tcPhysicalWarmestBytes);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmest);

        //WarmRatedLm
        byte[] warmRatedLmBytes = new byte[2];
        warmRatedLmBytes[0] = message.Data[DataCodes.qu(25)];
        warmRatedLmBytes[1] = message.Data[DataCodes.qu(26)];
        ushort warmRatedLm = Utility.Conversion.ToUShort(warmRatedLmBytes);
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLm);

        //WarmRatedCurrent
        byte[] warmRatedCurrentBytes = new byte[2];
        warmRatedCurrentBytes[0] = message.Data[DataCodes.qu(27)];
        warmRatedCurrentBytes[1] = message.Data[DataCodes.qu(28)];
        ushort warmRatedCurrent = Utility.Conversion.ToUShort(warmRatedCurrentBytes);
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrent);

        //LightOutputOverTc
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[DataCodes.qu(29)]);

        //PowerOnTc
        byte[] powerOnTcBytes = new byte[2];
        // PowerOnTc is decoded like the other ushort fields, from the bytes at qu(30) and qu(31).
        powerOnTcBytes[0] = message.Data[DataCodes.qu(30)];
        powerOnTcBytes[1] = message.Data[DataCodes.qu(31)];
        ushort powerOnTc = Utility.Conversion.ToUShort(powerOnTcBytes);
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(powerOnTc);

        //SystemFailureTc
        byte[] systemFailureTcBytes = new byte[2];
        systemFailureTcBytes[0] = message.Data[DataCodes.qu(36)];
        systemFailureTcBytes[1] = message.Data[DataCodes.qu(37)];
        ushort systemFailureTc = Utility.Conversion.ToUShort(systemFailureTcBytes);
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(systemFailureTc);

        //CoolLANRALIN
        byte[] coolLanralinBytes = new byte[2];
        coolLanralinBytes[0] = message.Data[DataCodes.qu(38)];
        coolLanralinBytes[1] = message.Data[DataCodes.qu(39)];
        ushort coolLanralin = Utility.Conversion.ToUShort(coolLanralinBytes);
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLanralin);

        //WarmLANRALIN
        byte[] warmLanralinBytes = new byte[2];
        warmLanralinBytes[0] = message.Data[DataCodes.qu(40)];
        warmLanralinBytes[1] = message.Data[DataCodes.qu(41)];
        ushort warmLanralin = Utility.Conversion.ToUShort(warmLanralinBytes);
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLanralin);

        //DutyCyles
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(42)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(43)],
            message.Data[DataCodes.qu(44)] }));
        // Every DutyCycles row holds two values: one raw byte, then a ushort from the next two
        // indices. Counting the Add calls from the one just above down to the qu(102) row gives 21
        // rows per reply, all kept in the order of the reply.
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(45)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(46)],
            message.Data[DataCodes.qu(47)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(48)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(49)],
            message.Data[DataCodes.qu(50)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(51)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(52)],
            message.Data[DataCodes.qu(53)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(54)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(55)],
            message.Data[DataCodes.qu(56)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(57)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(58)],
            message.Data[DataCodes.qu(59)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(60)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(61)],
            message.Data[DataCodes.qu(62)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(63)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(64)],
            message.Data[DataCodes.qu(65)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(66)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(67)],
            message.Data[DataCodes.qu(68)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(69)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(70)],
            message.Data[DataCodes.qu(71)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(72)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(73)],
            message.Data[DataCodes.qu(74)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(75)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(76)],
            message.Data[DataCodes.qu(77)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(78)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(79)],
            message.Data[DataCodes.qu(80)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(81)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(82)],
            message.Data[DataCodes.qu(83)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(84)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(85)],
            message.Data[DataCodes.qu(86)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(87)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(88)],
            message.Data[DataCodes.qu(89)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(90)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(91)],
            message.Data[DataCodes.qu(92)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(93)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(94)],
            message.Data[DataCodes.qu(95)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(96)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(97)],
            message.Data[DataCodes.qu(98)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(99)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(100)],
            message.Data[DataCodes.qu(101)] }));
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[DataCodes.qu(102)],
            Utility.Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(103)],
            message.Data[DataCodes.qu(104)] }));

        //ConfigurationMethod
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configurationMethod);
    }

    /// <summary>
    /// Callback for the first FlexTune read: it looks only at the byte at index qu(0) of the reply
    /// and ends in exactly one of two outcomes.
    /// </summary>
    protected override void ProcessFlexTuneValues(CommunicationMessage message)
    {
        byte flexTuneFeature = message.Data[DataCodes.qu(0)];
        // When the byte equals qu(17), the real value has to be fetched from the bank in a second
        // read; for any other byte the feature counts as absent.
        if (flexTuneFeature == DataCodes.qu(17))
        {
            // This follow-up read is issued straight from the callback through ReadMemoryBank, not
            // through QueueAction, and uses message.Node so it goes to the node that answered the
            // first read.
            ReadMemoryBank((ushort)DataCodes.qu(112), (byte)DataCodes.qu(17), (byte)DataCodes.qu(4), ParseFlexTuneValue, message.Node);
        }
        else
        {
            // The fallback row is the value qu(0) itself, not a byte from the reply, so callers
            // always find one row in FlexTuneProperties whichever branch ran.
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(DataCodes.qu(0));
        }
    }

    /// <summary>
    /// Appends only the byte at index qu(0) of the reply, one row per call.
    /// </summary>
    protected override void ParseFlexTuneValue(CommunicationMessage message)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[DataCodes.qu(0)]);
    }

    /// <summary>
    /// Callback for ReadTcOffsetValues; only two bytes of the reply are used and they become a
    /// single row in TcOffset.
    /// </summary>
    protected override void ParseTcOffsetMessage(CommunicationMessage message)
    {
        //Tc Offset
        byte[] tcOffsetBytes = new byte[2];
        // The two bytes come from index qu(0) and index qu(4), in that order, and their order in
        // the buffer sets how ToShort combines them.
        tcOffsetBytes[0] = message.Data[DataCodes.qu(0)];
        tcOffsetBytes[1] = message.Data[DataCodes.qu(4)];
        // ToShort gives a signed result, unlike the ushort fields elsewhere in this class, so an
        // offset here can be negative.
        short tcOffset = Utility.Conversion.ToShort(tcOffsetBytes);
        // This parser only appends, and this class never clears TcOffset, so each call adds one
        // more row to that table.
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(tcOffset);
    }
}
