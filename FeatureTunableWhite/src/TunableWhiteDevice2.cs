/*
 * Reads and writes tunable-white settings held in a node's memory banks, and turns each reply into
 * rows of the FeatureData tables. The refresh methods clear the tables they will refill, then
 * queue a deferred action that calls ReadMemoryBank. That call is given a callback, and the
 * callback parses message.Data into rows. Writes call unlock, then write, then lock on the same
 * bank. All byte positions, lengths and bank numbers come from ValueLookup.qu, so the layout is
 * defined only through that lookup.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class TunableWhiteDevice2 : TunableWhiteDevice
{
    public TunableWhiteDevice2(ICommunicationManager commManager) : base(commManager)
    { }

    public override List<UInt16> UsedMemoryBanks()
    {
        // Builds a new list on each call holding the two bank numbers that ValueLookup.qu returns
        // for 110 and 111, which are the banks the read and write methods below address for Values
        // and TcOffset.
        return new List<UInt16>() { (UInt16)ValueLookup.qu(110), (UInt16)ValueLookup.qu(111) };
    }

    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Every table that ParseFeatureMessage fills is emptied first, because the parse only
        // appends rows; without this a second refresh would leave stale rows ahead of the new
        // ones. TcOffset is not in this list.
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
        // The read is not run now; the lambda is queued with the Values feature key and a status,
        // and only when the queue runs it does ReadBank110Values issue the bank read whose reply
        // reaches ParseFeatureMessage.
        QueueAction(() =>
        {
            ReadBank110Values(node);
        }, FeatureSet.TunableWhite.Values, (ReadWriteStatus)ValueLookup.qu(3), node);
    }

    internal override void ClearFlexTuneFeature(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Queues the header read rather than the flex data read, so the row count depends on the
        // flag that __nbc07fdc0d074166add6118ab finds in the header.
        QueueAction(() =>
        {
            ReadBank112Header(node);
        }, FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)ValueLookup.qu(3), node);
    }

    /// <summary>
    /// Like ClearFlexTuneFeature, this clears the table first, so each refresh leaves one row.
    /// </summary>
    internal override void RefreshFlexTuneProperties(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() =>
        {
            ReadBank112FlexData(node);
        }, FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)ValueLookup.qu(3), node);
    }

    protected override void ReadBank112Header(NetworkNode node)
    {
        // Reads bank qu(112) from offset qu(0) with length qu(4) and hands the reply to
        // __nbc07fdc0d074166add6118ab, which decides whether a second read is needed.
        ReadMemoryBank((UInt16)ValueLookup.qu(112), (byte)ValueLookup.qu(0), (byte)ValueLookup.qu(4), __nbc07fdc0d074166add6118ab, node);
    }

    protected override void ReadBank112FlexData(NetworkNode node)
    {
        // Uses the same bank, offset and length as the follow-up read in
        // __nbc07fdc0d074166add6118ab, so a direct refresh and a header-driven one store the same
        // kind of row.
        ReadMemoryBank((UInt16)ValueLookup.qu(112), (byte)ValueLookup.qu(17), (byte)ValueLookup.qu(4), AddFlexTuneRow, node);
    }

    protected override void ReadBank110Values(NetworkNode node)
    {
        // The start offset qu(12) is the same offset that __n54f6c2c8befae0d0c8ac7725 writes from,
        // so a write followed by this read covers the same region.
        ReadMemoryBank((UInt16)ValueLookup.qu(110), (byte)ValueLookup.qu(12), (byte)ValueLookup.qu(103), ParseFeatureMessage, node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        // Its reply goes to StoreTcOffset; WriteBank111Values writes from the same offset qu(12)
        // of bank qu(111).
        ReadMemoryBank((UInt16)ValueLookup.qu(111), (byte)ValueLookup.qu(12), (byte)ValueLookup.qu(3), StoreTcOffset, node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
        // The write runs between an unlock and a lock of the same bank, so the bank is locked
        // again once the write has been issued.
        UnlockMemoryBank((UInt16)ValueLookup.qu(110), node);
        WriteMemoryBank((UInt16)ValueLookup.qu(110), (byte)ValueLookup.qu(12), values, node);
        LockMemoryBank((UInt16)ValueLookup.qu(110), node);
    }

    protected override void WriteBank111Values(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((UInt16)ValueLookup.qu(111), node);
        WriteMemoryBank((UInt16)ValueLookup.qu(111), (byte)ValueLookup.qu(12), values, node);
        LockMemoryBank((UInt16)ValueLookup.qu(111), node);
    }

    /// <summary>
    /// Expects message.Data to reach every index used below; a shorter reply throws
    /// IndexOutOfRangeException partway through, leaving some tables filled and others empty.
    /// </summary>
    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
        byte flexTunableWhiteConfigurationMethod = message.Data[ValueLookup.qu(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(SingleValueRow(flexTunableWhiteConfigurationMethod));

        UInt16 flexTunableWhiteTuningRatioCoolX = ReadUShort(message.Data, ValueLookup.qu(4), ValueLookup.qu(3));
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(SingleValueRow(flexTunableWhiteTuningRatioCoolX));

        UInt16 flexTunableWhiteTuningRatioCoolY = ReadUShort(message.Data, ValueLookup.qu(11), ValueLookup.qu(12));
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(SingleValueRow(flexTunableWhiteTuningRatioCoolY));

        UInt16 flexTunableWhiteTemperatureCompensationPhysicalCoolest = ReadUShort(message.Data, ValueLookup.qu(13), ValueLookup.qu(14));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(SingleValueRow(flexTunableWhiteTemperatureCompensationPhysicalCoolest));

        UInt16 flexTunableWhiteRatedLumenOutputCool = ReadUShort(message.Data, ValueLookup.qu(15), ValueLookup.qu(16));
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(SingleValueRow(flexTunableWhiteRatedLumenOutputCool));

        UInt16 flexTunableWhiteCoolRatedCurrent = ReadUShort(message.Data, ValueLookup.qu(17), ValueLookup.qu(18));
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(SingleValueRow(flexTunableWhiteCoolRatedCurrent));

        UInt16 flexTunableWhiteTuningRatioWarmX = ReadUShort(message.Data, ValueLookup.qu(19), ValueLookup.qu(20));
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(SingleValueRow(flexTunableWhiteTuningRatioWarmX));

        UInt16 flexTunableWhiteTuningRatioWarmY = ReadUShort(message.Data, ValueLookup.qu(21), ValueLookup.qu(22));
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(SingleValueRow(flexTunableWhiteTuningRatioWarmY));

        UInt16 flexTunableWhiteTemperatureCompensationPhysicalWarmest = ReadUShort(message.Data, ValueLookup.qu(23), ValueLookup.qu(24));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(SingleValueRow(flexTunableWhiteTemperatureCompensationPhysicalWarmest));

        UInt16 flexTunableWhiteRatedLumenOutputWarm = ReadUShort(message.Data, ValueLookup.qu(25), ValueLookup.qu(26));
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(SingleValueRow(flexTunableWhiteRatedLumenOutputWarm));

        UInt16 flexTunableWhiteWarmRatedCurrent = ReadUShort(message.Data, ValueLookup.qu(27), ValueLookup.qu(28));
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(SingleValueRow(flexTunableWhiteWarmRatedCurrent));

        // Stores a single raw byte, unlike its neighbours, which combine two bytes through
        // ReadUShort.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(SingleValueRow(message.Data[ValueLookup.qu(29)]));

        UInt16 flexTunableWhiteAbsoluteOutputCalibrationCoolRatio = ReadUShort(message.Data, ValueLookup.qu(30), ValueLookup.qu(31));
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(SingleValueRow(flexTunableWhiteAbsoluteOutputCalibrationCoolRatio));

        UInt16 flexTunableWhiteAbsoluteOutputCalibrationWarmRatio = ReadUShort(message.Data, ValueLookup.qu(38), ValueLookup.qu(39));
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(SingleValueRow(flexTunableWhiteAbsoluteOutputCalibrationWarmRatio));

        // Each duty cycle entry is a level byte followed by a two-byte value
        for (int offset = 40; offset <= 100; offset += 3)
        {
            // The loop runs for offsets 40, 43, … 100, giving 21 iterations and so 21 DutyCycles
            // rows in offset order; for example, the first iteration passes qu(40), qu(41) and
            // qu(42).
            AddDutyCycle(message.Data, ValueLookup.qu(offset), ValueLookup.qu(offset + 1), ValueLookup.qu(offset + 2));
        }
    }

    protected override void StoreTcOffset(CommunicationMessage message)
    {
        // Copies two bytes of the reply into a fresh buffer in a fixed order before conversion, so
        // the reply's layout sets the byte order seen by Conversion.ToShort, which yields a signed
        // result.
        byte[] byte00 = new byte[ValueLookup.qu(3)];
        byte00[ValueLookup.qu(0)] = message.Data[ValueLookup.qu(0)];
        byte00[ValueLookup.qu(4)] = message.Data[ValueLookup.qu(4)];
        short tcOffset = Conversion.ToShort(byte00);
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(SingleValueRow(tcOffset));
    }

    /// <summary>
    /// One row is always added per header reply: either the flex data read runs and AddFlexTuneRow
    /// adds its row, or the else branch adds a row holding qu(0) at once.
    /// </summary>
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        byte flexTuneFlag = message.Data[ValueLookup.qu(0)];
        if (flexTuneFlag == ValueLookup.qu(17))
        {
            // Passes message.Node so the follow-up read targets the node that sent the header.
            ReadMemoryBank((UInt16)ValueLookup.qu(112), (byte)ValueLookup.qu(17), (byte)ValueLookup.qu(4), AddFlexTuneRow, message.Node);
        }
        else
        {
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(SingleValueRow(ValueLookup.qu(0)));
        }
    }

    protected override void AddFlexTuneRow(CommunicationMessage message)
    {
        // Keeps only the first byte of the reply.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(SingleValueRow(message.Data[ValueLookup.qu(0)]));
    }

    private void AddDutyCycle(byte[] data, int levelIndex, int firstIndex, int secondIndex)
    {
        // The row is given its own array, with the level byte in slot qu(0) and the combined value
        // in slot qu(4).
        object[] row = new object[ValueLookup.qu(3)];
        row[ValueLookup.qu(0)] = data[levelIndex];
        row[ValueLookup.qu(4)] = ReadUShort(data, firstIndex, secondIndex);
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(row);
    }

    /// <summary>
    /// Copies data[firstIndex] and then data[secondIndex] into a new buffer, so callers set the
    /// byte order by the order of the two indices; Conversion.ToUShort turns the buffer into the
    /// value.
    /// </summary>
    private static UInt16 ReadUShort(byte[] data, int firstIndex, int secondIndex)
    {
        byte[] bytes = new byte[ValueLookup.qu(3)];
        bytes[ValueLookup.qu(0)] = data[firstIndex];
        bytes[ValueLookup.qu(4)] = data[secondIndex];
        return Conversion.ToUShort(bytes);
    }

    /// <summary>
    /// Only slot qu(0) is set; any other slots in the row stay null.
    /// </summary>
    private static object[] SingleValueRow(object value)
    {
        object[] row = new object[ValueLookup.qu(4)];
        row[ValueLookup.qu(0)] = value;
        return row;
    }
}
