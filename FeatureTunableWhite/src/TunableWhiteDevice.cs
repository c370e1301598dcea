using System.Collections.Generic;
using Utility;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

/// <summary>
/// Device-side reader and writer for tunable-white data. Every bank number, offset and length
/// passes through CommCodeTable.qu, so the integers in this file are codes rather than raw
/// positions.
/// </summary>
internal class TunableWhiteDevice : TunableWhiteLoader
{
    public TunableWhiteDevice(ICommunicationManager commManager) : base(commManager)
    {
    }

    #region Overrides

    /// <summary>
    /// Gets the memory banks that this feature needs
    /// </summary>
    /// <returns>A list of memory banks for use by this feature</returns>
    public override List<ushort> UsedMemoryBanks()
    {
        // Both banks this feature reads and writes are listed here; the flex tune bank read below
        // is not among them.
        return new List<ushort>()
        {
            (ushort)CommCodeTable.qu(110),
            (ushort)CommCodeTable.qu(111)
        };
    }

    /// <summary>
    /// Reads all available and relevant data from the specified node
    /// </summary>
    /// <param name="node">The node to be read from</param>
    internal override void __n5af0acca57065538ce20fc86(NetworkNode node)
    {
        // Parsers add rows rather than replace them, so each table is emptied before a new read is
        // queued. Without this, repeated reads would pile up stale rows.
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

        // Only the calibration bank read is queued here; the parsers fill the tables once the node
        // replies.
        QueueAction(() => ReadTcBank(node), FeatureSet.TunableWhite.Values, (ReadWriteStatus)CommCodeTable.qu(3), node);
    }

    /// <summary>
    /// Queues a read of the flex tune header from the specified node
    /// </summary>
    /// <param name="node">The node to be read from</param>
    internal override void QueueFlexTuneHeaderRead(NetworkNode node)
    {
        // The header result may add a placeholder row or start a status read, so the table is
        // reset to hold only this read's outcome.
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();

        QueueAction(() => ReadFlexTuneHeader(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CommCodeTable.qu(3), node);
    }

    /// <summary>
    /// Queues a read of the flex tune status from the specified node
    /// </summary>
    /// <param name="node">The node to be read from</param>
    internal override void QueueFlexTuneStatusRead(NetworkNode node)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Clear();
        QueueAction(() => ReadFlexTuneStatus(node), FeatureSet.TunableWhite.FlexTuneProperties, (ReadWriteStatus)CommCodeTable.qu(3), node);
    }

    /// <summary>
    /// Reads the flex tune header
    /// </summary>
    /// <param name="node">The node to be read from</param>
    protected override void ReadFlexTuneHeader(NetworkNode node)
    {
        ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(0), (byte)CommCodeTable.qu(4), __nbc07fdc0d074166add6118ab, node);
    }

    /// <summary>
    /// Reads the flex tune status
    /// </summary>
    /// <param name="node">The node to be read from</param>
    protected override void ReadFlexTuneStatus(NetworkNode node)
    {
        ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), (byte)CommCodeTable.qu(4), AppendFlexTuneProperty, node);
    }

    /// <summary>
    /// Reads the tunable white calibration bank
    /// </summary>
    /// <param name="node">The node to be read from</param>
    protected override void ReadTcBank(NetworkNode node)
    {
        ReadMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(103), ParseStatusMessage, node);
    }

    /// <summary>
    /// Reads the temperature offset
    /// </summary>
    /// <param name="node">The node to be read from</param>
    protected override void __n8b9794607bbcacfe485db95b(NetworkNode node)
    {
        ReadMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), (byte)CommCodeTable.qu(3), ParseTcOffset, node);
    }

    /// <summary>
    /// Writes the values to the calibration bank, unlocking it first and locking it afterwards
    /// </summary>
    /// <param name="values">The values to be written</param>
    /// <param name="node">The node whose bank will be written</param>
    protected override void __n54f6c2c8befae0d0c8ac7725(byte[] values, NetworkNode node)
    {
        // Unlock, write, then lock. The write follows the unlock so the bank accepts it, and the
        // lock comes last so the bank does not stay writable.
        UnlockMemoryBank((ushort)CommCodeTable.qu(110), node);
        WriteMemoryBank((ushort)CommCodeTable.qu(110), (byte)CommCodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CommCodeTable.qu(110), node);
    }

    /// <summary>
    /// Writes the values to the offset bank, unlocking it first and locking it afterwards
    /// </summary>
    /// <param name="values">The values to be written</param>
    /// <param name="node">The node whose bank will be written</param>
    protected override void WriteBank111Values(byte[] values, NetworkNode node)
    {
        // Same unlock, write, lock order as the calibration bank, applied to the offset bank.
        UnlockMemoryBank((ushort)CommCodeTable.qu(111), node);
        WriteMemoryBank((ushort)CommCodeTable.qu(111), (byte)CommCodeTable.qu(12), values, node);
        LockMemoryBank((ushort)CommCodeTable.qu(111), node);
    }

    /// <summary>
    /// Reads the calibration values and duty cycles from the message
    /// </summary>
    /// <param name="message">The message to be acted upon</param>
    protected override void ParseStatusMessage(CommunicationMessage message)
    {
        // Each row holds one value, so callers read a single row per field after a read.
        byte configurationMethod = message.Data[CommCodeTable.qu(0)];
        FeatureData[FeatureSet.TunableWhite.ConfigurationMethod].Rows.Add(configurationMethod);

        // Each field is two bytes taken from two coded positions, in the order given; swapping the
        // arguments swaps the bytes.
        ushort coolX = ReadUShort(message, 4, 3);
        FeatureData[FeatureSet.TunableWhite.CoolX].Rows.Add(coolX);

        ushort coolY = ReadUShort(message, 11, 12);
        FeatureData[FeatureSet.TunableWhite.CoolY].Rows.Add(coolY);

        ushort tcPhysicalCoolest = ReadUShort(message, 13, 14);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalCoolest].Rows.Add(tcPhysicalCoolest);

        ushort coolLumens = ReadUShort(message, 15, 16);
        FeatureData[FeatureSet.TunableWhite.CoolRatedLm].Rows.Add(coolLumens);

        ushort coolCurrent = ReadUShort(message, 17, 18);
        FeatureData[FeatureSet.TunableWhite.CoolRatedCurrent].Rows.Add(coolCurrent);

        ushort warmX = ReadUShort(message, 19, 20);
        FeatureData[FeatureSet.TunableWhite.WarmX].Rows.Add(warmX);

        ushort warmY = ReadUShort(message, 21, 22);
        FeatureData[FeatureSet.TunableWhite.WarmY].Rows.Add(warmY);

        ushort tcPhysicalWarmest = ReadUShort(message, 23, 24);
        FeatureData[FeatureSet.TunableWhite.TcPhysicalWarmest].Rows.Add(tcPhysicalWarmest);

        ushort warmLumens = ReadUShort(message, 25, 26);
        FeatureData[FeatureSet.TunableWhite.WarmRatedLm].Rows.Add(warmLumens);

        ushort warmCurrent = ReadUShort(message, 27, 28);
        FeatureData[FeatureSet.TunableWhite.WarmRatedCurrent].Rows.Add(warmCurrent);

        // A single byte, stored without combining.
        FeatureData[FeatureSet.TunableWhite.LightOutputOverTc].Rows.Add(message.Data[CommCodeTable.qu(29)]);

        ushort coolLANRALIN = ReadUShort(message, 30, 31);
        FeatureData[FeatureSet.TunableWhite.CoolLANRALIN].Rows.Add(coolLANRALIN);

        ushort warmLANRALIN = ReadUShort(message, 38, 39);
        FeatureData[FeatureSet.TunableWhite.WarmLANRALIN].Rows.Add(warmLANRALIN);

        // Codes 40 to 100 in steps of 3 give 21 entries: (100 - 40) / 3 + 1 = 21. Each entry takes
        // one byte at code and a two-byte value from code + 1 and code + 2, so the last entry
        // reads up to code 102.
        for (int code = 40; code <= 100; code += 3)
        {
            FeatureData[FeatureSet.TunableWhite.DutyCycles].Rows.Add(message.Data[CommCodeTable.qu(code)], ReadUShort(message, code + 1, code + 2));
        }
    }

    /// <summary>
    /// Reads the temperature offset from the message
    /// </summary>
    /// <param name="message">The message to be acted upon</param>
    protected override void ParseTcOffset(CommunicationMessage message)
    {
        // Signed, unlike the calibration fields, so the offset can go below zero.
        short value = Conversion.ToShort(new byte[] { message.Data[CommCodeTable.qu(0)], message.Data[CommCodeTable.qu(4)] });
        FeatureData[FeatureSet.TunableWhite.TcOffset].Rows.Add(value);
    }

    /// <summary>
    /// Reads the flex tune header and, when flex tune is present, continues with its status
    /// </summary>
    /// <param name="message">The message to be acted upon</param>
    protected override void __nbc07fdc0d074166add6118ab(CommunicationMessage message)
    {
        byte header = message.Data[CommCodeTable.qu(0)];
        // The status bank is read only when the header matches; it reads the same location
        // ReadFlexTuneStatus uses.
        if (header == CommCodeTable.qu(17))
        {
            ReadMemoryBank((ushort)CommCodeTable.qu(112), (byte)CommCodeTable.qu(17), (byte)CommCodeTable.qu(4), AppendFlexTuneProperty, message.Node);
        }
        else
        {
            // Otherwise one placeholder row is added, so the table is not left empty once the
            // header has been read.
            FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(CommCodeTable.qu(0));
        }
    }

    /// <summary>
    /// Stores the flex tune property from the message
    /// </summary>
    /// <param name="message">The message to be acted upon</param>
    protected override void AppendFlexTuneProperty(CommunicationMessage message)
    {
        FeatureData[FeatureSet.TunableWhite.FlexTuneProperties].Rows.Add(message.Data[CommCodeTable.qu(0)]);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds an unsigned value from two bytes of the message
    /// </summary>
    /// <param name="message">The message to be read from</param>
    /// <param name="firstCode">The code of the first byte's position</param>
    /// <param name="secondCode">The code of the second byte's position</param>
    /// <returns>The combined value</returns>
    private static ushort ReadUShort(CommunicationMessage message, int firstCode, int secondCode)
    {
        // Byte order is the order of the arguments. Conversion.ToUShort sees only these two bytes,
        // not the whole message.
        return Conversion.ToUShort(new byte[] { message.Data[CommCodeTable.qu(firstCode)], message.Data[CommCodeTable.qu(secondCode)] });
    }

    #endregion
}
