/*
 * Reads and writes tunable-white settings of a network node through memory banks addressed by
 * DataCodes.qu codes, filling the inherited FeatureData tables with the results. Read entry points
 * clear the tables they affect and then queue a bank read through QueueAction. Each read names a
 * parse callback that receives the CommunicationMessage and appends rows decoded from
 * message.Data. Flex-tune reading can chain, because a flag read decides whether a second read of
 * the same bank follows. Writes unlock a bank, write the given bytes and lock it again, in that
 * order.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// Binds the read, parse and write hooks of TunableWhiteMemory to concrete bank codes, offsets and
/// lengths.
/// </summary>
internal class TunableWhiteNodeHandler : TunableWhiteMemory
{
    #region Constructor

    public TunableWhiteNodeHandler(ICommunicationManager commManager) : base(commManager) { }

    #endregion

    #region Read Features

    /// <summary>
    /// Reports the bank codes qu(110) and qu(111) as the memory this handler uses.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
            (ushort)DataCodes.qu(110),
            (ushort)DataCodes.qu(111),
        };
    }

    /// <summary>
    /// Starts the main tunable-white read by clearing the result tables and then queuing
    /// ReadPrimaryBank110 for the node under the Values feature key.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // The parse methods only append with Rows.Add, so every table is emptied first. Without
        // this, a repeated read would leave old rows in front of the new ones.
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

        // The read is queued rather than run here, so the tables stay empty until the queued
        // action runs and its parse callback adds rows.
        QueueAction(() => ReadPrimaryBank110(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)DataCodes.qu(3), node);
    }

    /// <summary>
    /// Queues the two-step flex-tune read. ReadFlexTuneBank reads the flag first, and
    /// __nbc07fdc0d074166add6118ab then decides whether the value read follows.
    /// </summary>
    internal override void ReadFlexTuneFeatures(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)DataCodes.qu(3), node);
    }

    /// <summary>
    /// Queues the value read directly and skips the flag check. FlexTuneProperties then gets the
    /// byte read at the value offset, even where the flag check would have stored qu(0).
    /// </summary>
    internal override void QueueFlexTuneRead(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneBankAlt(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)DataCodes.qu(3), node);
    }

    protected override void ReadFlexTuneBank(NetworkNode node)
    {
        // Reads qu(4) bytes from bank qu(112) at offset qu(0), and the reply goes to the flag
        // check.
        this.ReadMemoryBank((ushort)DataCodes.qu(112), (byte)DataCodes.qu(0), (byte)DataCodes.qu(4), __nbc07fdc0d074166add6118ab, node);
    }

    protected override void ReadFlexTuneBankAlt(NetworkNode node)
    {
        // Uses the same bank and length as the flag read but at offset qu(17), which is the offset
        // the flag check also uses for its follow-up read.
        this.ReadMemoryBank((ushort)DataCodes.qu(112), (byte)DataCodes.qu(17), (byte)DataCodes.qu(4), ParseFlexTuneValue, node);
    }

    protected override void ReadPrimaryBank110(NetworkNode node)
    {
        // Reads qu(103) bytes starting at offset qu(12), the same offset the qu(110) write uses.
        this.ReadMemoryBank((ushort)DataCodes.qu(110), (byte)DataCodes.qu(12), (byte)DataCodes.qu(103), ParseTunableWhiteMessage, node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        // Reads the tc offset from bank qu(111), starting at the offset that WriteTunableBank111
        // writes to.
        this.ReadMemoryBank((ushort)DataCodes.qu(111), (byte)DataCodes.qu(12), (byte)DataCodes.qu(3), ParseTcOffsetMessage, node);
    }

    /// <summary>
    /// Decodes one reply into one row per scalar table. Pairs of data bytes become a ushort through
    /// Conversion.ToUShort, while ConfigurationMethod and LightOutputOverTc are stored as single
    /// raw bytes.
    /// </summary>
    protected override void ParseTunableWhiteMessage(CommunicationMessage message)
    {
        ushort coolX, coolY, tcPhysicalCoolest, coolRatedLm, coolRatedCurrent, warmX, warmY, tcPhysicalWarmest, warmRatedLm, warmRatedCurrent, coolLanralin, warmLanralin;
        byte configurationMethod = message.Data[DataCodes.qu(0)];

        //Configuration Method
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(new object[] { configurationMethod });

        coolX = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(4)], message.Data[DataCodes.qu(3)] });
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(new object[] { coolX });

        coolY = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(11)], message.Data[DataCodes.qu(12)] });
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(new object[] { coolY });

        tcPhysicalCoolest = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(13)], message.Data[DataCodes.qu(14)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(new object[] { tcPhysicalCoolest });

        coolRatedLm = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(15)], message.Data[DataCodes.qu(16)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(new object[] { coolRatedLm });

        coolRatedCurrent = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(17)], message.Data[DataCodes.qu(18)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(new object[] { coolRatedCurrent });

        warmX = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(19)], message.Data[DataCodes.qu(20)] });
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(new object[] { warmX });

        warmY = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(21)], message.Data[DataCodes.qu(22)] });
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(new object[] { warmY });

        tcPhysicalWarmest = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(23)], message.Data[DataCodes.qu(24)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(new object[] { tcPhysicalWarmest });

        warmRatedLm = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(25)], message.Data[DataCodes.qu(26)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(new object[] { warmRatedLm });

        warmRatedCurrent = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(27)], message.Data[DataCodes.qu(28)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(new object[] { warmRatedCurrent });

        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(new object[] { message.Data[DataCodes.qu(29)] });

        coolLanralin = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(30)], message.Data[DataCodes.qu(31)] });
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(new object[] { coolLanralin });

        warmLanralin = Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(38)], message.Data[DataCodes.qu(39)] });
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(new object[] { warmLanralin });

        // Each duty-cycle entry spans three bytes: a raw byte, then a ushort made from the next
        // two. index runs 40, 43, …, 100, which gives (100 − 40) / 3 + 1 = 21 rows, and the last
        // entry reads positions 100, 101 and 102.
        for (int index = 40; index <= 100; index += 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
            {
                message.Data[DataCodes.qu(index)],
                Conversion.ToUShort(new byte[] { message.Data[DataCodes.qu(index + 1)], message.Data[DataCodes.qu(index + 2)] })
            });
        }
    }

    protected override void ParseTcOffsetMessage(CommunicationMessage message)
    {
        // The two bytes are combined with Conversion.ToShort into a signed value, so the stored
        // offset can be negative.
        short tcOffset = Conversion.ToShort(new byte[] { message.Data[DataCodes.qu(0)], message.Data[DataCodes.qu(4)] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(new object[] { tcOffset });
    }

    /// <summary>
    /// Acts on the flag reply. When its first data byte equals qu(17), it issues the value read
    /// against message.Node and lets ParseFlexTuneValue add the row later. Otherwise it records
    /// qu(0) straight away, so the table ends with one row either way.
    /// </summary>
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        byte flexTuneFlag = message.Data[DataCodes.qu(0)];
        if (flexTuneFlag == DataCodes.qu(17))
            this.ReadMemoryBank((ushort)DataCodes.qu(112), (byte)DataCodes.qu(17), (byte)DataCodes.qu(4), ParseFlexTuneValue, message.Node);
        else
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new object[] { DataCodes.qu(0) });
    }

    protected override void ParseFlexTuneValue(CommunicationMessage message)
    {
        // Keeps only the first returned byte, although both value reads request qu(4) bytes.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(new object[] { message.Data[DataCodes.qu(0)] });
    }

    #endregion

    #region Write

    /// <summary>
    /// Writes the values to bank qu(110) at offset qu(12). The write sits between the unlock and
    /// the lock, so the bank is locked again once the values have been sent.
    /// </summary>
    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)DataCodes.qu(110), node);
        this.WriteMemoryBank((ushort)DataCodes.qu(110), (byte)DataCodes.qu(12), values, node);
        this.LockMemoryBank((ushort)DataCodes.qu(110), node);
    }

    /// <summary>
    /// Runs the same unlock, write and lock sequence for bank qu(111) at offset qu(12), where its
    /// read also starts.
    /// </summary>
    protected override void WriteTunableBank111(byte[] values, NetworkNode node)
    {
        this.UnlockMemoryBank((ushort)DataCodes.qu(111), node);
        this.WriteMemoryBank((ushort)DataCodes.qu(111), (byte)DataCodes.qu(12), values, node);
        this.LockMemoryBank((ushort)DataCodes.qu(111), node);
    }

    #endregion
}
