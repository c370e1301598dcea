/*
 * Reads and writes a device's tunable-white and FlexTune settings through memory-bank transfers,
 * and turns the returned bytes into rows of per-property tables in FeatureData. The reset and
 * queue methods clear the tables involved, then queue a bank read through QueueAction. When that
 * read runs, its parser callback decodes fixed byte positions and appends rows. Parsers only
 * append, so clearing before each read is what keeps one row per property. FlexTune is read in two
 * steps, where a header read's parser decides whether the property read happens, and writes to
 * either bank are wrapped in an unlock and a lock.
 */
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using System.Collections.Generic;
using System.Data;
using Utility;

class TunableWhiteFeature : TunableWhiteMemoryHandler {
    public TunableWhiteFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// Uses the same cl.qu arguments as the banks read by ReadDutyCycleBank and ReadTcOffsetBank
    /// and written by the two unlock handlers.
    /// </summary>
    public override List<ushort> UsedMemoryBanks() {
        return new List<ushort>() { (ushort)cl.qu(110), (ushort)cl.qu(111) };
    }

    internal override void ResetTunableWhiteProperties(NetworkNode node) {
        // Every table is emptied before the read is queued because ParseTunableWhiteMessage
        // appends rows; without this, a second reset would leave two rows per property.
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

        // The tables stay empty until the queued read runs and its parser appends the new values.
        // The action is registered under the Values key rather than under a single property.
        QueueAction(() => ReadDutyCycleBank(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)cl.qu(3), node);
    }
    internal override void ResetFlexTuneProperties(NetworkNode node) {
        // Starts at the header read, so ParseFlexTuneHeader decides whether the property itself is
        // read; QueueFlexTuneRead skips that step.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        QueueAction(() => ReadFlexTuneBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)cl.qu(3), node);
    }
    /// <summary>
    /// Reads the property address directly, without the header check; the table is cleared first,
    /// so each call leaves one row.
    /// </summary>
    internal override void QueueFlexTuneRead(NetworkNode node) {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneAltBank(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)cl.qu(3), node);
    }
    protected override void ReadFlexTuneBank(NetworkNode node) {
        // Header read only; its parser, not this method, issues the follow-up property read.
        ReadMemoryBank((ushort)cl.qu(112), (byte)cl.qu(0), (byte)cl.qu(4), ParseFlexTuneHeader, node);
    }
    protected override void ReadFlexTuneAltBank(NetworkNode node) {
        // Same bank as the header read but starting at the property's address, the same value
        // ParseFlexTuneHeader compares the header byte against.
        ReadMemoryBank((ushort)cl.qu(112), (byte)cl.qu(17), (byte)cl.qu(4), ParseFlexTuneProperty, node);
    }
    protected override void ReadDutyCycleBank(NetworkNode node) {
        // One read covers the whole tunable-white block. ParseTunableWhiteMessage indexes into
        // this single reply, so its positions must stay within the length requested here.
        ReadMemoryBank((ushort)cl.qu(110), (byte)cl.qu(12), (byte)cl.qu(103), ParseTunableWhiteMessage, node);
    }
    protected override void ReadTcOffsetBank(NetworkNode node) {
        // ParseTcOffset takes two positions of this reply and turns them into one signed value.
        ReadMemoryBank((ushort)cl.qu(111), (byte)cl.qu(12), (byte)cl.qu(3), ParseTcOffset, node);
    }
    protected override void HandleBank110Unlock(byte[] values, NetworkNode node) {
        // Unlock, write and lock must stay in this order so the write lands between them and the
        // bank is left locked afterwards. The write starts at the same offset ReadDutyCycleBank
        // reads from, so values must follow the layout ParseTunableWhiteMessage decodes.
        UnlockMemoryBank((ushort)cl.qu(110), node);
        WriteMemoryBank((ushort)cl.qu(110), (byte)cl.qu(12), values, node);
        LockMemoryBank((ushort)cl.qu(110), node);
    }

    protected override void HandleBank111Unlock(byte[] values, NetworkNode node) {
        // Same unlock, write and lock sequence for the bank and offset that ReadTcOffsetBank
        // reads.
        UnlockMemoryBank((ushort)cl.qu(111), node);
        WriteMemoryBank((ushort)cl.qu(111), (byte)cl.qu(12), values, node);
        LockMemoryBank((ushort)cl.qu(111), node);
    }

    protected override void ParseTunableWhiteMessage(CommunicationMessage message) {
        // Positions index into the reply's data. Configuration method and light output over Tc are
        // single bytes; every other property is two bytes joined by ReadUShort, and each is
        // written as one row to its own table.
        byte configurationMethod = message.Data[cl.qu(0)];
        ushort cool_x;
        ushort cool_y;
        ushort cool_rated_lm;
        ushort cool_rated_current;
        ushort cool_lanralin;
        ushort tcPhysicalCoolest;
        ushort warm_x;
        ushort warm_y;
        ushort warm_rated_lm;
        ushort warm_rated_current;
        ushort warm_lanralin;
        ushort tcPhysicalWarmest;

        AddValue(FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows, configurationMethod);
        cool_x = ReadUShort(message, cl.qu(4), cl.qu(3));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolX].Rows, cool_x);
        cool_y = ReadUShort(message, cl.qu(11), cl.qu(12));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolY].Rows, cool_y);
        tcPhysicalCoolest = ReadUShort(message, cl.qu(13), cl.qu(14));
        AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows, tcPhysicalCoolest);
        cool_rated_lm = ReadUShort(message, cl.qu(15), cl.qu(16));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows, cool_rated_lm);
        cool_rated_current = ReadUShort(message, cl.qu(17), cl.qu(18));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows, cool_rated_current);
        warm_x = ReadUShort(message, cl.qu(19), cl.qu(20));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmX].Rows, warm_x);
        warm_y = ReadUShort(message, cl.qu(21), cl.qu(22));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmY].Rows, warm_y);
        tcPhysicalWarmest = ReadUShort(message, cl.qu(23), cl.qu(24));
        AddValue(FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows, tcPhysicalWarmest);
        warm_rated_lm = ReadUShort(message, cl.qu(25), cl.qu(26));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows, warm_rated_lm);
        warm_rated_current = ReadUShort(message, cl.qu(27), cl.qu(28));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows, warm_rated_current);
        // Single byte, stored without conversion.
        AddValue(FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows, message.Data[cl.qu(29)]);
        cool_lanralin = ReadUShort(message, cl.qu(30), cl.qu(31));
        AddValue(FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows, cool_lanralin);
        warm_lanralin = ReadUShort(message, cl.qu(38), cl.qu(39));
        AddValue(FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows, warm_lanralin);

        // Twenty-one entries follow, each a triple of an index byte and the two bytes of its
        // value. Each becomes one row in DutyCycles, so after a reset and one parse that table
        // holds 21 rows in reply order.
        AddDutyCycle(message, cl.qu(40), cl.qu(41), cl.qu(42));
        AddDutyCycle(message, cl.qu(43), cl.qu(44), cl.qu(45));
        AddDutyCycle(message, cl.qu(46), cl.qu(47), cl.qu(48));
        AddDutyCycle(message, cl.qu(49), cl.qu(50), cl.qu(51));
        AddDutyCycle(message, cl.qu(52), cl.qu(53), cl.qu(54));
        AddDutyCycle(message, cl.qu(55), cl.qu(56), cl.qu(57));
        AddDutyCycle(message, cl.qu(58), cl.qu(59), cl.qu(60));
        AddDutyCycle(message, cl.qu(61), cl.qu(62), cl.qu(63));
        AddDutyCycle(message, cl.qu(64), cl.qu(65), cl.qu(66));
        AddDutyCycle(message, cl.qu(67), cl.qu(68), cl.qu(69));
        AddDutyCycle(message, cl.qu(70), cl.qu(71), cl.qu(72));
        AddDutyCycle(message, cl.qu(73), cl.qu(74), cl.qu(75));
        AddDutyCycle(message, cl.qu(76), cl.qu(77), cl.qu(78));
        AddDutyCycle(message, cl.qu(79), cl.qu(80), cl.qu(81));
        AddDutyCycle(message, cl.qu(82), cl.qu(83), cl.qu(84));
        AddDutyCycle(message, cl.qu(85), cl.qu(86), cl.qu(87));
        AddDutyCycle(message, cl.qu(88), cl.qu(89), cl.qu(90));
        AddDutyCycle(message, cl.qu(91), cl.qu(92), cl.qu(93));
        AddDutyCycle(message, cl.qu(94), cl.qu(95), cl.qu(96));
        AddDutyCycle(message, cl.qu(97), cl.qu(98), cl.qu(99));
        AddDutyCycle(message, cl.qu(100), cl.qu(101), cl.qu(102));
    }

    protected override void ParseTcOffset(CommunicationMessage message) {
        // Built like ReadUShort's buffer but converted with ToShort, so this offset is signed and
        // may be negative, unlike the other two-byte values.
        byte[] bytes = new byte[cl.qu(3)];
        bytes[cl.qu(0)] = message.Data[cl.qu(0)];
        bytes[cl.qu(4)] = message.Data[cl.qu(4)];
        short tc_offset = Conversion.ToShort(bytes);
        AddValue(FeatureData[FeatureSet.TunableWhite.TcOffset].Rows, tc_offset);
    }

    protected override void ParseFlexTuneHeader(CommunicationMessage message) {
        // The first header byte decides the path. If it equals the property's address, the
        // property read is issued straight away on the message's node rather than through
        // QueueAction. Otherwise a row holding cl.qu(0) is added instead, so the table still gets
        // one row.
        byte address = message.Data[cl.qu(0)];
        if (address == cl.qu(17))
            ReadMemoryBank((ushort)cl.qu(112), (byte)cl.qu(17), (byte)cl.qu(4), ParseFlexTuneProperty, message.Node);
        else
            AddValue(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows, cl.qu(0));
    }

    protected override void ParseFlexTuneProperty(CommunicationMessage message) {
        // Only the first data byte of the property reply is stored.
        AddValue(FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows, message.Data[cl.qu(0)]);
    }

    private void AddDutyCycle(CommunicationMessage message, int indexPosition, int firstPosition, int secondPosition) {
        // The index goes in the first slot and the combined value in the second.
        // DataRowCollection.Add fills columns in array order and throws if the array is longer
        // than the table's column count.
        object[] row = new object[cl.qu(3)];
        row[cl.qu(0)] = message.Data[indexPosition];
        row[cl.qu(4)] = ReadUShort(message, firstPosition, secondPosition);
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(row);
    }

    private static ushort ReadUShort(CommunicationMessage message, int firstPosition, int secondPosition) {
        // The bytes enter the buffer in argument order, and Conversion.ToUShort decides the byte
        // order of the result, so swapping the two positions swaps high and low bytes.
        byte[] bytes = new byte[cl.qu(3)];
        bytes[cl.qu(0)] = message.Data[firstPosition];
        bytes[cl.qu(4)] = message.Data[secondPosition];
        return Conversion.ToUShort(bytes);
    }

    private static void AddValue(DataRowCollection rows, object value) {
        // Appends rather than replaces; callers clear the table first to keep one row per
        // property.
        object[] row = new object[cl.qu(4)];
        row[cl.qu(0)] = value;
        rows.Add(row);
    }
}
