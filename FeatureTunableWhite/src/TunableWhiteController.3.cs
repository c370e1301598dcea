/*
 * Reads and writes tunable-white settings of a network node through memory banks 110, 111 and 112,
 * and turns the replies into rows of the FeatureData tables. Each request method clears the tables
 * it will refill, then queues a read through QueueAction, tagged with a feature key,
 * ReadWriteStatus.Read and the node. The queued read calls ReadMemoryBank with a bank, an offset,
 * a length and a parser, and that parser fills the tables from the reply's Data bytes. Writes
 * unlock a bank, write at offset 12, then lock it again.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class TunableWhiteController : TunableWhiteDevice
{
    public TunableWhiteController(
            //Elements
            ICommunicationManager commManager
            )
            : base(commManager)
    {
    }

    /// <summary>
    /// Reports banks 110 and 111, the two banks this class writes to; bank 112 is only read here
    /// and is not listed.
    /// </summary>
    public override List<UInt16> UsedMemoryBanks()
    {
        return new List<UInt16>(new UInt16[2] { 110, 111 });
    }

    /// <summary>
    /// Clears the tunable-white tables before queuing the bank-110 read, so a new read replaces
    /// earlier rows rather than adding to them.
    /// </summary>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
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

            QueueAction(() => ReadTuningBank110(node),
                    FeatureSet.TunableWhite.Values,
                    ReadWriteStatus.Read,
                    node
                    );
    }

    /// <summary>
    /// Queues the configuration-byte read rather than the FlexTune byte itself; the parser of that
    /// byte decides whether a second read of bank 112 follows.
    /// </summary>
    internal override void RequestFlexTuneProperties(NetworkNode node)
    {
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

            QueueAction(() => ReadConfigBank(node),
                    FeatureSet.TunableWhite.FlexTuneProperties,
                    ReadWriteStatus.Read,
                    node
                    );
    }

    /// <summary>
    /// Like RequestFlexTuneProperties, this clears the table first, so each refresh leaves one
    /// row.
    /// </summary>
    internal override void RefreshFlexTuneProperties(NetworkNode node)
    {
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
            QueueAction(() => ReadFlexTuneBank(node),
                    FeatureSet.TunableWhite.FlexTuneProperties,
                    ReadWriteStatus.Read,
                    node
                    );
    }
    protected override void ReadConfigBank(NetworkNode node)
    {
        // Reads the single byte at offset 0 of bank 112 and hands it to
        // __nbc07fdc0d074166add6118ab.
        ReadMemoryBank(112, 0, 1, __nbc07fdc0d074166add6118ab, node);
    }

    protected override void ReadFlexTuneBank(NetworkNode node)
    {
        // Reads the single byte at offset 17 of bank 112, the same read that
        // __nbc07fdc0d074166add6118ab chains when the configuration byte is 17.
        ReadMemoryBank(112, 17, 1, ParseFlexTuneMessage, node);
    }

    protected override void ReadTuningBank110(NetworkNode node)
    {
        // 103 bytes from offset 12 give Data indexes 0 to 102, and 102 is the highest index
        // ParseFeatureMessage reads, in its last duty-cycle entry.
        ReadMemoryBank(110, 12, 103, ParseFeatureMessage, node);
    }

    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        // The two bytes at offset 12 of bank 111 make up the signed value that
        // ParseTcOffsetMessage stores.
        ReadMemoryBank(111, 12, 2, ParseTcOffsetMessage, node);
    }

    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
        // The write sits between unlock and lock of the same bank; the values land at offset 12,
        // the offset ReadTuningBank110 reads from, so values[0] lines up with Data[0] of a later
        // read.
        UnlockMemoryBank(110, node);
        WriteMemoryBank(110, 12, values, node);
        LockMemoryBank(110, node);
    }

    protected override void WriteTuningBank(byte[] values, NetworkNode node)
    {
        // Same unlock, write, lock order as for bank 110, here on bank 111 at offset 12, where
        // __n8b9794607bbcacfe485db95b reads its two bytes.
        UnlockMemoryBank(111, node);
        WriteMemoryBank(111, 12, values, node);
        LockMemoryBank(111, node);
    }

    protected override void ParseFeatureMessage(CommunicationMessage message)
    {
        // Each field becomes one row; most are two bytes joined by Conversion.ToUShort, while
        // ConfigurationMethod and LightOutputOverTc are single bytes. Indexes count from offset 12
        // of bank 110, and bytes 3 to 10 and 32 to 37 are not read here.
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(message.Data[0]);
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[1], message.Data[2] }));
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[11], message.Data[12] }));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[13], message.Data[14] }));
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[15], message.Data[16] }));
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[17], message.Data[18] }));
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[19], message.Data[20] }));
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[21], message.Data[22] }));
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[23], message.Data[24] }));
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[25], message.Data[26] }));
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[27], message.Data[28] }));
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[29]);
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[30], message.Data[31] }));
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(Conversion.ToUShort(new byte[2] { message.Data[38], message.Data[39] }));

        // Index runs 40, 43, ... 100, giving 21 entries, each a one-byte value plus a two-byte
        // value from index+1 and index+2; the last entry reads Data[100] to Data[102].
        for (int index = 40; index <= 100; index += 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
                message.Data[index],
                Conversion.ToUShort(new byte[2] { message.Data[index + 1], message.Data[index + 2] })
            );
        }
    }

    protected override void ParseTcOffsetMessage(CommunicationMessage message)
    {
        // Uses Conversion.ToShort rather than ToUShort, so this value is stored as signed.
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(Conversion.ToShort(new byte[2] { message.Data[0], message.Data[1] }));
    }

    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        byte configuration = message.Data[0];
        // With configuration 17 the row is added later by ParseFlexTuneMessage after a chained
        // read of bank 112 offset 17, made through ReadMemoryBank directly rather than
        // QueueAction; any other value adds a row of 0 at once.
        if (configuration == 17)
        {
            ReadMemoryBank(112, 17, 1, ParseFlexTuneMessage, message.Node);
            return;
        }
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(0);
    }

    protected override void ParseFlexTuneMessage(CommunicationMessage message)
    {
        // Stores the raw byte from offset 17 as the FlexTune row, into a table the request methods
        // cleared beforehand.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[0]);
    }

}
