/*
 * Reads and writes two device memory banks on a network node and unpacks received message payloads
 * into per-feature tables, with the bank transfers themselves done by helpers inherited from
 * BankedDeviceBase. Bank ids come from ConstantLookup.pa(106) for the primary bank and
 * ConstantLookup.pa(107) for the secondary bank, and each bank write is wrapped in an unlock
 * before it and a lock after it. StoreMessageFeatures walks fixed byte offsets 0 to 96 of
 * message.Data, building most values from two adjacent bytes, and appends one row to the matching
 * FeatureData table for each field. __n5af0acca57065538ce20fc86 handles a shorter payload that
 * carries a single signed two-byte value.
 */
using System.Collections.Generic;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using Utility;


internal partial class TunableWhiteController : BankedDeviceBase
{
    /// <summary>
    /// Holds no state of its own: the communication manager goes straight to the base class, which
    /// owns every bank read and write used below.
    /// </summary>
    public TunableWhiteController(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <summary>
    /// Lists the same two bank ids that the read and write overrides address, so a change to either
    /// bank id has to be made here as well as in those methods.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>
            {
                (ushort) ConstantLookup.pa(106),
                (ushort) ConstantLookup.pa(107)
            };
    }

    /// <summary>
    /// The primary and secondary reads share the bank id lookup pattern and the same second
    /// argument, and differ only in bank id, third argument and the member passed (ff here, fg in
    /// ReadSecondaryBank).
    /// </summary>
    protected override void ReadPrimaryBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantLookup.pa(106),
            (byte) ConstantLookup.pa(11), (byte) ConstantLookup.pa(9),
            ff, node);
    }

    protected override void ReadSecondaryBank(NetworkLayout.NetworkNode node)
    {
        ReadMemoryBank((ushort) ConstantLookup.pa(107),
            (byte) ConstantLookup.pa(11), (byte) ConstantLookup.pa(3),
            fg, node);
    }

    /// <summary>
    /// Order matters: the bank is unlocked, then written starting from the same value that the
    /// reads use as their second argument, then locked again. Dropping the unlock or changing the
    /// order changes what the device receives.
    /// </summary>
    protected override void WritePrimaryBank(byte[] values, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort) ConstantLookup.pa(106), node);
        WriteMemoryBank((ushort) ConstantLookup.pa(106),
            (byte) ConstantLookup.pa(11), values, node);
        LockMemoryBank((ushort) ConstantLookup.pa(106), node);
    }

    /// <summary>
    /// Same unlock, write, lock sequence as WritePrimaryBank, aimed at the secondary bank id.
    /// </summary>
    protected override void WriteSecondaryBank(byte[] values, NetworkLayout.NetworkNode node)
    {
        UnlockMemoryBank((ushort) ConstantLookup.pa(107), node);
        WriteMemoryBank((ushort) ConstantLookup.pa(107),
            (byte) ConstantLookup.pa(11), values, node);
        LockMemoryBank((ushort) ConstantLookup.pa(107), node);
    }

    /// <summary>
    /// Rows.Add appends, so every call adds a new row to each table rather than replacing earlier
    /// ones. Any caller that expects a single current value per feature must clear the tables first
    /// or read only the latest row.
    /// </summary>
    protected override void StoreMessageFeatures(CommunicationMessage message)
    {
        // Offset 0 is stored as the raw byte, with no two-byte conversion.
        var commOperatingMode = message.Data[0];

        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(new object[] {commOperatingMode});

        // Two-byte fields take consecutive bytes in payload order, for example Data[1] and Data[2]
        // for CoolX. Conversion.ToUShort decides how the pair is combined, so that helper sets the
        // byte order for every ushort field in this method.
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[1], message.Data[2]})
        });

        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[3], message.Data[4]})
        });

        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[5], message.Data[6]})
        });

        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[7], message.Data[8]})
        });

        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[9], message.Data[10]})
        });

        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[11], message.Data[12]})
        });

        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[13], message.Data[14]})
        });

        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[15], message.Data[16]})
        });

        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[17], message.Data[18]})
        });

        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[19], message.Data[20]})
        });

        // This single-byte field breaks the two-byte stride: every offset after it is shifted by
        // one, so PowerOnTc starts at the even offset 22.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(new object[]
        {
            message.Data[21]
        });

        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[22], message.Data[23]})
        });

        // The cool and warm fields of this name sit back to back at offsets 24-25 and 26-27 and
        // close the fixed header before the duty-cycle table.
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[24], message.Data[25]})
        });

        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(new object[]
        {
            Conversion.ToUShort(new[] {message.Data[26], message.Data[27]})
        });

        // The duty-cycle table holds 21 entries of 3 bytes each, a byte followed by a two-byte
        // value, all appended to the same DutyCycles table in payload order. Entry k starts at 28
        // + 3k; for example k = 20 gives offset 88 for the byte and 89-90 for the value. Each row
        // therefore has two columns, unlike the single-column tables above.
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[28],
            Conversion.ToUShort(new[] {message.Data[29], message.Data[30]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[31],
            Conversion.ToUShort(new[] {message.Data[32], message.Data[33]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[34],
            Conversion.ToUShort(new[] {message.Data[35], message.Data[36]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[37],
            Conversion.ToUShort(new[] {message.Data[38], message.Data[39]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[40],
            Conversion.ToUShort(new[] {message.Data[41], message.Data[42]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[43],
            Conversion.ToUShort(new[] {message.Data[44], message.Data[45]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[46],
            Conversion.ToUShort(new[] {message.Data[47], message.Data[48]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[49],
            Conversion.ToUShort(new[] {message.Data[50], message.Data[51]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[52],
            Conversion.ToUShort(new[] {message.Data[53], message.Data[54]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[55],
            Conversion.ToUShort(new[] {message.Data[56], message.Data[57]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[58],
            Conversion.ToUShort(new[] {message.Data[59], message.Data[60]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[61],
            Conversion.ToUShort(new[] {message.Data[62], message.Data[63]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[64],
            Conversion.ToUShort(new[] {message.Data[65], message.Data[66]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[67],
            Conversion.ToUShort(new[] {message.Data[68], message.Data[69]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[70],
            Conversion.ToUShort(new[] {message.Data[71], message.Data[72]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[73],
            Conversion.ToUShort(new[] {message.Data[74], message.Data[75]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[76],
            Conversion.ToUShort(new[] {message.Data[77], message.Data[78]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[79],
            Conversion.ToUShort(new[] {message.Data[80], message.Data[81]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[82],
            Conversion.ToUShort(new[] {message.Data[83], message.Data[84]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[85],
            Conversion.ToUShort(new[] {message.Data[86], message.Data[87]})
        });
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(new object[]
        {
            message.Data[88],
            Conversion.ToUShort(new[] {message.Data[89], message.Data[90]})
        });

        // The trailer starts right after the last duty-cycle entry ends at offset 90. Offsets 91
        // to 96 are read here, so the payload must hold at least 97 bytes for every index in this
        // method to be valid.
        var tcCoolest = Conversion.ToUShort(new[] {message.Data[91], message.Data[92]});
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(new object[] {tcCoolest});

        var tcWarmest = Conversion.ToUShort(new[] {message.Data[93], message.Data[94]});
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(new object[] {tcWarmest});

        // The local variables here exist only to build each row; nothing else in the method reads
        // them.
        var systemTcFailure = Conversion.ToUShort(new[] {message.Data[95], message.Data[96]});
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(new object[] {systemTcFailure});
    }

    /// <summary>
    /// This handler reads only Data[0] and Data[1] and appends one row to TcOffset.
    /// </summary>
    protected override void __n5af0acca57065538ce20fc86(CommunicationMessage message)
    {
        // Unlike the fields in StoreMessageFeatures, this one uses Conversion.ToShort, so the
        // stored value is a signed short and can be negative.
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(new object[]
        {
            Conversion.ToShort(new[] {message.Data[0], message.Data[1]})
        });
    }
}
