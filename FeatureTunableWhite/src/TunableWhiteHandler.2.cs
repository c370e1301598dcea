/*
 * Reads and writes two device memory banks for a tunable white feature and unpacks their replies
 * into the base class's FeatureData tables. The same two bank numbers are reported by
 * UsedMemoryBanks and passed to every read and write call, so a change to one must be matched in
 * the others. The status handler and the offset handler turn byte pairs from message.Data into
 * 16-bit values and append one row per field. Writes unlock a bank, write the given bytes, then
 * lock it again.
 */
using System.Collections.Generic;

using CommLayer;

using Common = Utility.FeatureSet.TunableWhite;

using NetworkLayout;

using CommLayerInterface;
using DeviceLayerInterface;

using Utility;

class TunableWhiteHandler : FeatureHandlerBase
{
    /// <summary>
    /// Hands the communication manager to the base class; this class declares no fields, so
    /// everything it parses goes into the inherited FeatureData.
    /// </summary>
    public TunableWhiteHandler(ICommunicationManager commManager) :
        base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        // Builds a new list on each call, holding the same two bank numbers that the read and
        // write methods below use.
        return new List<ushort> { (ushort)OffsetTable.pa(106), (ushort)OffsetTable.pa(107) };
    }

    protected override void RequestBank106Read(NetworkNode node)
    {
        // Shares its second argument with the bank 107 read and both bank writes, and differs from
        // the bank 107 read in the bank number, the third argument and the passed-through ff.
        ReadMemoryBank((ushort)OffsetTable.pa(106), (byte)OffsetTable.pa(11), (byte)OffsetTable.pa(9),
                  ff, node);
    }

    protected override void Read_TcOffset_Response(CommunicationMessage message)
    {
        // The two bytes go to Conversion.ToShort in this array order, so this field is signed,
        // unlike the unsigned fields in HandleStatusMessage.
        byte[] val = { message.Data[OffsetTable.pa(0)], message.Data[OffsetTable.pa(4)] };
        short tcOffset = Conversion.ToShort(val);
        // Appends rather than replaces, so each response adds one more row to the TcOffset table.
        FeatureData[Common.TcOffset].Rows.Add(tcOffset);
    }

    protected override void RequestBank107Read(NetworkNode node)
    {
        ReadMemoryBank((ushort)OffsetTable.pa(107), (byte)OffsetTable.pa(11), (byte)OffsetTable.pa(3),
                  fg, node);
    }

    protected override void WriteBank106Data(byte[] values, NetworkNode node)
    {
        // The write sits between an unlock and a lock of the same bank; no try/finally wraps it,
        // so an exception from WriteMemoryBank leaves the lock call unrun.
        UnlockMemoryBank((ushort)OffsetTable.pa(106), node);
        WriteMemoryBank((ushort)OffsetTable.pa(106), (byte)OffsetTable.pa(11), values, node);
        LockMemoryBank((ushort)OffsetTable.pa(106), node);
    }

    protected override void WriteBank107Data(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)OffsetTable.pa(107), node);
        // Same unlock, write, lock order as WriteBank106Data, with values passed through unchanged
        // and no length check here.
        WriteMemoryBank((ushort)OffsetTable.pa(107), (byte)OffsetTable.pa(11), values, node);
        LockMemoryBank((ushort)OffsetTable.pa(107), node);
    }

    protected override void HandleStatusMessage(CommunicationMessage message)
    {
        // Single-byte fields such as this one are stored as the raw byte; the two-byte fields
        // below are combined into a ushort first.
        byte method = message.Data[OffsetTable.pa(0)];
        FeatureData[Common.ConfigurationMethod].Rows.Add(method);

        // Each field from here on adds one row to its own table, so one status message gives every
        // table one new row, except DutyCycles, which gains 21.
        byte[] coolX_d = { message.Data[OffsetTable.pa(4)], message.Data[OffsetTable.pa(3)] };
        ushort coolX = Conversion.ToUShort(coolX_d);
        FeatureData[Common.CoolX].Rows.Add(coolX);

        byte[] coolY_d = { message.Data[OffsetTable.pa(10)], message.Data[OffsetTable.pa(11)] };
        ushort coolY = Conversion.ToUShort(coolY_d);
        FeatureData[Common.CoolY].Rows.Add(coolY);

        byte[] tcPhysicalCoolest_d = { message.Data[OffsetTable.pa(12)], message.Data[OffsetTable.pa(13)] };
        ushort tcPhysicalCoolest = Conversion.ToUShort(tcPhysicalCoolest_d);
        FeatureData[Common.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolest);

        byte[] coolRatedLed_d = { message.Data[OffsetTable.pa(14)], message.Data[OffsetTable.pa(15)] };
        ushort coolRatedLed = Conversion.ToUShort(coolRatedLed_d);
        FeatureData[Common.CoolRatedLm].Rows.Add(coolRatedLed);

        byte[] coolRatedLedCurrent_d = { message.Data[OffsetTable.pa(16)], message.Data[OffsetTable.pa(17)] };
        ushort coolRatedLedCurrent = Conversion.ToUShort(coolRatedLedCurrent_d);
        FeatureData[Common.CoolRatedCurrent].Rows.Add(coolRatedLedCurrent);

        byte[] warmX_d = { message.Data[OffsetTable.pa(18)], message.Data[OffsetTable.pa(19)] };
        ushort warmX = Conversion.ToUShort(warmX_d);
        FeatureData[Common.WarmX].Rows.Add(warmX);

        byte[] warmY_d = { message.Data[OffsetTable.pa(20)], message.Data[OffsetTable.pa(21)] };
        ushort warmY = Conversion.ToUShort(warmY_d);
        FeatureData[Common.WarmY].Rows.Add(warmY);

        byte[] tcPhysicalWarmest_d = { message.Data[OffsetTable.pa(22)], message.Data[OffsetTable.pa(23)] };
        ushort tcPhysicalWarmest = Conversion.ToUShort(tcPhysicalWarmest_d);
        FeatureData[Common.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmest);

        byte[] warmRatedLed_d = { message.Data[OffsetTable.pa(24)], message.Data[OffsetTable.pa(25)] };
        ushort warmtRatedLed = Conversion.ToUShort(warmRatedLed_d);
        FeatureData[Common.WarmRatedLm].Rows.Add(warmtRatedLed);

        byte[] warmRatedLedCurrent_d = { message.Data[OffsetTable.pa(26)], message.Data[OffsetTable.pa(27)] };
        ushort warmRatedLedCurrent = Conversion.ToUShort(warmRatedLedCurrent_d);
        FeatureData[Common.WarmRatedCurrent].Rows.Add(warmRatedLedCurrent);

        // Read as a single raw byte between the warm fields and PowerOnTc, with no conversion.
        byte lightOutputOverTc = message.Data[OffsetTable.pa(28)];
        FeatureData[Common.LightOutputOverTc].Rows.Add(lightOutputOverTc);

        byte[] powerOnTc_d = { message.Data[OffsetTable.pa(29)], message.Data[OffsetTable.pa(30)] };
        ushort powerOnTc = Conversion.ToUShort(powerOnTc_d);
        FeatureData[Common.PowerOnTc].Rows.Add(powerOnTc);

        byte[] coolLanralin_d = { message.Data[OffsetTable.pa(31)], message.Data[OffsetTable.pa(32)] };
        ushort coolLanralin = Conversion.ToUShort(coolLanralin_d);
        FeatureData[Common.CoolLANRALIN].Rows.Add(coolLanralin);

        byte[] warmLanralin_d = { message.Data[OffsetTable.pa(33)], message.Data[OffsetTable.pa(34)] };
        ushort warmLanralin = Conversion.ToUShort(warmLanralin_d);
        FeatureData[Common.WarmLANRALIN].Rows.Add(warmLanralin);

        // Each duty cycle entry is a key byte followed by a two-byte value
        for (int index = 35; index <= 95; index += 3)
        {
            // index takes 35, 38, ..., 95, giving 21 entries; the last one reads the arguments 95,
            // 96 and 97, just before the TcCoolest pair at 98 and 99.
            byte[] dutyCycle_d = { message.Data[OffsetTable.pa(index + 1)], message.Data[OffsetTable.pa(index + 2)] };
            ushort dutyCycle = Conversion.ToUShort(dutyCycle_d);
            // Each row holds the raw key byte and the converted value, so the DutyCycles table
            // needs at least two columns to take them.
            FeatureData[Common.DutyCycles].Rows.Add(new object[] { message.Data[OffsetTable.pa(index)], dutyCycle });
        }

        byte[] tcCoolest_d = { message.Data[OffsetTable.pa(98)], message.Data[OffsetTable.pa(99)] };
        ushort tcCoolest = Conversion.ToUShort(tcCoolest_d);
        FeatureData[Common.TcCoolest].Rows.Add(tcCoolest);

        byte[] tcWarmest_d = { message.Data[OffsetTable.pa(100)], message.Data[OffsetTable.pa(101)] };
        ushort tcWarmest = Conversion.ToUShort(tcWarmest_d);
        FeatureData[Common.TcWarmest].Rows.Add(tcWarmest);

        // message.Data must reach every offset read here, or indexing it throws before the
        // remaining rows are added, while rows added earlier in this call stay in place.
        byte[] systemFailureTc_d = { message.Data[OffsetTable.pa(102)], message.Data[OffsetTable.pa(103)] };
        ushort systemFailureTc = Conversion.ToUShort(systemFailureTc_d);
        FeatureData[Common.SystemFailureTc].Rows.Add(systemFailureTc);
    }
}
