/*
 * Reads and writes tunable white settings held in two memory banks of a network node, and turns
 * the primary bank's reply into rows of per-field feature tables. ClearData empties those tables
 * and queues ReadPrimaryBank, whose reply is parsed by HandleBankMessage, while the secondary
 * bank's reply goes to HandleTcOffsetMessage. Writes use the same two banks, each write wrapped by
 * an unlock and a lock. Every field is taken from message data by a key mapped through
 * ConstantProvider.qh, and two-key fields are built by ReadUShort.
 */
using System.Collections.Generic;

using CommLayer;
using Utility;
using CommLayerInterface;
using NetworkLayout;

internal class TunableWhiteDevice : TunableWhiteFeatureHandler
{
    public TunableWhiteDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    /// <inheritdoc />
    public override List<ushort> UsedMemoryBanks()
    {
        // The pair returned here is the same pair that the primary and secondary read and write
        // methods below address.
        return new List<ushort> { (ushort)ConstantProvider.qh(106), (ushort)ConstantProvider.qh(107) };
    }

    /// <inheritdoc />
    internal override void ClearData(NetworkNode node)
    {
        // HandleBankMessage appends rows rather than replacing them, so these tables are emptied
        // first; without this, each new read would stack another row onto the earlier ones.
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
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Clear();
        FeatureData[FeatureSet.TunableWhite.DutyCycles].Clear();
        // The read is queued rather than run directly, tagged as a read of the Values group for
        // this node, so it takes place after the tables above are cleared.
        QueueAction(() => ReadPrimaryBank(node), FeatureSet.TunableWhite.Values, ReadWriteStatus.Read, node);
    }

    /// <inheritdoc />
    protected override void ReadPrimaryBank(NetworkNode node)
    {
        // Both banks are read from the same start key; only the length key and the handler that
        // receives the reply differ.
        ReadMemoryBank((ushort)ConstantProvider.qh(106), (byte)ConstantProvider.qh(11), (byte)ConstantProvider.qh(102), HandleBankMessage, node);
    }

    /// <inheritdoc />
    protected override void ReadSecondaryBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)ConstantProvider.qh(107), (byte)ConstantProvider.qh(11), (byte)ConstantProvider.qh(3), HandleTcOffsetMessage, node);
    }

    /// <inheritdoc />
    protected override void WritePrimaryBank(byte[] values, NetworkNode node)
    {
        // Unlock, write and lock run in this order on one bank, so the bank is locked again once
        // the values are written; the values array is passed on unchanged.
        UnlockMemoryBank((ushort)ConstantProvider.qh(106), node);
        WriteMemoryBank((ushort)ConstantProvider.qh(106), (byte)ConstantProvider.qh(11), values, node);
        LockMemoryBank((ushort)ConstantProvider.qh(106), node);
    }

    /// <inheritdoc />
    protected override void WriteSecondaryBank(byte[] values, NetworkNode node)
    {
        UnlockMemoryBank((ushort)ConstantProvider.qh(107), node);
        WriteMemoryBank((ushort)ConstantProvider.qh(107), (byte)ConstantProvider.qh(11), values, node);
        LockMemoryBank((ushort)ConstantProvider.qh(107), node);
    }

    /// <inheritdoc />
    protected override void HandleBankMessage(CommunicationMessage message)
    {
        byte configurationMethod;
        ushort coolX;
        ushort coolY;
        ushort tcPhysicalCoolest;
        ushort coolRatedLm;
        ushort coolRatedCurrent;
        ushort warmX;
        ushort warmY;
        ushort tcPhysicalWarmest;
        ushort warmRatedLm;
        ushort warmRatedCurrent;
        byte lightOutputOverTc;
        ushort coolLanralin;
        ushort warmLanralin;

        // Each field becomes one row in its own table; single-byte fields are read directly, and
        // two-byte fields are read through ReadUShort with their keys in the order given.
        configurationMethod = message.Data[ConstantProvider.qh(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configurationMethod);
        coolX = ReadUShort(message, 4, 3);
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);
        coolY = ReadUShort(message, 10, 11);
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);
        tcPhysicalCoolest = ReadUShort(message, 12, 13);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolest);
        coolRatedLm = ReadUShort(message, 14, 15);
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolRatedLm);
        coolRatedCurrent = ReadUShort(message, 16, 17);
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolRatedCurrent);
        warmX = ReadUShort(message, 18, 19);
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);
        warmY = ReadUShort(message, 20, 21);
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);
        tcPhysicalWarmest = ReadUShort(message, 22, 23);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmest);
        warmRatedLm = ReadUShort(message, 24, 25);
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmRatedLm);
        warmRatedCurrent = ReadUShort(message, 26, 27);
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmRatedCurrent);
        lightOutputOverTc = message.Data[ConstantProvider.qh(28)];
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(lightOutputOverTc);
        coolLanralin = ReadUShort(message, 29, 30);
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLanralin);
        warmLanralin = ReadUShort(message, 37, 38);
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLanralin);

        // Walks keys 39, 42 and so on up to 99, which is 21 steps; each step adds one row made of
        // the byte at the key and the ushort from the next two keys, so the last step reads keys
        // 99, 100 and 101.
        for (int key = 39; key <= 99; key += 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[ConstantProvider.qh(key)], ReadUShort(message, key + 1, key + 2));
        }
    }

    /// <inheritdoc />
    protected override void HandleTcOffsetMessage(CommunicationMessage message)
    {
        short tcOffset;
        // Unlike the fields of the primary bank, the offset is converted as a signed short, so it
        // can hold negative values.
        tcOffset = Conversion.ToShort(new byte[] { message.Data[ConstantProvider.qh(0)], message.Data[ConstantProvider.qh(4)] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(tcOffset);
    }

    /// <summary>
    /// Places the two bytes in argument order and leaves the byte order of the result to
    /// Conversion.ToUShort, so swapping the keys swaps the bytes.
    /// </summary>
    private static ushort ReadUShort(CommunicationMessage message, int firstKey, int secondKey)
    {
        return Conversion.ToUShort(new byte[] { message.Data[ConstantProvider.qh(firstKey)], message.Data[ConstantProvider.qh(secondKey)] });
    }
}
