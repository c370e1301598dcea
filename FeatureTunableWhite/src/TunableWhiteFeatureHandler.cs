/*
 * Reads and writes a tunable-white device's settings held in memory banks, and turns each reply
 * into rows of the shared FeatureData tables. Reset and refresh methods clear the affected tables
 * and queue a read through QueueAction. The read methods give ReadMemoryBank a bank, an offset and
 * a length, and name the parser that receives the reply. Each parser appends one row per value, so
 * clearing before reading leaves one row per table. Writes call WriteMemoryBank between
 * UnlockMemoryBank and LockMemoryBank on the same bank.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

/// <summary>
/// The handler only chooses bank numbers, offsets, lengths and byte layouts; queuing, bank access
/// and the FeatureData tables are used here but not defined here.
/// </summary>
internal class TunableWhiteFeatureHandler : BaseFeature
{
    public TunableWhiteFeatureHandler(ICommunicationManager commManager)
        : base(commManager)
    { }

    /// <summary>
    /// Lists the two banks that the main-settings and Tc offset methods below read and write; the
    /// FlexTune bank that this class also reads is not in the list.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { (ushort)CodeTable.qu(110), (ushort)CodeTable.qu(111) };
    }

    /// <summary>
    /// Every main-settings table is cleared before the read is queued, because
    /// ParseWhiteFeatureMessage appends instead of replacing, and a second reset without the clear
    /// would leave two rows per table. The TcOffset and FlexTuneProperties tables are not touched
    /// here.
    /// </summary>
    internal override void ResetDataTables(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Clear();
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmX].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Clear();
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmY].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolX].Clear();
        FeatureData[FeatureSet.TunableWhite.CoolY].Clear();
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Clear();
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Clear();
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Clear();

        // The read runs later from the queue, tagged with the Values key and READ status for this
        // node.
        QueueAction(() => ReadTunableWhiteBank(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.READ, node);
    }

    internal override void ResetFlexTuneProperties(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Starts with the status read; the value byte is read only if ParseFlexTuneStatus finds
        // the matching status.
        QueueAction(() => ReadFlexTuneStatus(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.READ, node);
    }

    /// <summary>
    /// Like ResetFlexTuneProperties, this clears the table first, so the new value is the only
    /// row.
    /// </summary>
    internal override void RefreshFlexTuneProperties(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        // Skips the status check and reads the value byte directly.
        QueueAction(() => ReadFlexTuneValues(node), FeatureSet.TunableWhite.FlexTuneProperties, ReadWriteStatus.READ, node);
    }

    protected override void ReadFlexTuneStatus(NetworkNode node)
    {
        // Reads one byte at offset 0 of the FlexTune bank, and its reply goes to the status
        // parser.
        ReadMemoryBank((ushort)CodeTable.qu(112), 0, 1, ParseFlexTuneStatus, node);
    }

    protected override void ReadFlexTuneValues(NetworkNode node)
    {
        // Reads the same single byte that ParseFlexTuneStatus reads in its follow-up request.
        ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), 1, ParseFlexTuneValue, node);
    }

    protected override void ReadTunableWhiteBank(NetworkNode node)
    {
        // The reply must reach every position that ParseWhiteFeatureMessage indexes, up to the
        // last duty-cycle byte, or that parser would index past Data.
        ReadMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), (byte)CodeTable.qu(10), ParseWhiteFeatureMessage, node);
    }

    protected override void ReadTcOffsetBank(NetworkNode node)
    {
        // Two bytes, which ParseTcOffset combines into a signed value.
        ReadMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), 2, ParseTcOffset, node);
    }

    protected override void WriteTunableWhiteBank(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock keep this order, so the bank is unlocked when the write is issued
        // and locked again after it.
        UnlockMemoryBank((ushort)CodeTable.qu(110), node);
        WriteMemoryBank((ushort)CodeTable.qu(110), (byte)CodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CodeTable.qu(110), node);
    }

    protected override void WriteTcOffsetBank(byte[] values, NetworkNode node)
    {
        // Same unlock, write, lock order as the main bank, but applied to the Tc offset bank.
        UnlockMemoryBank((ushort)CodeTable.qu(111), node);
        WriteMemoryBank((ushort)CodeTable.qu(111), (byte)CodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CodeTable.qu(111), node);
    }

    protected override void ParseWhiteFeatureMessage(CommunicationMessage message)
    {
        // Only the first three positions are literal indexes; the rest are looked up through
        // CodeTable.qu, and each pair of bytes is combined by Conversion.ToUShort into one value.
        byte configMethod = message.Data[0];

        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configMethod);

        ushort coolX = Conversion.ToUShort(message.Data[1], message.Data[2]);

        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);

        ushort coolY = Conversion.ToUShort(message.Data[CodeTable.qu(11)], message.Data[CodeTable.qu(12)]);

        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);

        ushort tcPhysicalCoolest = Conversion.ToUShort(message.Data[CodeTable.qu(13)], message.Data[CodeTable.qu(14)]);

        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolest);

        ushort coolRatedLm = Conversion.ToUShort(message.Data[CodeTable.qu(15)], message.Data[CodeTable.qu(16)]);

        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLm);

        ushort coolRatedCurrent = Conversion.ToUShort(message.Data[CodeTable.qu(17)], message.Data[CodeTable.qu(18)]);

        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrent);

        ushort warmX = Conversion.ToUShort(message.Data[CodeTable.qu(19)], message.Data[CodeTable.qu(20)]);

        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);

        ushort warmY = Conversion.ToUShort(message.Data[CodeTable.qu(21)], message.Data[CodeTable.qu(22)]);

        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);

        ushort tcPhysicalWarmest = Conversion.ToUShort(message.Data[CodeTable.qu(23)], message.Data[CodeTable.qu(24)]);

        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmest);

        ushort warmRatedLm = Conversion.ToUShort(message.Data[CodeTable.qu(25)], message.Data[CodeTable.qu(26)]);

        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLm);

        ushort warmRatedCurrent = Conversion.ToUShort(message.Data[CodeTable.qu(27)], message.Data[CodeTable.qu(28)]);

        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrent);

        // This setting is a single byte and is stored unconverted.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[CodeTable.qu(29)]);

        ushort powerOnTc = Conversion.ToUShort(message.Data[CodeTable.qu(30)], message.Data[CodeTable.qu(31)]);

        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(powerOnTc);

        ushort coolLanralin = Conversion.ToUShort(message.Data[CodeTable.qu(38)], message.Data[CodeTable.qu(39)]);

        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLanralin);

        ushort warmLanralin = Conversion.ToUShort(message.Data[CodeTable.qu(40)], message.Data[CodeTable.qu(41)]);

        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLanralin);

        // Adds 21 duty-cycle rows as position runs 42, 45, up to 102. Each row holds a one-byte
        // value plus a two-byte value taken from the next two positions, so the last row uses
        // positions 102 to 104.
        for (int position = 42; position <= 102; position += 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[CodeTable.qu(position)], Conversion.ToUShort(message.Data[CodeTable.qu(position + 1)], message.Data[CodeTable.qu(position + 2)]));
        }

        // These values come after the loop, but each goes to its own table, so this order has no
        // effect on the rows of any other table.
        ushort tcCoolest = Conversion.ToUShort(message.Data[CodeTable.qu(32)], message.Data[CodeTable.qu(33)]);

        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(tcCoolest);

        ushort tcWarmest = Conversion.ToUShort(message.Data[CodeTable.qu(34)], message.Data[CodeTable.qu(35)]);

        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(tcWarmest);

        ushort systemFailureTc = Conversion.ToUShort(message.Data[CodeTable.qu(36)], message.Data[CodeTable.qu(37)]);

        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(systemFailureTc);
    }

    protected override void ParseTcOffset(CommunicationMessage message)
    {
        // Uses the signed conversion, unlike the other values, so the offset can be negative.
        short offset = Conversion.ToShort(message.Data[0], message.Data[1]);

        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(offset);
    }

    protected override void ParseFlexTuneStatus(CommunicationMessage message)
    {
        byte status = message.Data[0];

        // A status equal to the qu(17) code triggers a second one-byte read at that same offset;
        // any other status stores 0, so the table still gets a row.
        if (status == CodeTable.qu(17))
        {
            ReadMemoryBank((ushort)CodeTable.qu(112), (byte)CodeTable.qu(17), 1, ParseFlexTuneValue, message.Node);
        }
        else
        {
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0);
        }
    }

    protected override void ParseFlexTuneValue(CommunicationMessage message)
    {
        // Stores the raw byte, both for the follow-up read started by ParseFlexTuneStatus and for
        // ReadFlexTuneValues.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[0]);
    }
}
