/*
 * Reads and writes a device's Tunable White settings through two memory banks, whose identifiers
 * come from FieldCodes.qh and are reported by UsedMemoryBanks. A read first clears the feature
 * tables and then queues ReadPrimaryBank, which hands the bank's response to
 * ParseTunableWhiteMessage. That parser fills each table from byte positions mapped through
 * FieldCodes.qh. The secondary bank's response goes to ParseTcOffsetMessage. Writes to either bank
 * are wrapped in an unlock, write, lock sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommLayer;
using CommLayerInterface;

using NetworkLayout;

using Utility;

internal partial class TunableWhiteDriver : FeatureDeviceBase
{
    public TunableWhiteDriver(ICommunicationManager commManager)
        : base(commManager)
    {

    }

    public override List<ushort> UsedMemoryBanks()
    {
        // Both identifiers match the bank numbers passed to the read and write methods below, so
        // changing a bank here means changing it in those calls too.
        return new List<ushort>() { (ushort)FieldCodes.qh(106), (ushort)FieldCodes.qh(107) };
    }

    /// <summary>
    /// Read the Tunable White feature set from the device.
    /// </summary>
    /// <param name="node">The network node that will communicate to the device.</param>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // The lambda captures node and runs only when the queue executes it, after the tables
        // below have been cleared.
        Action action = () => ReadPrimaryBank(node);

        // The parser only appends rows, so without these Clear calls each read would add to the
        // rows from earlier reads; the 19 tables cleared here are exactly the ones
        // ParseTunableWhiteMessage fills.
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
        // The read is queued rather than run directly, together with the TunableWhite value set
        // and a status cast from FieldCodes.qh(3).
        QueueAction(action, FeatureSet.TunableWhite.Values, (ReadWriteStatus)FieldCodes.qh(3), node);
    }

    /// <summary>
    /// Read the first Tunable White memory bank from the device.
    /// </summary>
    /// <param name="node">The network node that will communicate to the device.</param>
    protected override void ReadPrimaryBank(NetworkNode node)
    {
        // The response to this request is passed to ParseTunableWhiteMessage; the second argument
        // is the same one used for the secondary bank and for both writes, while the third
        // argument differs.
        ReadMemoryBank((ushort)FieldCodes.qh(106), (byte)FieldCodes.qh(11), (byte)FieldCodes.qh(9), ParseTunableWhiteMessage, node);
    }

    /// <summary>
    /// Read the second Tunable White memory bank from the device.
    /// </summary>
    /// <param name="node">The network node that will communicate to the device.</param>
    protected override void ReadSecondaryBank(NetworkNode node)
    {
        // Same call shape as the primary read, but for bank qh(107), with a different third
        // argument and ParseTcOffsetMessage as the handler.
        ReadMemoryBank((ushort)FieldCodes.qh(107), (byte)FieldCodes.qh(11), (byte)FieldCodes.qh(3), ParseTcOffsetMessage, node);
    }

    /// <summary>
    /// Handles getting the current device configuration values.
    /// </summary>
    /// <param name="message">The get values response message.</param>
    protected override void ParseTunableWhiteMessage(CommunicationMessage message)
    {
        // Each index into message.Data is mapped through FieldCodes.qh, so the codes written here
        // are keys rather than raw byte offsets.
        byte configMethod = message.Data[FieldCodes.qh(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configMethod);

        // Each 16-bit field is built from two bytes in the order listed and combined by
        // Conversion.ToUShort; here qh(4) comes before qh(3), unlike the ascending pairs that
        // follow.
        ushort coolX = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(4)], message.Data[FieldCodes.qh(3)] });
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);
        ushort coolY = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(10)], message.Data[FieldCodes.qh(11)] });
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);
        ushort tcPhysicalCoolest = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(12)], message.Data[FieldCodes.qh(13)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolest);
        ushort coolRatedLm = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(14)], message.Data[FieldCodes.qh(15)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLm);
        ushort coolRatedCurrent = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(16)], message.Data[FieldCodes.qh(17)] });
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrent);

        ushort warmX = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(18)], message.Data[FieldCodes.qh(19)] });
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);
        ushort warmY = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(20)], message.Data[FieldCodes.qh(21)] });
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);
        ushort tcPhysicalWarmest = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(22)], message.Data[FieldCodes.qh(23)] });
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmest);
        ushort warmRatedLm = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(24)], message.Data[FieldCodes.qh(25)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLm);
        ushort warmRatedCurrent = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(26)], message.Data[FieldCodes.qh(27)] });
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrent);

        // This field is a single byte and is stored unconverted, so its row holds a byte rather
        // than a ushort.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[FieldCodes.qh(28)]);
        ushort powerOnTc = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(29)], message.Data[FieldCodes.qh(30)] });
        FeatureData[FeatureSet.TunableWhite.PowerOnTc].Rows.Add(powerOnTc);

        ushort coolLANRALIN = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(37)], message.Data[FieldCodes.qh(38)] });
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLANRALIN);
        ushort warmLANRALIN = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(39)], message.Data[FieldCodes.qh(40)] });
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLANRALIN);

        // Each pass reads three consecutive codes: one byte plus a 16-bit value, stored as a
        // two-column row; code runs 41, 44, …, 101, which gives 21 rows, with the last using codes
        // 101 to 103.
        for (int code = 41; code <= 101; code += 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(
                new object[]
                    {
                    message.Data[FieldCodes.qh(code)],
                    Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(code + 1)], message.Data[FieldCodes.qh(code + 2)] })
                    });
        }

        // These three fields use codes 31 to 36 even though they are parsed after the duty cycles;
        // since each goes to its own table, the parse order has no effect on the result.
        ushort tcCoolest = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(31)], message.Data[FieldCodes.qh(32)] });
        FeatureData[FeatureSet.TunableWhite.TcCoolest].Rows.Add(tcCoolest);
        ushort tcWarmest = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(33)], message.Data[FieldCodes.qh(34)] });
        FeatureData[FeatureSet.TunableWhite.TcWarmest].Rows.Add(tcWarmest);
        ushort systemFailureTc = Conversion.ToUShort(new byte[2] { message.Data[FieldCodes.qh(35)], message.Data[FieldCodes.qh(36)] });
        FeatureData[FeatureSet.TunableWhite.SystemFailureTc].Rows.Add(systemFailureTc);
    }

    protected override void WritePrimaryBankValues(byte[] values, NetworkNode node)
    {
        // The write sits between an unlock and a lock of the same bank, so the bank is left locked
        // once the values are written; dropping the final call would leave it unlocked.
        UnlockMemoryBank((ushort)FieldCodes.qh(106), node);
        WriteMemoryBank((ushort)FieldCodes.qh(106), (byte)FieldCodes.qh(11), values, node);
        LockMemoryBank((ushort)FieldCodes.qh(106), node);
    }

    protected override void WriteSecondaryBankValues(byte[] values, NetworkNode node)
    {
        // Same unlock, write, lock sequence as the primary bank, with the same second write
        // argument, applied to bank qh(107).
        UnlockMemoryBank((ushort)FieldCodes.qh(107), node);
        WriteMemoryBank((ushort)FieldCodes.qh(107), (byte)FieldCodes.qh(11), values, node);
        LockMemoryBank((ushort)FieldCodes.qh(107), node);
    }

    protected override void ParseTcOffsetMessage(CommunicationMessage message)
    {
        // Unlike the other pairs, this one is read as a signed short, so the offset can be
        // negative.
        short tcOffset = Conversion.ToShort(new byte[2] { message.Data[FieldCodes.qh(0)], message.Data[FieldCodes.qh(4)] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(tcOffset);
    }
}
